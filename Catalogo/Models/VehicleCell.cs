/*
 * List cell for a vehicle row: Descripcion binds to a black, start-aligned label in column 0 and
 * Marca to a gray, end-aligned label in column 1. Both bindings are by property name, so any
 * binding context that exposes those properties works, and a missing property leaves its label
 * empty.
 */
using Xamarin.Forms;
using Catalogo;
using Catalogo.Data;

namespace Catalogo.Models
{
    public class VehicleCell : ViewCell
    {
        public VehicleCell() : base()
        {
            var lblDescripcion = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 16,
                TextColor = Color.Black
            };
            lblDescripcion.SetBinding(Label.TextProperty, "Descripcion");

            var lblMarca = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.End,
                FontSize = 16,
                TextColor = Color.Gray
            };
            lblMarca.SetBinding(Label.TextProperty, "Marca");

            // Uses the same zero spacing and 10-unit side padding as ResultsCodeCell.
            var grid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(10, 0, 10, 0)
            };
            grid.Children.Add(lblDescripcion, 0, 0);
            grid.Children.Add(lblMarca, 1, 0);
            View = grid;
        }
    }
}
