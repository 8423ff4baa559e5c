/*
 * Builds an intro question in code, not XAML: a yes/no BinaryView whose Yes answer pushes hospital
 * selection and whose No answer pushes the at-home page onto the navigation stack.
 */
using TalvaVio.Pages.BasePages;
using TalvaVio.Pages.RegistrationPages;
using TalvaVio.Views;
using Xamarin.Forms.Xaml;
using TalvaVio.Resources;

namespace TalvaVio.Pages.IntroPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AtEmergencyPage : BasePage
    {
        public AtEmergencyPage()
        {
            var binaryView = new BinaryView();
            binaryView.QuestionText = AppResources.AtEmergencyPage_AreYouAtYourLocalEmergencyDepartment;
            binaryView.DescriptionText = AppResources.AtEmergencyPage_AppCurrentlyOnlyAvailableInHospitalWaitingRoom;
            // Handlers are attached before the view becomes Content, so both buttons respond from
            // the first display.
            binaryView.OnYesButtonClicked += YesButtonClickedEvent;
            binaryView.OnNoButtonClicked += NoButtonClickedEvent;
            Content = binaryView;
        }

        public async void YesButtonClickedEvent()
        {
            await Navigation.PushAsync(new HospitalSelectionPage(false));
        }

        public async void NoButtonClickedEvent()
        {
            await Navigation.PushAsync(new AtHomePage());
        }
    }
}
