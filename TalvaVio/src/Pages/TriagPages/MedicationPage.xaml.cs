/*
 * Asks whether the patient takes any medication and branches on the answer. Yes leads to
 * MedicationDescPageV2 for details, and no goes straight to HospitalNotePage. The BinaryView is
 * not set directly as the page content; it is wrapped in a grid whose progress bar marks the first
 * page of the medications section. Both handlers reuse the single SurveyAnswer built in the
 * constructor.
 */
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Resources;
using TalvaVio.Types;
using TalvaVioApi.Common.V1;
using TalvaVio.Views;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MedicationPage : BasePage
    {
        private Survey survey;
        private SurveyAnswer response;

        public MedicationPage(Survey data)
        {
            this.survey = data;

            BinaryView binaryView = new BinaryView();

            binaryView.QuestionText = AppResources.MedicationPage_AreYouTakingMedication;

            binaryView.OnYesButtonClicked += YesButtonClickedEvent;
            binaryView.OnNoButtonClicked += NoButtonClickedEvent;

            this.Content = BasePage.CreateGridWithProgressBarAndContent(binaryView, ProgressBarSection.Medications, (int)ProgressBarPage.Page1);

            response = new SurveyAnswer();
            response.Question = "Medication";
            response.SurveyQuestionId = SurveyIds.AnyMedication;
            response.IsFollowUp = true;
            response.FollowUpTo = AppResources.SummaryPage_Medications;
        }

        public async void YesButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.Yes;
            response.Answer = "true";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);
            // The yes branch goes to the V2 description page, not to MedicationDescPage.
            await Navigation.PushAsync(new MedicationDescPageV2(survey));
        }

        public async void NoButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.No;
            response.Answer = "false";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);
            // The no branch skips the description step, so this path records no medication
            // description.
            await Navigation.PushAsync(new HospitalNotePage(survey));
        }
    }
}
