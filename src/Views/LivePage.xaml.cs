/*
 * Opens the configured TV live URL in an external app through an Android view intent as soon as
 * the page is constructed, before its XAML is loaded.
 */
using Android.App;
using Android.Content;
using RenreVan.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreVan.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LivePage : ContentPage
    {
        readonly Configuration Config;

        public LivePage()
        {
            this.Config = ConfigManager.Configuration.Configuration[0];
            GotoYoutubeLive();
            InitializeComponent();
        }

        private void GotoYoutubeLive()
        {
            var intent = new Intent(Intent.ActionView);
            // The NewTask flag is needed because the activity is started from the application
            // context rather than from an activity.
            intent.AddFlags(ActivityFlags.NewTask);
            intent.SetData(Android.Net.Uri.Parse(Config.Stream.TVLiveURL));
            Android.App.Application.Context.StartActivity(intent);
        }
    }
}
