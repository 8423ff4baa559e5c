/*
 * Asks whether any surgical procedure took place in the last month and records the yes/no choice.
 * Yes continues to SurgeryDescPage to collect the procedure and its date, and no goes directly to
 * AllergyPage. The constructor wires the BinaryView buttons to the two handlers, which fill in and
 * hand over the single SurveyAnswer prepared here.
 */
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Resources;
using TalvaVio.Types;
using TalvaVio.Views;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SurgeryPage : BasePage
    {
        private Survey survey;
        private SurveyAnswer response;

        public SurgeryPage(Survey data)
        {
            this.survey = data;

            BinaryView binaryView = new BinaryView();

            binaryView.QuestionText = AppResources.SurgeryPage_HaveYouHadAnySurgicalProceduresInLastMonth;

            binaryView.OnYesButtonClicked += YesButtonClickedEvent;
            binaryView.OnNoButtonClicked += NoButtonClickedEvent;

            this.Content = binaryView;

            response = new SurveyAnswer();
            // This answer is marked as not a follow-up, while the two answers recorded on
            // SurgeryDescPage are marked as follow-ups.
            response.IsFollowUp = false;
            response.Question = "Surgery";
            response.SurveyQuestionId = 23;
            response.FollowUpTo = AppResources.SummaryPage_Surgery;
        }

        public async void YesButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.Yes;
            response.Answer = "true";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);
            await Navigation.PushAsync(new SurgeryDescPage(survey));
        }

        public async void NoButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.No;
            response.Answer = "false";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);
            // Because this path skips SurgeryDescPage, no surgery date or reason answers are
            // handed to the survey.
            await Navigation.PushAsync(new AllergyPage(survey));
        }
    }
}
