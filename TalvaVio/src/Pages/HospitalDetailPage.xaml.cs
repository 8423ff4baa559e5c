/*
 * Defines a page whose layout comes from its compiled XAML markup, which is loaded when the page
 * is built from a hospital model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalvaVio.Pages.BasePages;
using TalvaVioApi.Common.V1;
using TalvaVio.Resources;

namespace TalvaVio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HospitalDetailPage : BasePage
    {
        public HospitalDetailPage(HospitalModel hospital)
        {
            // Builds the controls declared in the XAML, so the page's named elements stay unset
            // until this call runs.
            InitializeComponent();
        }
    }
}
