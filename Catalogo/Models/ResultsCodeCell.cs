/*
 * List cell that shows a product result as a one-row, two-column grid. The left label binds
 * TipoVehiculo by name. The right label is set by hand from the bound Producto each time the
 * binding context changes.
 */
using Xamarin.Forms;

namespace Catalogo.Models
{
    public class ResultsCodeCell : ViewCell
    {

        readonly Label _lblModelos;

        public ResultsCodeCell() : base()
        {

            var label = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 16,
                TextColor = Color.Black
            };

            label.SetBinding(Label.TextProperty, "TipoVehiculo");

            _lblModelos = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.End,
                FontSize = 16,
                TextColor = Color.Gray
            };

            var grid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(10, 0, 10, 0)
            };
            grid.Children.Add(label, 0, 0);
            grid.Children.Add(_lblModelos, 1, 0);
            View = grid;
        }

        protected override void OnBindingContextChanged()
        {
             base.OnBindingContextChanged();
            // A null context, which can occur when a cell is cleared or recycled, leaves the
            // label's previous text in place.
            if (BindingContext != null)
            {
                // The cast requires the context to be a Producto; any other type throws
                // InvalidCastException here. For ModIni 1998 and ModFin 2004 the label reads
                // "1998-2004".
                var producto = (Producto)BindingContext;
                _lblModelos.Text = producto.ModIni + "-" + producto.ModFin;
            }

        }
    }
}
