/*
 * Asks which surgical procedure was done and roughly when, using a CalenderView that holds a text
 * question and a date question, and turns the two inputs into two separate follow-up answers. The
 * Next handler reads both values from the view kept in a field. It cleans the text, formats the
 * date, hands both answers to the Survey and continues to AllergyPage.
 */
using System;
using TalvaVio.Extensions;
using TalvaVio.Models;
using TalvaVio.Resources;
using TalvaVio.Types;
using TalvaVio.Views;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SurgeryDescPage : Pages.BasePages.BasePage
    {
        private Survey survey;
        /// <summary>
        /// One page fills two survey questions, so the date and the reason each get their own
        /// SurveyAnswer with its own SurveyQuestionId.
        /// </summary>
        private SurveyAnswer response_date;
        private SurveyAnswer response_reason;
        private CalenderView calenderView;

        public SurgeryDescPage(Survey data)
        {
            this.survey = data;

            calenderView = new CalenderView();

            calenderView.Question1Text = AppResources.SurgeryDescPage_WhatProcedure;
            calenderView.Question2Text = AppResources.SurgeryDescPage_AproximatelyWhen;

            calenderView.OnNextButtonClicked += NextButtonClickedEvent;

            this.Content = calenderView;

            response_date = new SurveyAnswer();
            response_date.IsFollowUp = true;
            response_date.FollowUpTo = AppResources.SummaryPage_SurgeryDate;
            response_date.Question = "SurgeryDesc Date";
            response_date.SurveyQuestionId = 25;

            response_reason = new SurveyAnswer();
            response_reason.IsFollowUp = true;
            response_reason.FollowUpTo = AppResources.SummaryPage_SurgeryReason;
            response_reason.Question = "SurgeryDesc Reason";
            response_reason.SurveyQuestionId = 24;

        }

        public async void NextButtonClickedEvent()
        {

            // getAnswer2 is the date input, matching Question2Text. ToShortDateString uses the
            // current culture's short date pattern, so the stored text depends on the device
            // locale.
            response_date.Answer = calenderView.getAnswer2().ToShortDateString();
            response_date.AppUIAnswer = calenderView.getAnswer2().ToShortDateString();
            response_date.ModifierAnswerId = (int)AvailableModifier.None;

            // getAnswer1 is the procedure text, matching Question1Text. It is cleaned once and the
            // same string is stored as both Answer and AppUIAnswer.
            response_reason.Answer = response_reason.AppUIAnswer = calenderView.getAnswer1().RemoveSpecialsChars();
            response_reason.ModifierAnswerId = (int)AvailableModifier.None;

            // The date answer is handed to the survey before the reason answer.
            survey.ReplaceSurveyAnswer(response_date);
            survey.ReplaceSurveyAnswer(response_reason);
            await Navigation.PushAsync(new AllergyPage(survey));
        }
    }
}
