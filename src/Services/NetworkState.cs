/*
 * Passes the connectivity plugin's change notifications on through a static event and reports
 * whether the device is connected; passing starts only once an instance exists.
 */
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;

namespace RenreVan.Services
{
    class NetworkState
    {
        /// <summary>
        /// Raised from NetworkChanged; a change while no handler is attached is ignored.
        /// </summary>
        public static event ConnectivityChangedEventHandler Changed;

        public NetworkState()
        {
            // Each instance adds its own handler, so two instances raise Changed twice per change.
            CrossConnectivity.Current.ConnectivityChanged += NetworkChanged;
        }

        private void NetworkChanged(object sender, ConnectivityChangedEventArgs e)
        {
            Changed?.Invoke(sender, e);
        }

        public static bool IsInternet()
        {
            if (CrossConnectivity.Current.IsConnected)
                return true;
            else
                return false;
        }
    }
}
