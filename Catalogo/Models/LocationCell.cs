/*
 * Builds a list row that shows the bound Sucursal text at the left and a fixed tap arrow image at
 * the right, side by side in one grid row.
 */
using Xamarin.Forms;

namespace Catalogo.Models
{
    public class LocationCell : ViewCell
    {
        public LocationCell()
        {
            Label lblSucursal = new Label()
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                TextColor = Color.Black,
            };
            lblSucursal.SetBinding(Label.TextProperty, "Sucursal");

            // HorizontalOptions End pushes the 15-unit-high arrow to the right edge of its column.
            Image imgFlecha = new Image()
            {
                Source = "tap.png",
                HorizontalOptions = LayoutOptions.End,
                HeightRequest = 15
            };

            // The label goes in column 0 and the arrow in column 1 of row 0, with only 10-unit
            // side padding and no spacing between them.
            Grid grdlocations = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                Padding = new Thickness(10, 0, 10, 0),
                Children =
                {
                    {lblSucursal,0,0 },
                    {imgFlecha,1,0 }
                }
            };

            View = grdlocations;

        }
    }
}
