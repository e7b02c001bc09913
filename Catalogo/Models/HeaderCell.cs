/*
 * Builds a fixed 30-unit-high header cell with a bold white label on a dark grey strip. Unlike the
 * group headers it binds nothing, so its text is always the literal set in the initializer.
 */
using Xamarin.Forms;

namespace Catalogo.Models
{
    public class HeaderCell : ViewCell
    {
        public HeaderCell()
        {
            Height = 30;
            Label label = new Label()
            {
                FontSize = 18,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                Text = "Hola"
            };
            StackLayout stackHeader = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 30,
                BackgroundColor = Color.FromHex("#424242"),
                Padding = 5,
                Orientation = StackOrientation.Horizontal,
                Children = { label }
            };

            this.View = stackHeader;
        }
    }
}
