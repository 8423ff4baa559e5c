/*
 * Shows a severity picker built in code. When its Next button fires, it routes to in-person
 * triage, putting a warning page first for high values.
 */
using TalvaVio.Types;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalvaVio.Views;
using TalvaVio.Pages.BasePages;

namespace TalvaVio.Pages.PreTriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreTriagSeverityPage : BasePage
    {
        private int selectedSeverity;
        private SeverityView severityView;

        public PreTriagSeverityPage()
        {
            severityView = new SeverityView();
            severityView.OnNextButtonClicked += OnNextButtonClickedEvent;
            severityView.VerticalOptions = LayoutOptions.FillAndExpand;
            Content = severityView;
        }

        public async void OnNextButtonClickedEvent()
        {
            selectedSeverity = severityView.SelectedValue;
            // Boundary example: a value of 7 pushes TriagInPersonPage directly, while 8 pushes a
            // WarningPage that is given the triage page to continue to.
            if (selectedSeverity <= 7)
            {
                await Navigation.PushAsync(new TriagInPersonPage());
            }
            else
            {
                await Navigation.PushAsync(new WarningPage(new TriagInPersonPage()));
            }
        }
    }
}
