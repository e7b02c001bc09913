/*
 * Builds a page that shows one product's image, looked up by its code through RestAPI, inside a
 * padded grid where it can be pinch-zoomed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Catalogo.Data;
using Catalogo.Models;



namespace Catalogo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ZoomPage : ContentPage
	{

        public ZoomPage(Producto pProductItem)
        {            
            // pProductItem must not be null, since its Codigo is read here and again for the image
            // lookup.
            Title = "Zoom : " + pProductItem.Codigo;
            BackgroundColor = Color.White;

            var uriImg = new Image();
            RestAPI servicios = new RestAPI();
            uriImg.Source = servicios.ObtieneImgURI(pProductItem.Codigo);

            var grid = new Grid
            {
                Padding = new Thickness(20)
            };

            // Wrapping the image lets the container handle pinch gestures for it.
            grid.Children.Add(new PinchToZoomContainer
            {
                Content = uriImg
            });
            Content = grid;
        }
    }
}
