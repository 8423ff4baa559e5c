/*
 * Records a yes or no answer about circulatory status into the survey passed in, then opens the
 * fever page with that same survey. Each button handler fills in the one answer object built in
 * the constructor, hands it to the survey's ReplaceSurveyAnswer, and then navigates.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalvaVio.Models;
using TalvaVio.Resources;

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CirculatoryStatusPage : BasePages.BasePage
    {
        Survey survey;
        SurveyAnswer response;

        public CirculatoryStatusPage(Survey data)
        {
            survey = data;
            InitializeComponent();
            // Both handlers reuse this single instance, so going back and tapping the other button
            // overwrites its fields and passes the same object to ReplaceSurveyAnswer again.
            response = new SurveyAnswer();
            response.Question = "Circulatory Status";
            response.SurveyQuestionId = 44;
            response.IsFollowUp = true;
            response.FollowUpTo = AppResources.SummaryPage_CirculatoryStatus;
        }

        public async void YesButtonClickedEvent(object sender, EventArgs args)
        {
            response.AppUIAnswer = AppResources.Yes;
            response.Answer = "true";
            response.ModifierAnswerId = 16;
            survey.ReplaceSurveyAnswer(response);

			await Navigation.PushAsync(new FeverPage(survey));
        }

        public async void NoButtonClickedEvent(object sender, EventArgs args)
        {
            response.AppUIAnswer = AppResources.No;
            response.Answer = "false";
            response.ModifierAnswerId = 14;
            survey.ReplaceSurveyAnswer(response);
			
            await Navigation.PushAsync(new FeverPage(survey));
        }
    }
}
