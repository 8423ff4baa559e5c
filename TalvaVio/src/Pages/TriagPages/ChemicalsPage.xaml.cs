/*
 * Asks whether the user has been exposed to harmful chemicals and records a yes, no or unknown
 * reply in the shared Survey. A yes leads to ChemicalDescPage so the chemical can be described,
 * while no and unknown go straight on to ChronicIllnessPage. Each handler fills the one
 * SurveyAnswer built in the constructor and passes it to ReplaceSurveyAnswer. It then pushes the
 * next page with the same Survey instance, so answers build up along the navigation chain.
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

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChemicalsPage : BasePage
    {
        #region Fields

        private Survey survey;
        private SurveyAnswer response;

        #endregion

        #region Constructors

        public ChemicalsPage(Survey data)
        {
            this.survey = data;



            var choiceView = new ChoiceView();
            choiceView.QuestionText = AppResources.ChemicalsPage_HaveYouBeenExposedToAnyHarmfulChemicals;
            choiceView.OnYesButtonClicked += YesButtonClickedEvent;
            choiceView.OnNoButtonClicked += NoButtonClickedEvent;
            choiceView.OnUnkownButtonClicked += UnkownButtonClickedEvent;

            // Builds the content
            this.Content = choiceView;

            // Question 15 is not marked as a follow-up, whereas the description page stores
            // question 16 as a follow-up under the same summary heading.
            response = new SurveyAnswer();
            response.Question = "Chemical";
            response.SurveyQuestionId = 15;
            response.IsFollowUp = false;
            response.FollowUpTo = AppResources.SummaryPage_ChemicalExposure;
        }
        #endregion


        /// <summary>
        /// Answer holds a fixed literal ("true", "false" or "Unknown") while AppUIAnswer holds the
        /// localized label. The stored value therefore stays the same whatever the display
        /// language.
        /// </summary>
        public async void YesButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.Yes;
            response.Answer = "true";
            response.ModifierAnswerId =(int)AvailableModifier.None;

            this.survey.ReplaceSurveyAnswer(response);
            await this.Navigation.PushAsync(new ChemicalDescPage(this.survey));
        }

        public async void NoButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.No;
            response.Answer = "false";
            response.ModifierAnswerId = (int)AvailableModifier.None;

            this.survey.ReplaceSurveyAnswer(response);
            await this.Navigation.PushAsync(new ChronicIllnessPage(this.survey));
        }

        public async void UnkownButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.Unknown;
            response.Answer = "Unknown";
            response.ModifierAnswerId = (int)AvailableModifier.None;

            this.survey.ReplaceSurveyAnswer(response);
            await this.Navigation.PushAsync(new ChronicIllnessPage(this.survey));
        }
    }
}
