/*
 * Shows one list item as a single grid row, with the bound "Codigo" value left-aligned in black
 * and the bound "Familia" value right-aligned in gray. Both bindings resolve against the cell's
 * BindingContext, which the hosting list sets for each item.
 */
using Xamarin.Forms;

namespace Catalogo.Models
{
    public class CodeCell : ViewCell
    {

        public CodeCell()
        {
            Label lblCodigo = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 16,
                TextColor = Color.Black
            };
            lblCodigo.SetBinding(Label.TextProperty, "Codigo");

            Label lblFamilia = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.End,
                FontSize = 16,
                TextColor = Color.Gray
            };
            lblFamilia.SetBinding(Label.TextProperty, "Familia");
            var grid = new Grid
            {
                Padding = new Thickness(10, 0, 10, 0),
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            grid.Children.Add(lblCodigo, 0, 0);
            grid.Children.Add(lblFamilia, 1, 0);

            // Assigning View makes the grid the cell's visual content; the padding of 10 on each
            // side keeps both labels off the cell edges.
            View = grid;
        }
    }
}
