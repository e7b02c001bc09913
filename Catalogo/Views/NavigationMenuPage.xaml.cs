/*
 * Builds a navigation menu page with two tappable lists, one for search options and one for
 * about-us entries, plus a version label at the bottom. The constructor blocks on a configuration
 * query for application 1. Both tap handlers capture that result: when it is null they show a
 * network error alert instead of pushing the target page. The version text comes from the first
 * configuration entry whose key contains "CAT_VERSION". OnAppearing clears the selection in both
 * lists, so a row tapped before navigating away is no longer highlighted on return.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Catalogo.Data;
using Catalogo.Models;
using Catalogo.Resx;
using Syncfusion.ListView.XForms;
using Menu = Catalogo.Models.Menu;
using Xamarin.Forms;

namespace Catalogo.Views
{

    public partial class NavigationMenuPage : ContentPage
    {
        /// <summary>
        /// Both lists are kept as fields so that OnAppearing can reset their SelectedItem after the
        /// constructor has built them.
        /// </summary>
        private readonly SfListView _listViewConsultas;
        private readonly SfListView _listViewNosotros;

        public NavigationMenuPage()
        {

            IconImageSource = "icon.png";
            Title = AppResources.NavMenuTitle;
            BackgroundColor = Color.White;

            // Configuración de aplicación
            // Task.Run lets the query resume off this thread, so blocking on it here cannot deadlock.
            List<Configuracion> config = Task.Run(() => consultaConfiguracion(1)).Result;


            // SfListView para consultas
            _listViewConsultas = new SfListView();
            // The factory builds a new header each time the template is instantiated. The header
            // of the second list has the same layout and differs only in its text.
            _listViewConsultas.HeaderTemplate = new DataTemplate(() =>
            {
                Label headerLabel = new Label
                {
                    FontSize = 18,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.Black,

                    VerticalOptions = LayoutOptions.Center
                };
                headerLabel.Text = AppResources.NavMenuTitleHeader1;
                StackLayout stackLayoutHeader = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 30,
                    BackgroundColor = Color.FromHex("#E0E0E0"),
                    Padding = 5,
                    // Stack horizontally with default spacing
                    Orientation = StackOrientation.Horizontal,
                    // Add the child items
                    Children = { headerLabel }
                };

                return stackLayoutHeader;
            });

            // Each Menu item is rendered by MenuIconsCell, which is also used by the second list.
            _listViewConsultas.ItemTemplate = new DataTemplate(typeof(MenuIconsCell));

            // The ItemTapped switch below matches on these IdMenu values (1 to 3), so changing an
            // id means changing the matching case.
            List<Menu> listConsultas = new List<Menu>
            {
                new Menu {IdMenu = 1, Icono= "search.png", Nombre = AppResources.NavMenuBuscarxVehiculo },
                new Menu {IdMenu = 2, Icono= "search.png", Nombre = AppResources.NavMenuBuscarxMarca },
                new Menu {IdMenu = 3, Icono= "search.png", Nombre = AppResources.NavMenuBuscarxCodigo }
            };
            _listViewConsultas.ItemsSource = listConsultas;

            // Eventos básicos
            _listViewConsultas.ItemTapped += (sender, e) =>
            {
                // This is an explicit cast, so any non-null item that is not a Menu would throw an
                // InvalidCastException here.
                Menu menu = (Menu)e.ItemData;
                if (menu == null) return;

                // An IdMenu with no case in this switch is tapped without any effect.
                switch (menu.IdMenu)
                {
                    case 1:
                        // config is read only once, in the constructor. If that load failed, every
                        // entry keeps showing the error for as long as this page instance lives.
                        if (config == null) ErrorRed();
                        else Navigation.PushAsync(new SearchByVehicle());
                        break;
                    case 2:
                        if (config == null) ErrorRed();
                        else Navigation.PushAsync(new SearchByMakerPage());
                        break;
                    case 3:
                        if (config == null) ErrorRed();
                        else Navigation.PushAsync(new SearchByCodePage());
                        break;
                }
            };

            // SfListView para nosotros
            _listViewNosotros = new SfListView();
            _listViewNosotros.HeaderTemplate = new DataTemplate(() =>
            {
                Label headerLabel = new Label
                {
                    FontSize = 18,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.Black,

                    VerticalOptions = LayoutOptions.Center
                };
                headerLabel.Text = AppResources.NavMenuTitleHeader2;
                StackLayout stackLayoutHeader = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 30,
                    BackgroundColor = Color.FromHex("#E0E0E0"),
                    Padding = 5,
                    // Stack horizontally with default spacing
                    Orientation = StackOrientation.Horizontal,
                    // Add the child items
                    Children = { headerLabel }
                };

                return stackLayoutHeader;
            });

            _listViewNosotros.ItemTemplate = new DataTemplate(typeof(MenuIconsCell));

            // Ids 4 and 5 continue the numbering of the first list. This list's own switch handles
            // only these two.
            List<Menu> listNosotros = new List<Menu>
            {
                new Menu {IdMenu = 4, Icono= "ubicaciones.png", Nombre = AppResources.NavMenuUbicaciones },
                new Menu {IdMenu = 5, Icono= "contacto.png", Nombre = AppResources.NavMenuContacto }
            };
            _listViewNosotros.ItemsSource = listNosotros;

            // Eventos básicos
            _listViewNosotros.ItemTapped += (sender, e) =>
            {
                Menu menu = (Menu)e.ItemData;
                if (menu == null) return;

                switch (menu.IdMenu)
                {
                    case 4:
                        if (config == null) ErrorRed();
                        else Navigation.PushAsync(new LocationsPage());
                        break;
                    case 5:
                        if (config == null) ErrorRed();
                        else Navigation.PushAsync(new ContactPage());
                        break;
                }
            };

            // The label stays empty when the configuration failed to load or when no entry matched
            // the key.
            string version = "";
            if (config != null)
            {
                // Contains matches a substring, so any key that includes "CAT_VERSION" qualifies,
                // and Find returns the first such entry in list order.
                Configuracion configuracion = config.Find(x => x.Llave.Contains("CAT_VERSION"));
                if (configuracion != null) version = configuracion.Valor1;
            }

            Label labelVersion = new Label
            {
                Text = version,
                Style = (Style)Application.Current.Resources["labelVersionStyle"],
                HorizontalTextAlignment = TextAlignment.Start,
            };

            // Grid para alinear los listviews
            Grid grid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                Children =
                {
                    { _listViewConsultas,0, 0 },
                    { _listViewNosotros,0, 1 },
                    { labelVersion,0, 2 }
                }
            };
            // These are fixed heights, so the lists do not grow with added items. The third row,
            // which holds the version label, has no explicit definition.
            grid.RowDefinitions.Add(new RowDefinition { Height = 215 });
            grid.RowDefinitions.Add(new RowDefinition { Height = 160 });

            StackLayout stackLayoutPrincipal = new StackLayout
            {
                Padding = new Thickness(5, 5, 5, 5),
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { grid }
            };
            Content = stackLayoutPrincipal;

        }

        /// <summary>
        /// DisplayAlert is not awaited, so this method returns before the user dismisses the alert.
        /// </summary>
        private void ErrorRed()
        {
            DisplayAlert(AppResources.NetworkErrorTitle, AppResources.NetworkErrorMessage, AppResources.NetworkErrorButton);
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Without this reset, coming back from a pushed page would leave the previously tapped
            // row shown as selected.
            _listViewConsultas.SelectedItem = null;
            _listViewNosotros.SelectedItem = null;
        }


        /// <summary>
        /// A new RestAPI is created on every call. The method awaits the configuration list for the
        /// given application id, which the constructor passes as 1.
        /// </summary>
        private async Task<List<Configuracion>> consultaConfiguracion(int idAplicacion)
        {
            RestAPI api = new RestAPI();
            return await api.ObtieneConfiguracion(idAplicacion);
        }
    }
}
