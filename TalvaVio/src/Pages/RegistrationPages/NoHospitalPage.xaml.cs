/*
 * Code-behind for a build-time-compiled XAML page deriving from BasePage, adding no behaviour of
 * its own.
 */
using TalvaVio.Pages.BasePages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.RegistrationPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoHospitalPage : BasePage
    {
        /// <summary>
        /// InitializeComponent loads the paired XAML markup and builds the page's controls.
        /// </summary>
        public NoHospitalPage() => InitializeComponent();
    }
}
