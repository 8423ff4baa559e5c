/*
 * Page with no code-behind logic; everything it shows comes from the XAML that InitializeComponent
 * loads.
 */
using TalvaVio.Pages.BasePages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.RegistrationPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoHealthCardPage : BasePage
    {
        public NoHealthCardPage()
        {
            InitializeComponent();
        }
    }
}
