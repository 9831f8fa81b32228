// The start on this machine: does the phone's part for the app, then reads commands (see README).
using System;
using System.IO;
using RenreVan;
using RenreVan.Services;
using Xamarin.Forms;

Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
Forms.Init();
var phone = new Host.Phone(new App());

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', 2, StringSplitOptions.TrimEntries);
    switch (words[0])
    {
        case "tab" when words.Length == 2:
            phone.Tab(words[1]);
            break;
        case "tap" when words.Length == 2:
            phone.Tap(words[1]);
            break;
        case "install" when words.Length == 2:
            Android.App.Application.Context.PackageManager.InstalledPackages.Add(words[1]);
            break;
        case "show" when words.Length == 2:
            Console.WriteLine(phone.Describe(words[1]));
            break;
        default:
            Console.WriteLine("usage: tab ROUTE | tap NAME | install PACKAGE | show NAME");
            break;
    }
}

// A phone keeps the app running; the host lets the config sync end before it quits.
ConfigManager.Syncing.Wait();
