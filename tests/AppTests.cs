using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Host;
using MediaManager;
using MediaManager.Library;
using Newtonsoft.Json;
using Plugin.Connectivity;
using RenreVan;
using RenreVan.Services;
using RenreVan.Views;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class AppTests
    {
        /// <summary>
        /// The same device context and player serve every test; packages, started activities and
        /// the play state left by one test carry into the next until Start clears them.
        /// </summary>
        static readonly Android.Content.Context Device = Android.App.Application.Context;
        static readonly MediaManagerImplementation Player = CrossMediaManager.Current;

        /// <summary>
        /// Start sets this variable, and the tests look for the app's config.json here because .NET
        /// on Linux maps LocalApplicationData to XDG_DATA_HOME.
        /// </summary>
        static string DataFolder => Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        static string Config(string site, bool live = false) => JsonConvert.SerializeObject(new
        {
            Configuration = new[]
            {
                new
                {
                    // YouTube gets an empty package name, which no test installs, so its button is
                    // expected to open the web address.
                    Facebook = Social("com.facebook.katana", "fb", site),
                    Twitter = Social("com.twitter.android", "twitter", site),
                    YouTube = Social("", "youtube", site),
                    Telegram = Social("org.telegram.messenger", "tg", site),
                    Stream = new { TVLiveURL = $"https://tv.{site}/live", FMLiveURL = $"https://fm.{site}/fm.m3u8" },
                    IsNavigatingToLive = live,
                },
            },
        });

        static object Social(string package, string scheme, string site) =>
            new { PackageName = package, URI = $"{scheme}://{site}", URL = $"https://{scheme}.{site}" };

        /// <summary>
        /// A fresh data folder holding config (none when null), a closed sync address, and the
        /// device, player and page listeners as at a phone's start; then the app as the host starts it.
        /// </summary>
        static Phone Start(string config)
        {
            // A new folder for each start, so a config written by an earlier test is never found.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
            // No server is started on port 9 of the loopback address, so the start-up sync gets no
            // answer that could replace the config written next.
            Environment.SetEnvironmentVariable("CONFIG_URL", "http://127.0.0.1:9/config.json");
            if (config != null)
                File.WriteAllText(Path.Combine(DataFolder, "config.json"), config);
            // Sets NetworkState's private static Changed field to null by reflection, which drops
            // whatever an earlier App left in it. If the field is renamed or made non-static,
            // GetField returns null and SetValue throws NullReferenceException.
            typeof(NetworkState).GetField("Changed", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            Device.PackageManager.InstalledPackages.Clear();
            Device.StartedActivities.Clear();
            Player.Stop();
            Forms.Init();
            return new Phone(new App());
        }

        /// <summary>
        /// The address of the most recently started activity; Last throws if no activity has been
        /// started since Start.
        /// </summary>
        static string LastOpened => Device.StartedActivities.Last().Data.ToString();

        [Fact]
        public void StartWritesTheDefaultConfigAndOpensTheShell()
        {
            // Null writes no config file, so the app has to write its default config.
            var phone = Start(null);

            var file = Path.Combine(DataFolder, "config.json");
            Assert.Equal("com.facebook.katana", JsonConvert.DeserializeObject<Configurations>(File.ReadAllText(file)).Configuration[0].Facebook.PackageName);
            Assert.Equal("https://fb.com/samplechannel", ConfigManager.Configuration.Configuration[0].Facebook.URL);
            var shell = (Shell)Application.Current.MainPage;
            Assert.Equal(new[] { "MainPage", "LivePage", "FMPage" }, shell.CurrentItem.Items.Select(tab => tab.CurrentItem.Route));
            Assert.IsType<MainPage>(phone.Shown);

            Assert.IsType<LivePage>(Start(Config("live.test", live: true)).Shown);
        }

        [Fact]
        public async Task SyncReplacesTheConfigOnlyWithAValidAnswer()
        {
            Start(Config("local.test"));
            // Binds to port 0 so the system picks a free port, then frees the port for
            // HttpListener to take.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            var address = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/";
            port.Stop();
            using var server = new HttpListener();
            server.Prefixes.Add(address);
            server.Start();
            Environment.SetEnvironmentVariable("CONFIG_URL", address + "config.json");
            async Task Answer(int status, string body)
            {
                var context = await server.GetContextAsync();
                context.Response.StatusCode = status;
                await context.Response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes(body));
                context.Response.Close();
            }
            var file = Path.Combine(DataFolder, "config.json");

            // The answer is made ready before the ConfigManager is created, so the ConfigManager's
            // request finds a listener waiting.
            var served = Answer(200, Config("server.test"));
            var manager = new ConfigManager();
            await served;
            await ConfigManager.Syncing;
            Assert.Equal("https://tv.server.test/live", ConfigManager.Configuration.Configuration[0].Stream.TVLiveURL);
            Assert.Equal(Config("server.test"), File.ReadAllText(file));

            // A 404 page, truncated JSON, an empty body and an empty object; after each one, both
            // the config in memory and the file must still hold server.test.
            foreach (var (status, body) in new[] { (404, "<html><body>Not Found</body></html>"), (200, "{\"Configuration\": ["), (200, ""), (200, "{}") })
            {
                served = Answer(status, body);
                await manager.SyncConfig();
                await served;
                Assert.Equal("https://tv.server.test/live", ConfigManager.Configuration.Configuration[0].Stream.TVLiveURL);
                Assert.Equal(Config("server.test"), File.ReadAllText(file));
            }
        }

        [Fact]
        public void HomeLinksOpenTheAppOrTheWebPage()
        {
            var phone = Start(Config("home.test"));

            phone.Tap("FB_Button");
            Assert.Equal("https://fb.home.test", LastOpened);
            // Once the package is installed, the same button is expected to open the app's URI
            // instead of the web page.
            Device.PackageManager.InstalledPackages.Add("com.facebook.katana");
            phone.Tap("FB_Button");
            Assert.Equal("fb://home.test", LastOpened);
            phone.Tap("TW_Button");
            Assert.Equal("https://twitter.home.test", LastOpened);
            phone.Tap("TG_Button");
            Assert.Equal("https://tg.home.test", LastOpened);
            phone.Tap("YT_Button");
            Assert.Equal("https://youtube.home.test", LastOpened);
            phone.Tap("WWW_Button");
            Assert.Equal("http://channel.example", LastOpened);
            Assert.All(Device.StartedActivities, intent => Assert.Equal(Android.Content.Intent.ActionView, intent.Action));
        }

        [Fact]
        public void LiveTabOpensTheTVLiveAddress()
        {
            var phone = Start(Config("tv.test"));

            phone.Tab("LivePage");

            // Single also checks that showing the tab started exactly one activity.
            Assert.Equal("https://tv.tv.test/live", Assert.Single(Device.StartedActivities).Data.ToString());
        }

        [Fact]
        public void FMTabPlaysTheStreamAndTheButtonToggles()
        {
            var phone = Start(Config("fm.test"));

            phone.Tab("FMPage");
            Assert.True(Player.IsPlaying());
            Assert.Equal(MediaType.Hls, Player.Queue.Current.MediaType);
            Assert.Equal("https://fm.fm.test/fm.m3u8", Player.Queue.Current.MediaLocation);
            Assert.Contains("ImageSource=stop.png", phone.Describe("ToggleButton"));

            phone.Tap("ToggleButton");
            Assert.False(Player.IsPlaying());
            Assert.Contains("ImageSource=play.png", phone.Describe("ToggleButton"));

            phone.Tap("ToggleButton");
            Assert.True(Player.IsPlaying());
            Assert.Contains("ImageSource=stop.png", phone.Describe("ToggleButton"));
        }

        [Fact]
        public void NetworkChangesStopAndPlayTheStream()
        {
            var phone = Start(Config("net.test"));
            // Raised before the FM page has been shown; the test then shows the page and raises
            // offline again, which must stop the stream and show NetState.
            CrossConnectivity.Current.OnConnectivityChanged(false);

            phone.Tab("FMPage");
            CrossConnectivity.Current.OnConnectivityChanged(false);
            Assert.False(Player.IsPlaying());
            Assert.Contains("IsVisible=True", phone.Describe("NetState"));
            Assert.Contains("IsEnabled=False", phone.Describe("ToggleButton"));

            CrossConnectivity.Current.OnConnectivityChanged(true);
            Assert.True(Player.IsPlaying());
            Assert.Contains("IsVisible=False", phone.Describe("NetState"));
            Assert.Contains("IsEnabled=True", phone.Describe("ToggleButton"));
        }
    }
}
