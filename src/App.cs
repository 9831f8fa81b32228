using RenreVan.Services;
using Xamarin.Forms;

namespace RenreVan
{
    /// <summary>
    /// The application: reads and syncs the configuration, follows the network state and opens
    /// the shell with its three tabs.
    /// </summary>
    public class App : Application
    {
        public App()
        {
            new ConfigManager();
            new NetworkState();
            MainPage = new AppShell();
        }
    }
}
