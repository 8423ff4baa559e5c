/*
 * Follows a yes on the ER question by asking why and when, then saves two separate answers, a
 * free-text reason and a date, before moving on to the surgery page. Both answers are built in the
 * constructor with the same FollowUpTo label, so they are grouped under the ER heading. Each Next
 * press refills and resubmits both answers.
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
    public partial class ERDescPage : BasePage
    {
        private Survey survey;
        private SurveyAnswer reasonResponse;
        private SurveyAnswer dateResponse;
        private CalenderView calenderView;

        public ERDescPage(Survey data)
        {
            this.survey = data;

            calenderView = new CalenderView();
            calenderView.Question1Text = AppResources.ERDescPage_Why;
            calenderView.Question2Text = AppResources.ERDescPage_When;
            calenderView.OnNextButtonClicked += NextButtonClickedEvent;
            this.Content = calenderView;

            reasonResponse = new SurveyAnswer();
            reasonResponse.IsFollowUp = true;
            reasonResponse.FollowUpTo = AppResources.SummaryPage_ER;
            reasonResponse.Question = "ERDesc Why";
            reasonResponse.SurveyQuestionId = 21;

            dateResponse = new SurveyAnswer();
            dateResponse.IsFollowUp = true;
            dateResponse.FollowUpTo = AppResources.SummaryPage_ER;
            dateResponse.Question = "ERDesc When";
            dateResponse.SurveyQuestionId = 22;
        }

        public async void NextButtonClickedEvent()
        {
            // The cleaned reason text is used for both the stored answer and the answer shown in
            // the app.
            reasonResponse.Answer = reasonResponse.AppUIAnswer = calenderView.getAnswer1().RemoveSpecialsChars();
            reasonResponse.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(reasonResponse);

            // ToShortDateString formats the date with the current culture, so the same day can be
            // stored as month-first or day-first text depending on the device settings.
            dateResponse.Answer = calenderView.getAnswer2().ToShortDateString();
            dateResponse.AppUIAnswer = calenderView.getAnswer2().ToShortDateString();
            dateResponse.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(dateResponse);

            await Navigation.PushAsync(new SurgeryPage(survey));
        }
    }
}
