// Plain stand-in for the Android device and for Xamarin.Forms' Android platform (Mono.Android and
// Xamarin.Forms.Platform.Android need the Android workload, which this machine has not).
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.App
{
    public static class Application
    {
        public static Context Context { get; } = new Context();
    }
}

namespace Android.Content
{
    public class Context
    {
        public PM.PackageManager PackageManager { get; } = new PM.PackageManager();

        public List<Intent> StartedActivities { get; } = new List<Intent>();

        /// <summary>
        /// Only records the intent and prints it, while Android would start the activity it names.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            StartedActivities.Add(intent);
            Console.WriteLine($"device: {intent.Action} {intent.Data}");
        }
    }

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000 }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Intent(string action) => Action = action;

        public string Action { get; }
        public ActivityFlags Flags { get; private set; }
        public Net.Uri Data { get; private set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetData(Net.Uri data)
        {
            Data = data;
            return this;
        }
    }
}

namespace Android.Content.PM
{
    public class PackageManager
    {
        public HashSet<string> InstalledPackages { get; } = new HashSet<string>();

        /// <summary>
        /// A name in InstalledPackages gives a bare MAIN intent with no launcher category or
        /// component, unlike Android, which sets both.
        /// </summary>
        public Intent GetLaunchIntentForPackage(string packageName) =>
            InstalledPackages.Contains(packageName) ? new Intent("android.intent.action.MAIN") : null;
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string uri;

        Uri(string uri) => this.uri = uri;

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => uri;
    }
}
