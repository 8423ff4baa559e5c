/*
 * Asks whether the visitor has a fever and records yes, no or unknown. Every answer leads to the
 * chronic illness page, so the choice changes only the stored data, not the route. The view is
 * wrapped by CreateGridWithProgressBarAndContent in the AdditionalInformation section with the
 * value 5, one above the 4 that the gender page passes.
 */
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Types;
using TalvaVio.Views;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalvaVio.Resources;

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeverPage : BasePage
    {
        private Survey survey;
        private SurveyAnswer response;

        public FeverPage(Survey data)
        {
            this.survey = data;

            var choiceView = new ChoiceView();
            choiceView.QuestionText = AppResources.FeverPage_DoYouHaveFever;
            choiceView.OnYesButtonClicked += YesButtonClickedEvent;
            choiceView.OnNoButtonClicked += NoButtonClickedEvent;
            choiceView.OnUnkownButtonClicked += UnkownButtonClickedEvent;
            this.Content = CreateGridWithProgressBarAndContent(choiceView, ProgressBarSection.AdditionalInformation, 5);

            response = new SurveyAnswer();
            response.Question = "Fever";
            response.IsFollowUp = true;
            response.SurveyQuestionId = 9;
            response.FollowUpTo = AppResources.SummaryPage_Fever;
        }

        public async void YesButtonClickedEvent()
        {
            // The shown text uses fever-specific labels rather than the generic Yes and No
            // resources.
            response.AppUIAnswer = AppResources.FeverPage_Fever;
            // Answers here are "Yes", "No" and "Unknown" rather than the "true"/"false" strings of
            // the disability and ER pages, so any code that reads them must match these values.
            response.Answer = "Yes";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);

            await Navigation.PushAsync(new ChronicIllnessPage(survey));
        }

        public async void NoButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.FeverPage_NoFever;
            response.Answer = "No";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);

            await Navigation.PushAsync(new ChronicIllnessPage(survey));
        }

        public async void UnkownButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.Unknown;
            // Unknown uses the generic label and the same literal as the ER page.
            response.Answer = "Unknown";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);

            await Navigation.PushAsync(new ChronicIllnessPage(survey));
        }
    }
}
