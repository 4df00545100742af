/*
 * A shared name for string.Empty, read-only so no caller can replace it.
 */
namespace MelroLix.ARpg.Engine
{
    public static class StringHelper
    {
        public static readonly string EmptyString = string.Empty;
    }
}
