/*
 * Collects a free-text description of the medication being taken, records it as a follow-up to the
 * medications question, and moves on to HospitalNotePage. The TextboxView is kept in a field so
 * that the Next handler can read its text after the constructor has finished.
 */
using System;
using TalvaVio.Extensions;
using TalvaVio.Models;
using TalvaVio.Resources;
using TalvaVio.Types;
using TalvaVioApi.Common.V1;
using TalvaVio.Views;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MedicationDescPage : Pages.BasePages.BasePage
    {
        private Survey survey;
        private SurveyAnswer response;
        private TextboxView textboxView;

        public MedicationDescPage(Survey data)
        {
            this.survey = data;
            this.textboxView = new TextboxView();

            textboxView.QuestionText = AppResources.MedicationDescPage_WhatMedicationAreYouTaking;

            textboxView.OnNextButtonClicked += NextButtonClickedEvent;

            this.Content = textboxView;

            response = new SurveyAnswer();
            response.Question = "MedicationDesc";
            response.SurveyQuestionId = SurveyIds.Medications;
            response.IsFollowUp = true;
            response.FollowUpTo = AppResources.SummaryPage_Medications;
        }

        public async void NextButtonClickedEvent()
        {
            // The chained assignment stores the same cleaned text as both the submitted Answer and
            // the displayed AppUIAnswer.
            response.Answer = response.AppUIAnswer = textboxView.getAnswer().RemoveSpecialsChars();
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);
            await Navigation.PushAsync(new HospitalNotePage(survey));
        }
    }
}
