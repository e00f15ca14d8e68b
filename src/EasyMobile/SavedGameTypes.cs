namespace EasyMobile
{
    /// <summary>
    /// UseBase is 0, the default of an unset value.
    /// </summary>
    public enum SavedGameConflictResolutionStrategy{
        UseBase, UseRemote
    }

    public enum GPGSSavedGameDataSource{
        ReadCacheOrNetwork, ReadNetworkOnly
    }

    /// <summary>
    /// Conflict resolution delegate, used to resolve any conflict that occurs in fetching/loading a saved game.
    /// </summary>
    public delegate SavedGameConflictResolutionStrategy SavedGameConflictResolver(SavedGame baseVersion, byte[] baseVersionData, SavedGame remoteVersion, byte[] remoteVersionData);
}
