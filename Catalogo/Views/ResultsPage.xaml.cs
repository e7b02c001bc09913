/*
 * Shows a list of products grouped by family, either for a vehicle, model and family selection or
 * for a product code, and opens a zoom page for the product the user taps. The constructor builds
 * the list view with its templates and loads the products through RestAPI into the shared
 * _productos field. OnAppearing then copies _productos into an observable collection, groups it by
 * Familia and binds the groups to the list. The footer reads _productos only when its template is
 * built, so the count reflects what was loaded by then.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;

using Catalogo.Models;
using FFImageLoading.Forms;
using Catalogo.Views;
using Catalogo.Data;

namespace Catalogo.Views
{
	public partial class ResultsPage : ContentPage
	{
        private ObservableCollection<Grouping<string, Producto>> ProductosGrouped { get; set; }
        
        /// <summary>
        /// Filled by one of the two query methods and read by OnAppearing and by the footer
        /// template.
        /// </summary>
        private List<Producto> _productos;
        private readonly int _idVehiculo;
        private readonly int _idModelo;
        private readonly int _idFamilia;
        private readonly ListView _listView;
        private ObservableCollection<Producto> ocProductos { get; set; }
        private readonly string lang = Resx.AppResources.GenLang;

        public ResultsPage (string pMarca, int pIdVehiculo, string pVehiculo, int pIdModelo, int pIdFamilia , string pCodigo = null)
		{
            Title = Resx.AppResources.ResultadoBusquedaTitulo;
            BackgroundColor = Color.White;

            //  identificadores para consulta
            _idVehiculo = pIdVehiculo;
            _idModelo = pIdModelo;
            _idFamilia = pIdFamilia;

            _listView = new ListView();
            // Lets each row size itself to the content of its ProductCell.
            _listView.HasUnevenRows = true;

            // A non-null Header is needed for the HeaderTemplate below to be rendered; the
            // template supplies the visible content.
            _listView.Header = "";
            Label titleHeader = null;
            _listView.HeaderTemplate = new DataTemplate(() =>
            {
                // The header text joins brand, vehicle and model id, e.g. brand "X", vehicle "Y",
                // model 3 gives "X / Y / 3".
                titleHeader = new Label
                {
                    FontSize = 18,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.Black,
                    VerticalOptions = LayoutOptions.Center,
                    Text = pMarca + " / " + pVehiculo + " / " + pIdModelo.ToString()
                };

                StackLayout StackLayoutColor = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 30,
                    BackgroundColor = Color.FromHex("#BDBDBD"),
                    Padding = 5,
                    Orientation = StackOrientation.Vertical,
                    Children =
                    {
                        titleHeader
                    }
                };
                return StackLayoutColor;
            });

            // Each group item is a Grouping keyed by family, and the group header shows that Key.
            _listView.IsGroupingEnabled = true;
            _listView.GroupDisplayBinding = new Binding("Key");
            _listView.GroupHeaderTemplate = new DataTemplate(typeof(GroupHeaderCell));
            _listView.ItemTemplate = new DataTemplate(typeof(ProductCell));

            if (pCodigo == null)
            {
                // Waited for off this thread, so the products are in before the page appears.
                Task.Run(() => consultaProductoTodos(_idVehiculo, _idModelo, _idFamilia, lang)).Wait();
            }
            else
            {
                titleHeader.Text = "";
                consultaProductoCodigo(pCodigo.ToUpper(), lang);
            }            

            _listView.Footer = "";
            _listView.FooterTemplate = new DataTemplate(() =>
                {
                    Label titleFooter = new Label
                    {
                        FontSize = 18,
                        FontAttributes = FontAttributes.Bold,
                        TextColor = Color.Black,
                        VerticalOptions = LayoutOptions.Center,                        
                        Text = Resx.AppResources.ResultadoBusquedaTotal + _productos.Count.ToString() + Resx.AppResources.ResultadoBusquedaCodigos
                    };

                    StackLayout StackLayoutColor = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        HeightRequest = 30,
                        BackgroundColor = Color.FromHex("#BDBDBD"),
                        Padding = 5,
                        Orientation = StackOrientation.Vertical,
                        Children =
                        {
                            titleFooter
                        }
                    };
                    return StackLayoutColor;
                });

            // Declare itemtap event
            _listView.ItemSelected += (sender, e) =>
            {
                // Clearing the selection in OnAppearing raises ItemSelected with null, which must
                // not navigate.
                if (e.SelectedItem == null)
                    return;
                var producto = (Producto)e.SelectedItem;
                Navigation.PushAsync(new ZoomPage(producto));                
            };
            
            StackLayout StackLayoutList = new StackLayout
            {
                Children =
                {
                    _listView
                },
                Padding = new Thickness(5, 5, 5, 5),
                VerticalOptions = LayoutOptions.Fill,
            };

            Content = StackLayoutList;
                        
        }

        /// <summary>
        /// A null result from the service becomes an empty list, so the foreach in OnAppearing and
        /// the footer count still work.
        /// </summary>
        private async Task consultaProductoTodos(int _idVehiculo, int _idModelo, int _idFamilia, string lang)
        {
            RestAPI restAPI = new RestAPI();
            var temp = await restAPI.ConsultaProductoTodos(_idVehiculo, _idModelo, _idFamilia, lang);
            _productos = (List<Producto>)temp ?? new List<Producto>();
        }

        private async void consultaProductoCodigo(string _codigo, string lang)
        {
            RestAPI restAPI = new RestAPI();
            var temp = await restAPI.ConsultaProductosCodigo(_codigo, lang);
            _productos = (List<Producto>)temp;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Rebuilt on every appearance, so returning from ZoomPage regroups the same _productos
            // from scratch.
            ocProductos = new ObservableCollection<Producto>();

            foreach (Producto producto in _productos)
            {
                ocProductos.Add(producto);
            }

            // Sorting by family before grouping orders the sections, e.g. families B, A, A give
            // group A with two items, then group B with one.
            var groups = from producto in ocProductos.OrderBy(producto => producto.Familia)
                         group producto by producto.Familia into productoGroup
                         select new Grouping<string, Producto>(productoGroup.Key, productoGroup);
            ProductosGrouped = new ObservableCollection<Grouping<string, Producto>>(groups);

            _listView.ItemsSource = ProductosGrouped;
            // ItemSelected fires only on a change, so clearing the selection lets the same product
            // be tapped again after coming back.
            _listView.SelectedItem = null;
        }
    }
}
