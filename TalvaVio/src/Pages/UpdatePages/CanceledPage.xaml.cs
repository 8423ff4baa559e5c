/*
 * Shows a page built entirely from its compiled XAML; the code only loads that markup.
 */
using TalvaVio.Pages.BasePages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.UpdatePages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CanceledPage : BasePage
    {
        public CanceledPage()
        {
            InitializeComponent();
        }
    }
}
