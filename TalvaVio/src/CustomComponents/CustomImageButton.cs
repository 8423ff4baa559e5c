/*
 * Xamarin.Forms Button subclass that adds no behaviour of its own.
 */
using Xamarin.Forms;

namespace TalvaVio.CustomComponents
{
    public class CustomImageButton : Button
    {
        public CustomImageButton()
        {
        }
    }
}
