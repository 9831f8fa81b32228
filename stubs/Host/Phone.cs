// The start on this machine: stands in for the phone that hosts the app (Android and Shell's
// renderer). It shows the shell's tabs and taps the shown page's elements; no view is drawn.
using System;
using System.Linq;
using Xamarin.Forms;

namespace Host
{
    public class Phone
    {
        readonly Shell shell;

        public Phone(Application app)
        {
            shell = (Shell)app.MainPage;
            var routes = shell.CurrentItem.Items.Select(section => section.CurrentItem.Route);
            Console.WriteLine($"tabs: {string.Join(" ", routes)}");
            Show(shell.CurrentItem.CurrentItem);
        }

        public Page Shown { get; private set; }

        /// <summary>
        /// Shows the tab whose content has the route: the page left disappears, the page shown is
        /// created on its first show and appears.
        /// </summary>
        public void Tab(string route) =>
            Show(shell.CurrentItem.Items.First(section => section.CurrentItem.Route == route));

        void Show(ShellSection section)
        {
            // Shell itself sends Disappearing and Appearing on a change of tab; the first page
            // gets its Appearing here, as from the renderer at start (a page appears only once).
            shell.CurrentItem.CurrentItem = section;
            Shown = ((IShellContentController)section.CurrentItem).GetOrCreateContent();
            Console.WriteLine($"shown: {section.CurrentItem.Route}");
            Shown.SendAppearing();
        }

        /// <summary>
        /// Clicks the named Button, or fires the named View's tap gesture recognizers.
        /// </summary>
        public void Tap(string name)
        {
            var view = Shown.FindByName<View>(name);
            if (view is Button button)
                ((IButtonController)button).SendClicked();
            foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                tap.SendTapped(view);
        }

        public string Describe(string name)
        {
            var view = Shown.FindByName<View>(name);
            string text = (view as Button)?.Text ?? (view as Label)?.Text;
            var image = (view as Button)?.ImageSource ?? (view as Image)?.Source;
            return $"{name}: Text={text} ImageSource={(image as FileImageSource)?.File} IsVisible={view.IsVisible} IsEnabled={view.IsEnabled}";
        }
    }
}
