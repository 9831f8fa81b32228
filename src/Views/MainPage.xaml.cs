/*
 * Builds the home page, which opens the channel's social pages, live sites and website from five
 * tappable views. The constructor reads entry 0 of ConfigManager.Configuration, so a ConfigManager
 * must have been constructed first. It keeps that entry's sections in fields and gives each view a
 * tap handler. Facebook, Twitter and Telegram taps open the app-specific URI when the app is
 * installed and the web URL otherwise. YouTube and website taps always open a web URL.
 */
using Android.Content;
using Uri = Android.Net.Uri;
using System;
using RenreVan.Services;
using RenreVan.Services.SocialMedia;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreVan.Views
{
    /// <summary>
    /// Main home page
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Captured once at construction. SyncConfig later assigns a whole new Configurations
        /// object, so this page keeps the values it first read.
        /// </summary>
        Configuration Conf;

        /// <summary>
        /// A section missing from the JSON leaves its field null, and the matching tap handler then
        /// throws a NullReferenceException before reaching any try block.
        /// </summary>
        Facebook Facebook;

        YouTube YouTube;

        Twitter Twitter;

        Telegram Telegram;

        /// <summary>
        /// Initial MainPage
        /// </summary>
        public MainPage()
        {
            // This creates the XAML-named views that InitImageTaps attaches recognizers to, so it
            // has to run before that call.
            InitializeComponent();

            //Hide Navbar
            Shell.SetNavBarIsVisible(this, false);

            //Init config
            Conf = ConfigManager.Configuration.Configuration[0];

            Facebook = Conf.Facebook;

            YouTube = Conf.YouTube;

            Twitter = Conf.Twitter;

            Telegram = Conf.Telegram;

            InitImageTaps();
        }

        private void InitImageTaps()
        {
            // Each view gets its own recognizer; running InitImageTaps a second time would add
            // more and fire a handler twice per tap.
            TapGestureRecognizer FB_ButtonTapGestureRecognizer = new TapGestureRecognizer();
            FB_ButtonTapGestureRecognizer.Tapped += FB_Button_Clicked;
            FB_Button.GestureRecognizers.Add(FB_ButtonTapGestureRecognizer);

            TapGestureRecognizer YT_ButtonTapGestureRecognizer = new TapGestureRecognizer();
            YT_ButtonTapGestureRecognizer.Tapped += YT_Button_Clicked;
            YT_Button.GestureRecognizers.Add(YT_ButtonTapGestureRecognizer);

            TapGestureRecognizer TW_ButtonTapGestureRecognizer = new TapGestureRecognizer();
            TW_ButtonTapGestureRecognizer.Tapped += TW_Button_Clicked;
            TW_Button.GestureRecognizers.Add(TW_ButtonTapGestureRecognizer);

            TapGestureRecognizer TG_ButtonTapGestureRecognizer = new TapGestureRecognizer();
            TG_ButtonTapGestureRecognizer.Tapped += TG_Button_Clicked;
            TG_Button.GestureRecognizers.Add(TG_ButtonTapGestureRecognizer);

            TapGestureRecognizer WWW_ButtonTapGestureRecognizer = new TapGestureRecognizer();
            WWW_ButtonTapGestureRecognizer.Tapped += WWW_Button_Clicked;
            WWW_Button.GestureRecognizers.Add(WWW_ButtonTapGestureRecognizer);
        }

        protected void OpenFB(string PackageName, string URI, string URL)
        {
            // Any failure, such as no activity able to handle the URI, is swallowed and the tap
            // does nothing.
            try
            {
                // Android returns null here when the package is not installed, so the intent
                // serves only as a presence check.
                Intent LaunchIntent = Android.App.Application.Context.PackageManager.GetLaunchIntentForPackage(PackageName);

                if (LaunchIntent != null)
                {
                    LaunchIntent = new Intent(Intent.ActionView);
                    // Starting an activity from the application context rather than from an
                    // activity requires the new-task flag.
                    LaunchIntent.AddFlags(ActivityFlags.NewTask);
                    LaunchIntent.SetData(Uri.Parse(URI));
                    Android.App.Application.Context.StartActivity(LaunchIntent);
                }
                else
                {
                    // With the app absent, the web URL goes to whatever handles it, usually a
                    // browser.
                    LaunchIntent = new Intent(Intent.ActionView);
                    LaunchIntent.AddFlags(ActivityFlags.NewTask);
                    LaunchIntent.SetData(Uri.Parse(URL));
                    Android.App.Application.Context.StartActivity(LaunchIntent);
                }
            }
            catch (Exception)
            {
            }
        }

        protected void OpenYT(string URL)
        {
            // There is no package check or try block here, so a failure to start the activity
            // propagates out of the tap handler.
            Intent LaunchIntent = new Intent(Intent.ActionView);
            LaunchIntent.AddFlags(ActivityFlags.NewTask);
            LaunchIntent.SetData(Uri.Parse(URL));
            Android.App.Application.Context.StartActivity(LaunchIntent);
        }

        /// <summary>
        /// Same installed-app test and URI or URL choice as OpenFB, for the Twitter section.
        /// </summary>
        protected void OpenTW(string PackageName, string URI, string URL)
        {
            try
            {
                Intent LaunchIntent = Android.App.Application.Context.PackageManager.GetLaunchIntentForPackage(PackageName);

                if (LaunchIntent != null)
                {
                    LaunchIntent = new Intent(Intent.ActionView);
                    LaunchIntent.AddFlags(ActivityFlags.NewTask);
                    LaunchIntent.SetData(Uri.Parse(URI));
                    Android.App.Application.Context.StartActivity(LaunchIntent);
                }
                else
                {
                    LaunchIntent = new Intent(Intent.ActionView);
                    LaunchIntent.AddFlags(ActivityFlags.NewTask);
                    LaunchIntent.SetData(Uri.Parse(URL));
                    Android.App.Application.Context.StartActivity(LaunchIntent);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same pattern as OpenFB, for the Telegram section.
        /// </summary>
        protected void OpenTG(string PackageName, string URI, string URL)
        {
            try
            {
                Intent LaunchIntent = Android.App.Application.Context.PackageManager.GetLaunchIntentForPackage(PackageName);

                if (LaunchIntent != null)
                {
                    LaunchIntent = new Intent(Intent.ActionView);
                    LaunchIntent.AddFlags(ActivityFlags.NewTask);
                    LaunchIntent.SetData(Uri.Parse(URI));
                    Android.App.Application.Context.StartActivity(LaunchIntent);
                }
                else
                {
                    LaunchIntent = new Intent(Intent.ActionView);
                    LaunchIntent.AddFlags(ActivityFlags.NewTask);
                    LaunchIntent.SetData(Uri.Parse(URL));
                    Android.App.Application.Context.StartActivity(LaunchIntent);
                }
            }
            catch (Exception)
            {
            }
        }

        protected void OpenWWW(string URL)
        {
            Intent LaunchIntent = new Intent(Intent.ActionView);
            LaunchIntent.AddFlags(ActivityFlags.NewTask);
            LaunchIntent.SetData(Uri.Parse(URL));
            Android.App.Application.Context.StartActivity(LaunchIntent);
        }

        private void FB_Button_Clicked(object sender, EventArgs e)
        {
            // The field values are read at tap time, but they come from the entry captured in the
            // constructor.
            OpenFB(Facebook.PackageName, Facebook.URI, Facebook.URL);
        }

        private void YT_Button_Clicked(object sender, EventArgs e)
        {
            OpenYT(YouTube.URL);
        }

        private void TW_Button_Clicked(object sender, EventArgs e)
        {
            OpenTW(Twitter.PackageName, Twitter.URI, Twitter.URL);
        }

        private void TG_Button_Clicked(object sender, EventArgs e)
        {
            OpenTG(Telegram.PackageName, Telegram.URI, Telegram.URL);
        }

        private void WWW_Button_Clicked(object sender, EventArgs e)
        {
            // The website address is fixed here rather than read from the configuration.
            OpenWWW("http://channel.example");
        }
    }
}
