using System.IO;
using System.Net.Http;
using RenreVan.Services.SocialMedia;
using RenreVan.Services.StreamServices;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace RenreVan.Services
{
    /// <summary>
    /// ConfigManager class to handle the configuration file in APPDATA.
    /// </summary>
    class ConfigManager
    {
        // Hold the configuration file.
        public static Configurations Configuration { get; private set; }

        // The sync started by the latest constructor.
        public static Task Syncing { get; private set; }

        // Define the configuration file location.
        readonly string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "config.json");

        /// <summary>
        /// Constructor to read the config-file or create it if it doesn't exist.
        /// </summary>
        public ConfigManager()
        {
            // If config-file doesn't exist.
            if(File.Exists(FilePath) == false)
            {
                // Set the default config inside a multiline string text.
                string defaultConfig = @"{
              ""Configuration"": [
                {
                  ""Facebook"": {
                    ""PackageName"": ""com.facebook.katana"",
                    ""URI"": ""fb://page/100000000000000"",
                    ""URL"": ""https://fb.com/samplechannel""
                  },
                  ""Twitter"": {
                    ""PackageName"": ""com.twitter.android"",
                    ""URI"": ""twitter://user?screen_name=samplechannel"",
                    ""URL"": ""https://twitter.com/samplechannel""
                  },
                  ""YouTube"": {
                    ""PackageName"": """",
                    ""URI"": """",
                    ""URL"": ""https://www.youtube.com/user/samplechannel""
                  },
                  ""Telegram"": {
                    ""PackageName"": ""org.telegram.messenger"",
                    ""URI"": ""tg://resolve?domain=samplechannel"",
                    ""URL"": ""https://www.telegram.me/samplechannel""
                  },
                  ""Stream"": {
                    ""TVLiveURL"": ""https://www.youtube.com/channel/SAMPLE_CHANNEL_ID/live"",
                    ""FMLiveURL"": ""https://channel.example:8081/hls/fm.m3u8""
                  }
                }
              ]
            }";
                // Write the default config to the new created config-file.
                File.WriteAllText(FilePath, defaultConfig);
            }

            // Deserialize it and store it inside the static property Configuration. The first list item [0] contains
            // the main configuration. The other list items are simply for multiple configurations.
            Configuration = JsonConvert.DeserializeObject<Configurations>(File.ReadAllText(FilePath));
            
            //Sync the config with the server
            Syncing = SyncConfig();
        }

        /// <summary>
        /// Sync the configuration with the server
        /// </summary>
        public async Task SyncConfig()
        {
            //Only if there is Internet
            if (NetworkState.IsInternet())
            {
                //Get the configuration file from the server
                using HttpClient getMaster = new HttpClient();
                // Any failed request, error answer or parse is swallowed, leaving the file and
                // Configuration as they were.
                try
                {
                    // The setting CONFIG_URL, when set, points the sync at another server.
                    string MasterConfig = await (await getMaster.GetAsync(Environment.GetEnvironmentVariable("CONFIG_URL") ?? "https://api.channel.example/xamarin/config.json")).EnsureSuccessStatusCode().Content.ReadAsStringAsync();

                    //Get the up-to-date config, parsed before the file is overwritten; an empty answer parses to null
                    Configuration = JsonConvert.DeserializeObject<Configurations>(MasterConfig) ?? throw new JsonException("Empty configuration");
                    File.WriteAllText(FilePath, MasterConfig);
                }
                catch (Exception)
                {
                    //silently handle when there is Internet but no connection is available
                }

            }
        }
    }
    /// <summary>
    /// Configuration class contains the configuration properties.
    /// </summary>
    class Configuration
    {
        // SocialMedia objects.
        public Facebook Facebook { get; set; }
        /// <summary>
        /// Property names must match the JSON keys for Newtonsoft.Json to fill them.
        /// </summary>
        public Twitter Twitter { get; set; }
        public YouTube YouTube { get; set; }
        public Telegram Telegram { get; set; }

        // Stream object.
        public StreamServices.Stream Stream { get; set; }

        // Holds whether we should navigate to the live stream.
        public bool IsNavigatingToLive { get; set; }
    }

    /// <summary>
    /// Configurations class holds the configurations.
    /// It's basically a configuration list.
    /// </summary>
    class Configurations
    {
        /// <summary>
        /// Entry 0 is the main configuration read by MainPage; other entries are extra
        /// configurations. An answer without the list is refused.
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public List<Configuration> Configuration { get; set; }
    }
}
