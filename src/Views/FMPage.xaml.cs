/*
 * Plays a live HLS audio stream, taken from the FM URL of the first configuration entry, through
 * the shared media manager, and drives one toggle button from the playback state. Appearing
 * subscribes to connectivity changes and starts the stream. Losing the connection stops playback,
 * shows NetState and disables the button, while regaining it starts the stream again. During each
 * awaited Play the button shows a wait text, then switches to a stop image; stopping switches it
 * to a play image.
 */
using System;
using Android.Net;
using MediaManager;
using MediaManager.Library;
using RenreVan.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreVan.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FMPage : ContentPage
    {
        public FMPage()
        {
            InitializeComponent();
            Shell.SetNavBarIsVisible(this, false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Removing the handler first keeps exactly one handler attached when the page appears
            // several times.
            NetworkState.Changed -= NetworkChanged;
            NetworkState.Changed += NetworkChanged;
            PlayStream();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Turns the media notification on when the page is left; playback itself is not
            // stopped here.
            CrossMediaManager.Current.Notification.Enabled = true;
        }

        protected async void PlayStream()
        {
            if (NetworkState.IsInternet())
            {
                var item = await CrossMediaManager.Current.Extractor.CreateMediaItem(ConfigManager.Configuration.Configuration[0].Stream.FMLiveURL);
                item.MediaType = MediaType.Hls;
                item.Title = "مسموعة القناة";

                // If something is already playing, Play is called only when the current queue item
                // has a different location, so reappearing does not restart the same stream.
                if (CrossMediaManager.Current.IsPlaying())
                {
                    if (CrossMediaManager.Current.Queue.Current.MediaLocation != item.MediaLocation)
                    {
                        ToggleButton.Text = "الرجاء الانتظار";
                        await CrossMediaManager.Current.Play(item);
                        ToggleButton.Text = "";
                        ToggleButton.ImageSource = "stop.png";
                    }
                }
                else
                {
                    ToggleButton.Text = "الرجاء الانتظار";
                    await CrossMediaManager.Current.Play(item);
                    ToggleButton.Text = "";
                    ToggleButton.ImageSource = "stop.png";
                }
            }
            else
                NoInternet();
        }

        protected async void StopStream()
        {
            await CrossMediaManager.Current.Stop();
            ToggleButton.Text = "";
            ToggleButton.ImageSource = "play.png";
        }

        protected async void TogglePlay()
        {
            if (CrossMediaManager.Current.IsPlaying())
                StopStream();
            else
            {
                ToggleButton.Text = "الرجاء الانتظار";
                // Parameterless Play resumes the existing queue, so it relies on PlayStream having
                // queued the FM item earlier.
                await CrossMediaManager.Current.Play();
                ToggleButton.Text = "";
                ToggleButton.ImageSource = "stop.png";
            }
        }

        private void NetworkChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs e)
        {
            if (e.IsConnected)
                Internet();
            else
                NoInternet();
        }

        private void Internet()
        {
            // PlayStream checks connectivity again itself and falls back to NoInternet if the
            // connection is still down.
            PlayStream();
            NetState.IsVisible = false;
            ToggleButton.IsEnabled = true;
        }

        private void NoInternet()
        {
            StopStream();
            NetState.IsVisible = true;
            ToggleButton.IsEnabled = false;
        }

        private void TogglePlay_Clicked(object sender, EventArgs e)
        {
            TogglePlay();
        }
    }
}
