/*
 * Declares a callback taking a string array and a relationTable string.
 */
namespace MelroLix.ARpg.GameInfo.Table
{
    public delegate void SerializableTable(string[] valuesList, string relationTable);
}
