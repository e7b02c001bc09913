/*
 * Builds a menu row from its bound item: the item's Icono becomes the left image, its Nombre
 * becomes the label, and a fixed tap arrow sits at the right. A three-column grid gives the icon
 * and the arrow fixed widths, so labels line up from row to row. Menu has matching Icono and
 * Nombre properties.
 */
using Xamarin.Forms;

namespace Catalogo.Models
{
    public class MenuIconsCell : ViewCell
    {
        public MenuIconsCell()
        {
            Label lblMenu = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 16,
                TextColor = Color.Black
            };
            // BindingMode.Default leaves the direction of the binding to the Text property's own
            // default.
            lblMenu.SetBinding(Label.TextProperty, "Nombre", BindingMode.Default);

            Image imgMenu = new Image
            {
                HorizontalOptions = LayoutOptions.Start
            };
            imgMenu.SetBinding(Image.SourceProperty, "Icono");

            Image imgFlecha = new Image()
            {
                Source = "tap.png",
                HorizontalOptions = LayoutOptions.End,
                HeightRequest = 15
            };

            // Columns are 40 units for the icon, the remaining width for the label, and 20 units
            // for the arrow. With 10-unit side padding, a 360-unit row gives the label 360 − 20 −
            // 40 − 20 = 280 units.
            Grid grdMenu = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                ColumnDefinitions =
                {
                    {new ColumnDefinition
                        {
                            Width =new GridLength (40,GridUnitType.Absolute),
                        }
                    },
                    {new ColumnDefinition
                        {
                            Width =new GridLength (1,GridUnitType.Star),
                        }
                    },
                    {new ColumnDefinition
                        {
                            Width =new GridLength (20,GridUnitType.Absolute),
                        }
                    }
                    
                },
                Padding = new Thickness(10, 0, 10, 0),
                Children =
                {
                    {imgMenu,0,0 },
                    {lblMenu,1,0 },
                    {imgFlecha,2,0 }
                }
            };

            View = grdMenu;
        }
    }
}
