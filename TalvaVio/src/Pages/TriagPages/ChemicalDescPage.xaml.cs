/*
 * Asks in free text which chemical the user was exposed to, stores the text as a follow-up answer
 * in the shared Survey, then moves on to ChronicIllnessPage. The constructor wires the
 * TextboxView's Next and No buttons to the two handlers. It also builds one SurveyAnswer, which
 * either handler fills in and hands to the survey.
 */
using System;
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Polly;
using TalvaVio.Types;
using TalvaVio.Resources;
using TalvaVio.Extensions;

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChemicalDescPage : BasePage
    {
        #region Fields

        private Survey survey;
        private SurveyAnswer response;
        private TextboxView textboxView;

        #endregion

        #region Constructors

        public ChemicalDescPage(Survey data)
        {
            this.survey = data;

            this.textboxView = new TextboxView();
            this.textboxView.QuestionText = AppResources.ChemicalDescPage_WhatChemical;
            this.textboxView.OnNextButtonClicked += NextButtonClickedEvent;
            this.textboxView.OnNoButtonClicked += NoButtonClickedEvent;
            this.textboxView.EnableButton = true;

	        // Builds the content
            this.Content = textboxView;

            // Question 16 is marked as a follow-up and filed under the chemical exposure summary
            // heading, the same heading ChemicalsPage uses for question 15.
            response = new SurveyAnswer();
            response.Question = "ChemicalDesc";
            response.SurveyQuestionId = 16;
            response.IsFollowUp = true;
            response.FollowUpTo = AppResources.SummaryPage_ChemicalExposure;

        }
        #endregion


        /// <summary>
        /// Skipping leaves Answer and AppUIAnswer untouched, so the stored answer carries no typed
        /// text unless Next set some earlier on this page instance.
        /// </summary>
        public async void NoButtonClickedEvent()
        {
            response.ModifierAnswerId = (int)AvailableModifier.None;
            this.survey.ReplaceSurveyAnswer(response);
            await this.Navigation.PushAsync(new ChronicIllnessPage(this.survey));
        }


        public async void NextButtonClickedEvent()
        {
            // The typed value goes through RemoveSpecialsChars once, and that same result is used
            // for both the stored Answer and the text shown back to the user.
            response.Answer = response.AppUIAnswer = textboxView.getAnswer().RemoveSpecialsChars();
            response.ModifierAnswerId = (int)AvailableModifier.None;
            this.survey.ReplaceSurveyAnswer(response);
            await this.Navigation.PushAsync(new ChronicIllnessPage(this.survey));
        }
    }
}
