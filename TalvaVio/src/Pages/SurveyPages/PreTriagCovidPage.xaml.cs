/*
 * Shows a yes/no question taken from the app's localized resources. Yes pushes in-person triage,
 * and No pushes hospital selection with false.
 */
using TalvaVio.Pages.BasePages;
using TalvaVio.Pages.RegistrationPages;
using TalvaVio.Resources;
using TalvaVio.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.SurveyPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreTriagCovidPage : BasePage
    {
        public PreTriagCovidPage()
        {
            var binaryView = new BinaryView();
            binaryView.QuestionText = AppResources.PreTriagCovidPage_AreYouGoingToErBecauseCovid;
            // The handlers take no parameters because they subscribe directly to the view's own
            // events, not to XAML-wired events.
            binaryView.OnYesButtonClicked += YesButtonClickedEvent; 
            binaryView.OnNoButtonClicked += NoButtonClickedEvent; 
            Content = binaryView;
        }

        public async void YesButtonClickedEvent()
        {
            await Navigation.PushAsync(new TriagInPersonPage());
        }

        public async void NoButtonClickedEvent()
        {
            await Navigation.PushAsync(new HospitalSelectionPage(false));
        }
    }
}
