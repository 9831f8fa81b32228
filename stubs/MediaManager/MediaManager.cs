// Plain stand-in for the Plugin.MediaManager and Plugin.MediaManager.Forms packages (a media player
// device, not served here): it keeps the queue and the playing state and prints each play and stop.
using System;
using System.Threading.Tasks;
using MediaManager.Library;
using Xamarin.Forms;

namespace MediaManager
{
    public static class CrossMediaManager
    {
        public static MediaManagerImplementation Current { get; } = new MediaManagerImplementation();
    }

    public class MediaManagerImplementation
    {
        bool playing;

        public MediaExtractor Extractor { get; } = new MediaExtractor();
        public MediaQueue Queue { get; } = new MediaQueue();
        public NotificationManager Notification { get; } = new NotificationManager();

        public bool IsPlaying() => playing;

        public Task Play(MediaItem item)
        {
            Queue.Current = item;
            return Play();
        }

        /// <summary>
        /// Playing becomes true whenever the queue has a current item. Nothing is fetched or
        /// decoded, while the package would start playback of that item.
        /// </summary>
        public Task Play()
        {
            playing = Queue.Current != null;
            Console.WriteLine($"player: play {Queue.Current?.MediaType} {Queue.Current?.MediaLocation}");
            return Task.CompletedTask;
        }

        public Task Stop()
        {
            playing = false;
            Console.WriteLine("player: stop");
            return Task.CompletedTask;
        }
    }

    public class MediaExtractor
    {
        public Task<MediaItem> CreateMediaItem(string url) => Task.FromResult(new MediaItem { MediaLocation = url });
    }

    public class MediaQueue
    {
        public MediaItem Current { get; set; }
    }

    public class NotificationManager
    {
        public bool Enabled { get; set; }
    }
}

namespace MediaManager.Library
{
    public enum MediaType { Default, Hls }

    public class MediaItem
    {
        public MediaType MediaType { get; set; }
        public string Title { get; set; }
        public string MediaLocation { get; set; }
    }
}

namespace MediaManager.Forms
{
    public class VideoView : View
    {
        public static readonly BindableProperty ShowControlsProperty =
            BindableProperty.Create(nameof(ShowControls), typeof(bool), typeof(VideoView), true);

        public bool ShowControls
        {
            get => (bool)GetValue(ShowControlsProperty);
            set => SetValue(ShowControlsProperty, value);
        }
    }
}
