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
        /// <summary>
        /// Holds two answers, one for why (question 21) and one for when (question 22). Both are
        /// saved on a single Next press.
        /// </summary>
        private Survey survey;
        private SurveyAnswer response1;
        private SurveyAnswer response2;
        private CalenderView calenderView;

        public ERDescPage(Survey data)
        {
            this.survey = data;

            calenderView = new CalenderView();
            calenderView.Question1Text = AppResources.ERDescPage_Why;
            calenderView.Question2Text = AppResources.ERDescPage_When;
            calenderView.OnNextButtonClicked += NextButtonClickedEvent;
            this.Content = calenderView;

            // Both answers share the same FollowUpTo, so they carry the same follow-up label.
            response1 = new SurveyAnswer();
            response1.IsFollowUp = true;
            response1.FollowUpTo = AppResources.SummaryPage_ER;
            response1.Question = "ERDesc Why";
            response1.SurveyQuestionId = 21;

            response2 = new SurveyAnswer();
            response2.IsFollowUp = true;
            response2.FollowUpTo = AppResources.SummaryPage_ER;
            response2.Question = "ERDesc When";
            response2.SurveyQuestionId = 22;
        }

        public async void NextButtonClickedEvent()
        {
            // The reason text is cleaned with RemoveSpecialsChars before it is stored.
            response1.Answer = response1.AppUIAnswer = calenderView.getAnswer1().RemoveSpecialsChars();
            response1.ModifierAnswerId = 20;
            survey.ReplaceSurveyAnswer(response1);

            // The date is stored with ToShortDateString, so the stored text follows the device's
            // current culture format.
            response2.Answer = calenderView.getAnswer2().ToShortDateString();
            response2.AppUIAnswer = calenderView.getAnswer2().ToShortDateString();
            response2.ModifierAnswerId = 20;
            // Both answers are saved before navigation, so SurgeryPage receives the survey with
            // questions 21 and 22 already set.
            survey.ReplaceSurveyAnswer(response2);

            await Navigation.PushAsync(new SurgeryPage(survey));
        }
    }
}
