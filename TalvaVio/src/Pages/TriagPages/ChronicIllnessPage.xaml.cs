/*
 * Asks whether the user is being treated for any medical condition and records a yes or no in the
 * shared Survey. The question is shown beneath a progress bar for the first medical history page.
 * Yes leads to ImmunoPage, no leads to AllergyPage, and the Unknown button is hidden.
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

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChronicIllnessPage : BasePage
    {
        #region Fields

        private Survey survey;
        private SurveyAnswer response;

        #endregion



        #region Constructors

        public ChronicIllnessPage(Survey data)
        {
            this.survey = data;



            var choiceView = new ChoiceView();
            choiceView.QuestionText = AppResources.ChronicIllnessPage_AreYouCurrentlyBeingTreatedForAnyMedicalConditions;
            choiceView.OnYesButtonClicked += YesButtonClickedEvent;
            choiceView.OnNoButtonClicked += NoButtonClickedEvent;
            choiceView.UnknownButtonVisibility = false;


            // Builds the content
            this.Content = CreateGridWithProgressBarAndContent(choiceView, ProgressBarSection.MedicalHistory, (int)ProgressBarPage.Page1);

            response = new SurveyAnswer();
            response.Question = "ChronicIllness";
            response.SurveyQuestionId = SurveyIds.AnyChronicIllness;
            response.IsFollowUp = true;
            response.FollowUpTo = AppResources.SummaryPage_MedicalHistory;
        }
        #endregion



        public async void YesButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.Yes;
            response.Answer = "true";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            
            this.survey.ReplaceSurveyAnswer(response);
            await this.Navigation.PushAsync(new ImmunoPage(this.survey));
        }

        public async void NoButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.No;
            response.Answer = "false";
            response.ModifierAnswerId = (int)AvailableModifier.None;

            this.survey.ReplaceSurveyAnswer(response);
            await this.Navigation.PushAsync(new AllergyPage(this.survey));
        }

        /// <summary>
        /// Records unknown for this question and also records answers for question ids 38 and 39,
        /// each as "false" with the localized No and the Don modifier instead of None. All three
        /// answers are therefore in the survey before AllergyPage is shown.
        /// </summary>
        public async void UnkownButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.Unknown;
            response.Answer = "Unknown";
            response.ModifierAnswerId = (int)AvailableModifier.None;

            this.survey.ReplaceSurveyAnswer(response);
            // Each extra answer is a fresh SurveyAnswer with only its id, follow-up flag, answer
            // texts and modifier set, while Question and FollowUpTo are left unset.
            SurveyAnswer immuno = new SurveyAnswer();
            immuno.SurveyQuestionId = 38;
            immuno.IsFollowUp = false;
            immuno.AppUIAnswer = AppResources.No;
            immuno.Answer = "false";
            immuno.ModifierAnswerId = (int)AvailableModifier.Don;

            this.survey.ReplaceSurveyAnswer(immuno);

            SurveyAnswer allergy = new SurveyAnswer();
            allergy.SurveyQuestionId = 39;
            allergy.IsFollowUp = false;
            allergy.AppUIAnswer = AppResources.No;
            allergy.Answer = "false";
            allergy.ModifierAnswerId = (int)AvailableModifier.Don;

            this.survey.ReplaceSurveyAnswer(allergy);
            await this.Navigation.PushAsync(new AllergyPage(this.survey));
        }
    }
}
