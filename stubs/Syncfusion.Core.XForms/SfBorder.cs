// Stand-in for SfBorder of the Syncfusion.Core.XForms package (not served here): a ContentView
// that only carries the border properties HomePage.xaml sets.
using Xamarin.Forms;

namespace Syncfusion.XForms.Border
{
    public class SfBorder : ContentView
    {
        public double CornerRadius { get; set; }
        public double BorderThickness { get; set; }
        public Color BorderColor { get; set; }
    }
}
