/*
 * Asks how much the user is bleeding through a radio control and feeds the choice into the shared
 * survey before moving to the chronic illness page. The constructor builds the control and a
 * partly filled answer. Picking a severity stores it and enables Next. Next either sends a high
 * severity through a warning page or completes and saves the answer first.
 */
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Resources;
using TalvaVio.Views;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BleedingDescPage : BasePage
    {
        private int selectedSeverity;
        private Survey survey;
        private SurveyAnswer response;

        public BleedingDescPage(Survey data)
        {
            survey = data;
            InitializeComponent();
            RadioView selectSeverity = new RadioView();
            selectSeverity.Title = AppResources.BleedingDescPage_HowMuchAreYouBleeding;
            selectSeverity.OnRadioButtonSelected += OnRadioButtonCheckedChange;
            // Index 0 puts the radio view above the children already declared in XAML.
            container.Children.Insert(0, selectSeverity);

            response = new SurveyAnswer();
            response.Question = "Bleeding Severity";
            response.SurveyQuestionId = 12;
            response.IsFollowUp = true;
            response.FollowUpTo = AppResources.SummaryPage_BleedingSeverity;
        }

        public void OnRadioButtonCheckedChange(int severity)
        {
            selectedSeverity = severity;
            // enable button
            NextButton.IsImageButtonEnabled = true;
        }

        public async void NextButtonClickedEvent(object sender, System.EventArgs args)
        {
            // Ignores clicks until a severity has been picked and the button enabled.
            if (!NextButton.IsImageButtonEnabled) return;

            // Severity 8 takes the warning path without saving any answer, while 7 is stored as
            // "7".
            if (selectedSeverity >= 8)
            {
                await Navigation.PushAsync(new WarningPage(new ChronicIllnessPage(survey)));
            }
            else
            {
                // answer
                response.Answer = selectedSeverity.ToString();
                response.AppUIAnswer = selectedSeverity.ToString();
                response.ModifierAnswerId = 18;
                survey.ReplaceSurveyAnswer(response);

                // next question
                await Navigation.PushAsync(new ChronicIllnessPage(survey));
            }
        }
    }
}
