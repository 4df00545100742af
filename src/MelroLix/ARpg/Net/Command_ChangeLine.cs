namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The line change request; FIELDBATTLE is its field-war byte for a change asked inside the
    /// field fight.
    /// </summary>
    public class Command_ChangeLine : CommandSys
    {
        public const byte FIELDBATTLE = 1;
    }
}
