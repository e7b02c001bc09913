using Catalogo.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Catalogo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        /// <summary>
        /// NavigationMenuPage is the start page: it loads the configuration, shows the version and
        /// guards every entry with the network-error alert.
        /// </summary>
        public App()
        {
            InitializeComponent();
            MainPage = new NavigationPage(new NavigationMenuPage());
        }
    }
}
