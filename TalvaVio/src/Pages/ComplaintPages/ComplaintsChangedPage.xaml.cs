/*
 * Asks a yes/no question and records the reply in the shared survey before routing onward. Yes
 * passes the same survey to ComplaintPage1 without saving. No saves complaints and then survey
 * answers, and then switches to the wait page. Errors raised on the No path go to HandleException.
 */
using System;
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Resources;
using TalvaVio.Types;
using TalvaVio.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.ComplaintPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ComplaintsChangedPage : BasePage
    {
        Survey survey;
        /// <summary>
        /// Both handlers fill and pass this same instance, so it always holds the most recent tap's
        /// values.
        /// </summary>
        SurveyAnswer response;

        public ComplaintsChangedPage(Survey data)
        {
            survey = data;
            var binaryView = new BinaryView();
            binaryView.QuestionText = AppResources.ComplaintsChangedPage_HasReasonYouAreSeekingCareChanged;
            binaryView.OnYesButtonClicked += YesButtonClickedEvent;
            binaryView.OnNoButtonClicked += NoButtonClickedEvent;
            Content = binaryView;

            response = new SurveyAnswer();
            response.Question = "Complaints Changed";
            response.SurveyQuestionId = 35;
        }

        async System.Threading.Tasks.Task SaveSurveyAsync()
        {
            // Complaints are saved first; if this call throws, the survey save is skipped and the
            // catch in NoButtonClickedEvent runs.
            await Services.SaveComplaints(survey.VisitorUId, survey.ComplaintAnswerModels);
            await Services.SaveSurvey(survey.VisitorUId, survey.SurveyAnswers);
        }

        public async void YesButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.Yes;
            response.Answer = "true";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);

            // Nothing is saved on this path; the updated survey is carried to the next page.
            await Navigation.PushAsync(new ComplaintPage1(survey));
        }

        public async void NoButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.No;
            response.Answer = "false";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);

            try
            {
                await SaveSurveyAsync();
                // Reached only after both saves succeed.
                PageNavigationServices.SetWaitPage(in survey);
            }
            catch (Exception error)
            {
                HandleException(error, nameof(NoButtonClickedEvent));
            }
        }
    }
}
