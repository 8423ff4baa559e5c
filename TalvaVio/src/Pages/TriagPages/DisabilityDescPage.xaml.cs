/*
 * Asks for a free-text description of the disability after a yes on the disability question, saves
 * it as a survey answer and moves on to the chronic illness page. The answer object is built once
 * in the constructor and refilled each time Next is pressed, so pressing Next again after
 * navigating back overwrites that same object.
 */
using TalvaVio.Extensions;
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
    public partial class DisabilityDescPage : BasePage
    {
        private Survey survey;
        private SurveyAnswer response;
        private TextboxView textboxView;

        public DisabilityDescPage(Survey data)
        {
            this.survey = data;

            textboxView = new TextboxView();
            textboxView.QuestionText = AppResources.DisabilityDescPage_PleaseEnterYourDisability;
            textboxView.OnNextButtonClicked += NextButtonClickedEvent;
            this.Content = textboxView;

            response = new SurveyAnswer();
            response.Question = "DisabilityDesc";
            response.SurveyQuestionId = 14;
            response.IsFollowUp = true;
            response.FollowUpTo = AppResources.SummaryPage_Disablilities;
        }

        public async void NextButtonClickedEvent()
        {
            // The same cleaned text is used for both the stored answer and the answer shown in the
            // app.
            response.Answer = response.AppUIAnswer = textboxView.getAnswer().RemoveSpecialsChars();
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);

            await Navigation.PushAsync(new ChronicIllnessPage(survey));
        }
    }
}
