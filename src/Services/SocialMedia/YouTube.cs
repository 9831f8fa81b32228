namespace RenreVan.Services.SocialMedia
{
    /// <summary>
    /// YouTube class container , 
    /// to manage the youtube channel.
    /// </summary>
    class YouTube
    {
        /// <summary>
        /// Left empty in the default config; MainPage uses only URL.
        /// </summary>
        public string PackageName { get; set; }
        public string URI { get; set; }
        public string URL { get; set; }
    }
}
