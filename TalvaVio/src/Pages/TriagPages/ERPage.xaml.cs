/*
 * Asks whether the visitor has been to the ER in the last week, with yes, no and unknown buttons.
 * Only yes leads to the ER details page; no and unknown skip it and go straight to the surgery
 * page. Each button refills the single answer object from the constructor before passing it to the
 * survey. The view is set directly as the page content, without the progress bar wrapper that the
 * fever and gender pages use.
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
    public partial class ERPage : BasePage
    {
        private Survey survey;
        private SurveyAnswer response;

        public ERPage(Survey data)
        {
            this.survey = data;

            var choiceView = new ChoiceView();
            choiceView.QuestionText = AppResources.ERPage_HaveYouBeenToTheErInTheLastWeek;
            choiceView.OnYesButtonClicked += YesButtonClickedEvent;
            choiceView.OnNoButtonClicked += NoButtonClickedEvent;
            choiceView.OnUnkownButtonClicked += UnkownButtonClickedEvent;
            this.Content = choiceView;

            response = new SurveyAnswer();
            response.Question = "ER";
            // This answer is not marked as a follow-up and has no FollowUpTo, unlike the ER detail
            // answers that hang off it.
            response.IsFollowUp = false;
            response.SurveyQuestionId = 20;
        }

        public async void YesButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.Yes;
            response.Answer = "true";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);

            await Navigation.PushAsync(new ERDescPage(survey));
        }

        public async void NoButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.No;
            response.Answer = "false";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);

            await Navigation.PushAsync(new SurgeryPage(survey));
        }

        public async void UnkownButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.Unknown;
            // Unknown is stored as a literal string, next to the "true"/"false" strings of the
            // other two buttons.
            response.Answer = "Unknown";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);

            await Navigation.PushAsync(new SurgeryPage(survey));
        }
    }
}
