namespace RenreVan.Services.SocialMedia
{
    /// <summary>
    /// Twitter class container , 
    /// to manage the twitter profile.
    /// </summary>
    class Twitter
    {
        /// <summary>
        /// Android package name checked for the installed app.
        /// </summary>
        public string PackageName { get; set; }
        /// <summary>
        /// App scheme link used when the package is installed.
        /// </summary>
        public string URI { get; set; }
        public string URL { get; set; }
    }
}
