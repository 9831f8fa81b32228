using RenreVan.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreVan
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();

            // The main configuration may ask to start on the live tab.
            if (ConfigManager.Configuration.Configuration[0].IsNavigatingToLive)
                CurrentItem.CurrentItem = (ShellSection)LiveTab.Parent;
        }
    }
}
