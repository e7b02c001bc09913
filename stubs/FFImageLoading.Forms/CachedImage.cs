// Stand-in for CachedImage of the FFImageLoading.Forms package (not served here): a View that
// holds the image source, its error placeholder and aspect, without loading or caching anything.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : View
    {
        public ImageSource Source { get; set; }
        public ImageSource ErrorPlaceholder { get; set; }
        public Aspect Aspect { get; set; }
    }
}
