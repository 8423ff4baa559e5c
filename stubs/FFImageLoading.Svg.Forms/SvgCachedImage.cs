// Stands in for FFImageLoading.Svg.Forms.SvgCachedImage: a plain Forms Image, so Source,
// Aspect and the layout properties the XAML sets are the Image ones (a file name string such
// as "mainPageLogo.svg" becomes a FileImageSource through Image's ImageSourceConverter).
using Xamarin.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : Image
    {
    }
}
