/*
 * Collects free text about other medical conditions under treatment and stores it as a follow-up
 * medical history answer in the shared Survey, then moves on to AllergyPage. Only the Next button
 * is wired, so this page has a single way forward.
 */
using System;
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Polly;
using TalvaVio.Types;
using TalvaVioApi.Common.V1;
using TalvaVio.Resources;
using TalvaVio.Extensions;

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChronicIllnessDescPage : BasePage
    {
        #region Fields

        private Survey survey;
        private SurveyAnswer response;
        private TextboxView textboxView;

        #endregion


        #region Constructors

        public ChronicIllnessDescPage(Survey data)
        {
            this.survey = data;

            this.textboxView = new TextboxView();
            this.textboxView.QuestionText = AppResources.ChronicIllnessDescPage_PleaseEnterAnyOtherMedicalConditionYouAreCurrentlyBeingTreatedFor;
            this.textboxView.OnNextButtonClicked += NextButtonClickedEvent;

	        // Builds the content
            this.Content = textboxView;

            // The question id comes from SurveyIds.MedHistory rather than a literal, and the
            // answer is filed under the same medical history summary heading that
            // ChronicIllnessPage uses.
            response = new SurveyAnswer();
            response.Question = "ChronicIllnessDesc";
            response.SurveyQuestionId = SurveyIds.MedHistory;
            response.IsFollowUp = true;
            response.FollowUpTo = AppResources.SummaryPage_MedicalHistory;
        }
        #endregion



        public async void NextButtonClickedEvent()
        {
            // Both the stored and the displayed answer take the RemoveSpecialsChars result of the
            // typed text.
            response.Answer = response.AppUIAnswer = textboxView.getAnswer().RemoveSpecialsChars();
            response.ModifierAnswerId = (int)AvailableModifier.None;
            this.survey.ReplaceSurveyAnswer(response);
            await this.Navigation.PushAsync(new AllergyPage(this.survey));
        }
    }
}
