/*
 * Code-behind whose only work is loading its XAML, compiled at build time.
 */
using TalvaVio.Pages.BasePages;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivacyConsiderationsPage : BasePage
    {
        public PrivacyConsiderationsPage() => InitializeComponent();
    }
}
