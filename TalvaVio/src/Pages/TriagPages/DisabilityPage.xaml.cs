/*
 * Asks a yes/no disability question and branches on it: yes records "true" and opens the
 * description page, while no records "false" and skips straight to the chronic illness page.
 * Whichever button is pressed refills the one answer object created in the constructor, so a
 * second press after going back replaces the earlier choice on that same object.
 */
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Views;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalvaVio.Resources;
using TalvaVio.Types;

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisabilityPage : BasePage
    {
        private Survey survey;
        private SurveyAnswer response;

        public DisabilityPage(Survey data)
        {
            this.survey = data;
            // BinaryView offers only yes and no, so unlike the choice pages there is no unknown
            // answer here.
            var binaryView = new BinaryView();
            binaryView.QuestionText = AppResources.DisabilityPage_DoYouSufferFromDisability;
            binaryView.OnYesButtonClicked += YesButtonClickedEvent;
            binaryView.OnNoButtonClicked += NoButtonClickedEvent;
            this.Content = binaryView;

            response = new SurveyAnswer();
            response.Question = "Disability";
            response.SurveyQuestionId = 13;
            response.IsFollowUp = true;
            response.FollowUpTo = AppResources.SummaryPage_Disablilities;
        }

        public async void YesButtonClickedEvent()
        {
            // Answer holds a fixed string for the data, while AppUIAnswer holds the localized
            // label.
            response.AppUIAnswer = AppResources.Yes;
            response.Answer = "true";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);

            await Navigation.PushAsync(new DisabilityDescPage(survey));
        }

        public async void NoButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.No;
            response.Answer = "false";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);

            await Navigation.PushAsync(new ChronicIllnessPage(survey));
        }
    }
}
