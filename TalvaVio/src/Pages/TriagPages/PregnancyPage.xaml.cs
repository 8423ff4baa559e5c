/*
 * Shows a yes/no pregnancy question and keeps the choice in one answer object that belongs to this
 * page. The constructor sets the answer's fixed fields once. Each button handler fills in only the
 * chosen value, stores the answer in the shared survey, and then pushes the next page with that
 * same survey.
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
    public partial class PregnancyPage : BasePage
    {
        private Survey survey;
        /// <summary>
        /// Both handlers reuse this one instance, so a later tap overwrites the values from an
        /// earlier one.
        /// </summary>
        private SurveyAnswer response;

        /// <summary>
        /// Pregnancy yes/no screen; both answers continue to FeverPage, so only the stored answer
        /// differs.
        /// </summary>
        public PregnancyPage(Survey data)
        {
            this.survey = data;

            BinaryView binaryView = new BinaryView();

            binaryView.QuestionText = AppResources.PregnancyPage_AreYouPregnant;

            binaryView.OnYesButtonClicked += YesButtonClickedEvent;
            binaryView.OnNoButtonClicked += NoButtonClickedEvent;

            // The progress bar shows step 5 of the AdditionalInformation section.
            this.Content = BasePage.CreateGridWithProgressBarAndContent(binaryView, ProgressBarSection.AdditionalInformation, 5);

            // Question, id and summary label never change after this point; the handlers set only
            // Answer, AppUIAnswer and ModifierAnswerId.
            response = new SurveyAnswer();
            response.Question = "Pregnant";
            response.SurveyQuestionId = 4;
            response.IsFollowUp = true;
            response.FollowUpTo = AppResources.SummaryPage_Pregnant;
        }

        public async void YesButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.Yes;
            // Answer holds the literal text "true" or "false", while AppUIAnswer holds the
            // localized label.
            response.Answer = "true";
            // The modifier id stays 20 for both answers.
            response.ModifierAnswerId = (int)AvailableModifier.None;
            // The answer is stored before the push, so FeverPage gets a survey that already holds
            // it.
            survey.ReplaceSurveyAnswer(response);
            await Navigation.PushAsync(new FeverPage(survey));
        }

        public async void NoButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.No;
            response.Answer = "false";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);
            await Navigation.PushAsync(new FeverPage(survey));
        }
    }
}
