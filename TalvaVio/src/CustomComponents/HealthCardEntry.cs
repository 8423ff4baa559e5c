/*
 * Xamarin.Forms Entry subclass that adds no behaviour of its own.
 */
using Xamarin.Forms;

namespace TalvaVio.CustomComponents
{
    public class HealthCardEntry : Entry
    {
        public HealthCardEntry()
        {
        }
    }
}
