/*
 * Shows a yes/no question asking whether the problem is life- or limb-threatening, records the
 * choice as a follow-up survey answer, and moves on to AllergyPage whichever button is pressed.
 * The constructor wires the BinaryView buttons to the two handlers, and both handlers fill in the
 * one SurveyAnswer prepared there before handing it to the shared Survey.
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
    public partial class LifeThreatningPage : BasePage
    {
        private Survey survey;
        private SurveyAnswer response;

        public LifeThreatningPage(Survey data)
        {
            this.survey = data;

            BinaryView binaryView = new BinaryView();

            binaryView.QuestionText = AppResources.LifeThreatningPage_IsItLifeLimbThreatning;

            binaryView.OnYesButtonClicked += YesButtonClickedEvent;
            binaryView.OnNoButtonClicked += NoButtonClickedEvent;

            this.Content = binaryView;

            response = new SurveyAnswer();
            response.Question = "Life Threatning";
            response.SurveyQuestionId = 39;
            response.IsFollowUp = true;
            response.FollowUpTo = AppResources.SummaryPage_LifeThreatning;
        }

        /// <summary>
        /// Answer holds the string "true" and AppUIAnswer holds the localized display text.
        /// Pressing the button again overwrites the same response object before it is handed to the
        /// survey again.
        /// </summary>
        public async void YesButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.Yes;
            response.Answer = "true";
            response.ModifierAnswerId = 19;
            survey.ReplaceSurveyAnswer(response);
            await Navigation.PushAsync(new AllergyPage(survey));
        }

        public async void NoButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.No;
            response.Answer = "false";
            response.ModifierAnswerId = 10;
            survey.ReplaceSurveyAnswer(response);
            await Navigation.PushAsync(new AllergyPage(survey));
        }
    }
}
