/*
 * Asks whether the user has any allergies using yes, no and unknown buttons, shown under a
 * progress bar at the first page of the allergies section. Each button handler fills the same
 * answer object with a display text and a stored value, hands it to the survey and pushes the next
 * page. Yes leads to the allergy description page, while no and unknown go straight to the
 * medication page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Views;
using TalvaVio.Resources;
using TalvaVio.Types;
using TalvaVioApi.Common.V1;

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AllergyPage : BasePage
    {
        Survey survey;
        SurveyAnswer response;

        public AllergyPage(Survey data)
        {
            survey = data;
            ChoiceView choiceView = new ChoiceView();
            choiceView.QuestionText = AppResources.AllergyPage_DoYouHaveAnyAllergies;
            choiceView.OnYesButtonClicked += YesButtonClickedEvent;
            choiceView.OnNoButtonClicked += NoButtonClickedEvent;
            choiceView.OnUnkownButtonClicked += UnkownButtonClickedEvent;
            Content = CreateGridWithProgressBarAndContent(choiceView, ProgressBarSection.Allergies, (int)ProgressBarPage.Page1);

            response = new SurveyAnswer();
            response.Question = "Allergy";
            response.SurveyQuestionId = SurveyIds.AnyAllergy;
            // Flagged as a follow-up and tied to the allergies summary label, unlike the age
            // answer.
            response.IsFollowUp = true;
            response.FollowUpTo = AppResources.SummaryPage_Allergies;
        }

        public async void YesButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.Yes;
            // The stored values are the strings "true", "false" and "Unknown", kept separate from
            // the localized button text in AppUIAnswer.
            response.Answer = "true";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);
            await Navigation.PushAsync(new AllergiesDescPageV2(survey));
        }

        public async void NoButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.No;
            response.Answer = "false";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);
            await Navigation.PushAsync(new MedicationPage(survey));
        }

        public async void UnkownButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.Unknown;
            response.Answer = "Unknown";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);
            await Navigation.PushAsync(new MedicationPage(survey));
        }
    }
}
