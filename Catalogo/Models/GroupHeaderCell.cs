/*
 * Builds a 30-unit-high group header for a grouped list: a bold black label, bound to the Key of
 * the cell's binding context, on a light grey horizontal strip.
 */
using Xamarin.Forms;

namespace Catalogo.Models
{
    public class GroupHeaderCell : ViewCell
    {
        public GroupHeaderCell()
        {
            Height = 30;
            Label label = new Label()
            {
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center
            };
            // The path Key matches the Key property of Grouping, so a header bound to a group
            // shows that group's key.
            label.SetBinding(Label.TextProperty, "Key");

            StackLayout stackHeader = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 30,
                BackgroundColor = Color.FromHex("#E0E0E0"),
                Padding = 5,
                Orientation= StackOrientation.Horizontal,
                Children = { label }
            };

            this.View = stackHeader;
        }
    }
}
