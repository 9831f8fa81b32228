namespace RenreVan.Services.StreamServices
{
    /// <summary>
    /// Stream class hold the URLs for the streams
    /// </summary>
    class Stream
    {
        /// <summary>
        /// Filled from the Stream section of config.json.
        /// </summary>
        public string TVLiveURL { get; set; }
        public string FMLiveURL { get; set; }
    }
}
