/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace MelroLix.ARpg.Game
{
public class DataMethod
{
    public DataMethod()
    {
    }

}
}
