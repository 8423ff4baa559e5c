/*
 * RadioButton subclass whose constructor assigns the "RadioButton" style class to each instance.
 */
using Xamarin.Forms;

namespace TalvaVio.CustomComponents
{
    public class CustomRadioButton : RadioButton
    {
        public CustomRadioButton()
        {
            StyleClass = new string[] { "RadioButton" };
        }
    }
}
