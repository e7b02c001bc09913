/*
 * Fills two tappable lists from the menu and submenu repositories; tapping an item in either list
 * creates the page type that item carries and pushes it onto the main page's navigation stack.
 */
using Syncfusion.ListView.XForms;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Catalogo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
     
        public HomePage()
        {
            InitializeComponent();
            Models.MenuItemRepository menuItemRepository = new Models.MenuItemRepository();
            Models.SubMenuItemRepository subMenuItemRepository = new Models.SubMenuItemRepository();
            listView.ItemsSource = menuItemRepository.SourceInfo;
            listView2.ItemsSource = subMenuItemRepository.SourceInfo;
            // Each list gets its own handler because the two lists hold different item model
            // types.
            listView.ItemTapped += listView_ItemTapped;
            listView2.ItemTapped += listView_ItemTapped2;
        }

        private async void listView_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            Models.MenuItemModel MenuItem = (Models.MenuItemModel)e.ItemData;
            // Activator.CreateInstance needs a public parameterless constructor on Type, and a
            // type that is not a Page fails the cast.
            await Application.Current.MainPage.Navigation.PushAsync((Xamarin.Forms.Page)Activator.CreateInstance(MenuItem.Type));

        }
        private async void listView_ItemTapped2(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            Models.SubMenuItemModel MenuItem = (Models.SubMenuItemModel)e.ItemData;
            // The same creation rules as the first list apply here.
            await Application.Current.MainPage.Navigation.PushAsync((Xamarin.Forms.Page)Activator.CreateInstance(MenuItem.Type));

        }

    }
}
