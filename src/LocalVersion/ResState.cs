namespace LocalVersion
{
    /// <summary>
    /// Where a listed resource is read from: the package shipped with the client (local), the
    /// cache after a download (downloaded), or the resource server (remote, not fetched yet).
    /// </summary>
    public enum ResState
    {
        ResState_UseLocal,
        ResState_UseDownloaded,
        ResState_UseRemote,
        /// <summary>
        /// A download of this entry is in flight.
        /// </summary>
        ResState_UseRemote_Downing,
    }
}
