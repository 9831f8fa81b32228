namespace RenreVan.Services.SocialMedia
{
    /// <summary>
    /// Facebook class container , 
    /// to manage the facebook page.
    /// </summary>
    class Facebook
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
