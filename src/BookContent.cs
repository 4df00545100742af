using System.Collections.Generic;

/// <summary>
/// One chapter (or one biography, chapterID then being the biography item) of the adventure
/// book: its pages and whether each was found, the NPC whose model the biography shows, and the
/// collected and red tip marks of its button.
/// </summary>
public class BookContent
{
    /// <summary>
    /// One page of a chapter: the page item and whether the player has it.
    /// </summary>
    public class PageInfo
    {
        public int pageID;
        public bool havePage;
    }

    public int chapterID;
    public int npcID;
    public bool collectOver;
    public bool showRedTip;
    public List<PageInfo> pages = new List<PageInfo>();
}
