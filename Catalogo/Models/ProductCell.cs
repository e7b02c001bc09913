/*
 * Builds a product result row and fills it from a Producto whenever the binding context changes.
 * The constructor lays out a fixed grid once: a photo spanning three rows, then the code, an
 * availability badge, the position, the model range, the condition and a new-item marker.
 * OnBindingContextChanged writes every value directly instead of through bindings, so a reused
 * cell is rewritten for each product.
 */
using Catalogo.Data;
using FFImageLoading.Forms;
using System;
using Xamarin.Forms;

namespace Catalogo.Models
{
    public class ProductCell : ViewCell
    {
        /// <summary>
        /// FFImageLoading photo control. Its size, aspect, error placeholder and source are set on
        /// each bind, not here.
        /// </summary>
        private CachedImage _imgFoto;

        private readonly Label _lblCodigo;
        private readonly Label _lblDisponible;
        private readonly Label _lblModelos;
        private readonly Label _lblPosicion;
        private readonly Label _lblCondicion;

        /// <summary>
        /// Holds the star and the localized new-item label, so one visibility flag shows or hides
        /// both together.
        /// </summary>
        private readonly StackLayout _nuevoStack;
        private readonly Image _imgDisponible;

        public ProductCell()
        {
            _imgFoto = new CachedImage();

            _lblCodigo = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 16,
                FontAttributes= FontAttributes.Bold,
                TextColor = Color.Black
            };

            _imgDisponible = new Image
            {
                HeightRequest = 14,
                WidthRequest = 14
            };

            // The data labels share the labelProductoCellStyle resource. That key must exist in
            // the application resources, or the dictionary indexer throws when a cell is built.
            _lblDisponible = new Label
            {
                Style = (Style)Application.Current.Resources["labelProductoCellStyle"]
            };

            _lblPosicion = new Label
            {
                Style = (Style)Application.Current.Resources["labelProductoCellStyle"]
            };
            _lblModelos = new Label
            {
                Style = (Style)Application.Current.Resources["labelProductoCellStyle"]
            };
            _lblCondicion = new Label
            {
                Style = (Style)Application.Current.Resources["labelProductoCellStyle"]
            };

            Image imgDiamante = new Image
            {
                Source = "star.png",
                HeightRequest = 14,
                WidthRequest = 14
            };

            Label lblNuevo = new Label
            {
                Style = (Style)Application.Current.Resources["labelProductoCellStyle"],
                Text = Resx.AppResources.ResultadoBusquedaNuevo
            };

            Grid gridProduct = new Grid()
            {
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            // The photo takes column 0 and spans all three rows, so the text sits beside it in
            // columns 1 to 3.
            gridProduct.Children.Add(_imgFoto, 0, 0);
            Grid.SetRowSpan(_imgFoto, 3);
            gridProduct.Children.Add(_lblCodigo,1,0);
            StackLayout stkDisponible = new StackLayout()
            {
                Spacing = 3,
                Orientation= StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    _imgDisponible,_lblDisponible
                }
            };
            gridProduct.Children.Add(stkDisponible, 2, 0);
            // Empty labels fill column 3 in rows 0 and 2, leaving that narrow column to the tap
            // arrow in row 1.
            gridProduct.Children.Add(new Label { Text = "" }, 3, 0);
            gridProduct.Children.Add(_lblPosicion, 1, 1);
            gridProduct.Children.Add(_lblModelos, 2, 1);
            gridProduct.Children.Add(new Image
            {
                Source = "tap.png",
                HorizontalOptions = LayoutOptions.End,
                HeightRequest = 15
            },3, 1);
            gridProduct.Children.Add(_lblCondicion, 1, 2);
            _nuevoStack = new StackLayout()
            {
                Spacing = 3,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions= LayoutOptions.Center,
                Children =
                {
                    imgDiamante, lblNuevo
                }
            };
            gridProduct.Children.Add(_nuevoStack, 2, 2);
            gridProduct.Children.Add(new Label { Text = "" },3,2);



            // Columns are 90, star, 90 and 15 units wide. On a 360-unit row the code, position and
            // condition column gets 360 − 90 − 90 − 15 = 165 units.
            gridProduct.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(90, GridUnitType.Absolute) });
            gridProduct.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            gridProduct.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(90, GridUnitType.Absolute) });
            gridProduct.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(15, GridUnitType.Absolute) });


            // Three 30-unit rows make the grid 90 units tall, matching the 90-unit photo set on
            // bind. The outer padding adds 5 units above and below.
            gridProduct.RowDefinitions.Add(new RowDefinition { Height = 30});
            gridProduct.RowDefinitions.Add(new RowDefinition {Height=30});
            gridProduct.RowDefinitions.Add(new RowDefinition {Height=30});
            

            StackLayout stkProductMain = new StackLayout
            {
                Padding =new Thickness(0,5,0,5),
                Orientation= StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    gridProduct
                }
            };
            View = stkProductMain;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext != null)
            {
                //Crea un producto y toma los datos del binding context para mostrar la celda
                Producto product = (Producto)BindingContext;
                if (product != null)
                {
                    int imgSize = 90;
                    _imgFoto.WidthRequest = imgSize;
                    _imgFoto.HeightRequest = imgSize;
                    _imgFoto.Aspect = Aspect.AspectFit;
                    _imgFoto.HorizontalOptions = LayoutOptions.Fill;
                    _imgFoto.VerticalOptions = LayoutOptions.Fill;
                    _imgFoto.ErrorPlaceholder = "img_nd.png";
                    // A new RestAPI is created on each bind to get the image source for the
                    // product code.
                    RestAPI api = new RestAPI();
                    _imgFoto.Source = api.ObtieneImgURI(product.Codigo);

                    _lblCodigo.Text = product.Codigo;

                    // A new product (Nuevo 1) gets the localized available text before the switch.
                    // This writes into the bound Producto itself. It reaches the green branch only
                    // if that resource upper-cases to DISPONIBLE or AVAILABLE; otherwise it falls
                    // to the default.
                    if(product.Nuevo == 1)
                    {
                        product.Disponibilidad = Resx.AppResources.ResultadoBusquedaDisponible;
                    }

                    // Matching is case-insensitive through ToUpper, and a null Disponibilidad
                    // throws here. For example, "Available" becomes AVAILABLE and gets the green
                    // disponible badge, while "consulta" gets the blue consulta badge.
                    switch (product.Disponibilidad.ToUpper())
                    {
                        // Spanish and English values map to the same badge: DISPONIBLE and
                        // AVAILABLE show green, while CONSULTA and READ ONLY show blue.
                        case "DISPONIBLE":
                            _imgDisponible.Source = "disponible.png";
                            _lblDisponible.Text = Resx.AppResources.ResultadoBusquedaDisponible;
                            _lblDisponible.TextColor = Color.FromHex("#339966");
                            break;
                        case "AVAILABLE":
                            _imgDisponible.Source = "disponible.png";
                            _lblDisponible.Text = Resx.AppResources.ResultadoBusquedaDisponible;
                            _lblDisponible.TextColor = Color.FromHex("#339966");
                            break;
                        case "CONSULTA":
                            _imgDisponible.Source = "consulta.png";
                            _lblDisponible.Text = Resx.AppResources.ResultadoBusquedaConsulta;
                            _lblDisponible.TextColor = Color.FromHex("#333366");
                            break;
                        case "READ ONLY":
                            _imgDisponible.Source = "consulta.png";
                            _lblDisponible.Text = Resx.AppResources.ResultadoBusquedaConsulta;
                            _lblDisponible.TextColor = Color.FromHex("#333366");
                            break;
                        // Any value not listed above gets the orange prox2 badge and its localized
                        // text.
                        default:
                            _imgDisponible.Source = "prox2.png";
                            _lblDisponible.Text = Resx.AppResources.ResultadoBusquedaProx;
                            _lblDisponible.TextColor = Color.FromHex("#ff9900");
                            break;
                    }


                    _lblPosicion.Text = product.Posicion;
                    // Joins the model range with a hyphen, so ModIni 2005 and ModFin 2010 give
                    // 2005-2010. A null end leaves a trailing hyphen, as in 2005-.
                    _lblModelos.Text = product.ModIni + "-" + product.ModFin;
                    _lblCondicion.Text = product.Condicion;

                    // Set on every bind, so a reused cell shows the marker again for a new product.
                    _nuevoStack.IsVisible = product.Nuevo != 0;
                }
            }
        }
    }
}
