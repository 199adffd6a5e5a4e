namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        /// <summary>
        /// If set we will try to retrieve item from cache and, if cache's copy is too old or missing,
        /// we will go to network.
        /// </summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// If set only try to retrieve the item from network.
        /// </summary>
        ReadNetworkOnly
    };
}
