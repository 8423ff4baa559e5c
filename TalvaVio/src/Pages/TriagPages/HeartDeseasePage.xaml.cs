/*
 * Asks a single yes/no question through a BinaryView and stores the choice in one SurveyAnswer
 * that the page keeps. It writes that answer into the Survey it was given, then pushes an ERPage
 * with the same survey.
 */
namespace TalvaVio.Pages.TriagPages
{
    using System;
    using TalvaVio.Models;
    using TalvaVio.Pages.BasePages;
    using TalvaVio.Resources;
    using TalvaVio.Types;
    using TalvaVio.Views;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HeartDeseasePage : BasePage
    {
        private Survey survey;
        /// <summary>
        /// Built once in the constructor; both button handlers overwrite fields on this same
        /// object, not on a new one.
        /// </summary>
        private SurveyAnswer response;

        /// <summary>
        ///     Initializes a new instance of the <see cref="HeartDeseasePage" /> class.
        /// </summary>
        public HeartDeseasePage(Survey data)
        {
            this.survey = data;
            var content = new BinaryView { QuestionText = AppResources.HeartDeseasePage_DoYouHaveAHistoryOfHeartDeseaseOrStroke };
            // Both handlers are subscribed before the view becomes the page content, so a tap is
            // never missed.
            content.OnYesButtonClicked += this.YesButtonClickedEvent;
            content.OnNoButtonClicked += this.NoButtonClickedEvent;
            this.Content = content;

            this.response = new SurveyAnswer();
            this.response.Question = "Heart Desease";
            this.response.SurveyQuestionId = 19;
            this.response.IsFollowUp = true;
            this.response.FollowUpTo = AppResources.SummaryPage_HeartDesease;
        }

        public async void YesButtonClickedEvent()
        {
            this.response.AppUIAnswer = AppResources.Yes;
            // Answer stores the literal "true" or "false", while AppUIAnswer holds the localized
            // Yes or No text.
            this.response.Answer = "true";
            this.response.ModifierAnswerId = (int)AvailableModifier.None;
            this.survey.ReplaceSurveyAnswer(this.response);
            await this.Navigation.PushAsync(new ERPage(this.survey));
        }

        public async void NoButtonClickedEvent()
        {
            this.response.AppUIAnswer = AppResources.No;
            this.response.Answer = "false";
            this.response.ModifierAnswerId = (int)AvailableModifier.None;
            this.survey.ReplaceSurveyAnswer(this.response);
            // Either answer leads to the same ERPage.
            await this.Navigation.PushAsync(new ERPage(this.survey));
        }
    }
}
