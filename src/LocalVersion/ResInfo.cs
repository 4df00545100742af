namespace LocalVersion
{
    /// <summary>
    /// One line of a group's version list: the resource name (as the loaders ask for it), its
    /// version hash and size, and where it is currently read from. The cache file of an entry is
    /// cachepath/group/name.
    /// </summary>
    public class ResInfo
    {
        public string group;
        public string name;
        public string hash;
        public int size;
        public ResState state;

        public ResInfo(string group, string name, string hash, int size, ResState state)
        {
            this.group = group;
            this.name = name;
            this.hash = hash;
            this.size = size;
            this.state = state;
        }
    }
}
