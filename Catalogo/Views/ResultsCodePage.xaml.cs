using Catalogo.Data;
using Catalogo.Models;
using Catalogo.Resx;
using FFImageLoading.Forms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Catalogo.Views
{
    public partial class ResultsCodePage : ContentPage
    {
        private List<Producto> _productos;
        private readonly ListView _listView;
        private readonly Producto _producto;

        private ObservableCollection<Grouping<string, Producto>> ProductosGrouped { get; set; }
        private ObservableCollection<Producto> ocProductos { get; set; }
        private readonly string lang = AppResources.GenLang;

        /// <summary>
        /// pCodigo must be non-null because ToUpper is called on it. With no result, the page
        /// shows the code alone and no applications.
        /// </summary>
        public ResultsCodePage(string pCodigo)
        {
            RestAPI api = new RestAPI();

            // Obtiene la información del producto seleccionado
            Title = AppResources.ResultadoBusquedaTitulo;

            BackgroundColor = Color.White;

            // Task.Run lets the query resume off this thread, so blocking on it here cannot deadlock.
            // The first product supplies the code, position and condition used by the image, the
            // header and the zoom page.
            _producto = Task.Run(() => consultaProductoCodigo(pCodigo.ToUpper(), lang)).Result?.FirstOrDefault() ?? new Producto { Codigo = pCodigo };

            // Imagen de la STOCK CODE
            CachedImage imageStockCode = new CachedImage();
            // Width and height are both 180. AspectFit keeps the image ratio inside that square.
            var imgSize = 180;
            // This placeholder appears when the image for the code cannot be loaded.
            imageStockCode.ErrorPlaceholder = "img_nd.png";
            imageStockCode.Source = api.ObtieneImgURI(_producto.Codigo);
            imageStockCode.WidthRequest = imgSize;
            imageStockCode.HeightRequest = imgSize;
            imageStockCode.Aspect = Aspect.AspectFit;
            imageStockCode.HorizontalOptions = LayoutOptions.Fill;
            imageStockCode.VerticalOptions = LayoutOptions.Fill;
            
            // Gesture recognizer
            TapGestureRecognizer imageSCTapGestureRecognizer = new TapGestureRecognizer();
            imageSCTapGestureRecognizer.Tapped += OnTapGestureRecognizerTapped;
            imageStockCode.GestureRecognizers.Add(imageSCTapGestureRecognizer);

            _listView = new ListView();
            // HeaderTemplate is only rendered when Header is non-null, hence the empty string.
            _listView.Header = "";
            _listView.HeaderTemplate = new DataTemplate(() =>
            {
                // The header shows the code alone when Posicion is blank or whitespace. Otherwise
                // code "X1", position "P" and condition "C" give "X1 (P - C)".
                Label headerLabel = new Label
                {
                    FontSize = 18,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.Black,

                    VerticalOptions = LayoutOptions.Center
                };

                // Imprimir el título del header de acuerdo a las posiciones del producto
                headerLabel.Text = string.IsNullOrWhiteSpace(_producto.Posicion) ?
                    _producto.Codigo :
                    _producto.Codigo + " (" + _producto.Posicion + " - " + _producto.Condicion + ")";

                StackLayout stackLayoutHeader = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 30,
                    BackgroundColor = Color.FromHex("#BDBDBD"),
                    Padding = 5,
                    // Stack horizontally with default spacing
                    Orientation = StackOrientation.Horizontal,
                    // Add the child items
                    Children = { headerLabel }
                };

                return stackLayoutHeader;
            });

            // With grouping on, ItemsSource must be a collection of groups, each exposing the Key
            // that the group header binds to.
            _listView.IsGroupingEnabled = true;
            _listView.GroupDisplayBinding = new Binding("Key");
            _listView.GroupHeaderTemplate = new DataTemplate(typeof(GroupHeaderCell));
            _listView.ItemTemplate = new DataTemplate(typeof(ResultsCodeCell));

            // The footer counts every application across all families. For example, 3 rows in 2
            // families gives "Total: 3".
            _productos = Task.Run(() => consultaProductoCodigo(pCodigo.ToUpper(), lang)).Result ?? new List<Producto>();

            // Footer needs a non-null value for FooterTemplate to render, as with Header.
            _listView.Footer = "";
            _listView.FooterTemplate = new DataTemplate(() =>
            {
                // The resource text is appended directly after the count, so any separating space
                // must come from the resource.
                Label footerLabel = new Label
                {
                    FontSize = 18,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.Black,

                    VerticalOptions = LayoutOptions.Center
                };

                // Imprimir el total de aplicaciones del producto
                footerLabel.Text = String.Concat("Total: ", _productos.Count.ToString(), AppResources.ResultadoBusquedaAplicaciones);

                StackLayout stackLayoutFooter = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 30,
                    BackgroundColor = Color.FromHex("#BDBDBD"),
                    Padding = 5,
                    // Stack horizontally with default spacing
                    Orientation = StackOrientation.Horizontal,
                    // Add the child items
                    Children = { footerLabel }
                };

                return stackLayoutFooter;
            });

            StackLayout stackLayoutPrincipal = new StackLayout
            {
                Children = { imageStockCode, _listView },
                Padding = new Thickness(5, 5, 5, 5),
                VerticalOptions = LayoutOptions.Fill
            };
            Content = stackLayoutPrincipal;
        }

        /// <summary>
        /// Groups are rebuilt from _productos each time the page appears, and ItemsSource is
        /// replaced rather than updated.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            ocProductos = new ObservableCollection<Producto>();
            foreach (Producto producto in _productos)
            {
                ocProductos.Add(producto);
            }

            // Agrupamos los productos por familia
            // Linq para agrupar
            var productosAgrupados = from producto in ocProductos
                                         // Se deben ordenar antes de agrupar para que aparezcan a mano la cabecera del grupo
                                     orderby producto.Familia
                                     group producto by producto.Familia
                    into productoGroup
                                     select new Grouping<string, Producto>(productoGroup.Key, productoGroup);
            // OrderBy is stable, so each group keeps the API's row order. Families B, A, B give
            // group A with 1 row, then group B with 2 rows. A null Familia sorts first and forms
            // its own group.
            ProductosGrouped = new ObservableCollection<Grouping<string, Producto>>(productosAgrupados);
            _listView.ItemsSource = ProductosGrouped;
        }

        private void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            // Tapping the image always opens the zoom page for the first product.
            Navigation.PushAsync(new ZoomPage(_producto));
        }

        private async Task<List<Producto>> consultaProductoCodigo(string codigo, string lang)
        {
            RestAPI api = new RestAPI();
            // Uppercasing again has no effect on a code that is already uppercase.
            return (List<Producto>)await api.ConsultaProductoCodigo(codigo.ToUpper(), lang);
        }
    }
}
