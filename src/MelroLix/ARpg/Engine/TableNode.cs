namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// A table load request. OnLoadOver receives the table text (null when the table could not be
    /// read) and the object the caller passed with the request.
    /// </summary>
    public class TableNode
    {
        public delegate void OnLoadOver(string text, object parameter);
    }
}
