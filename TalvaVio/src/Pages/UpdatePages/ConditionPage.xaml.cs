using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalvaVio.Resources;
using TalvaVio.Models;
using TalvaVio.Pages.ComplaintPages;
using TalvaVio.Types;

namespace TalvaVio.Pages.UpdatePages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConditionPage : BasePages.BasePage
    {
        /// <summary>
        /// The same answer object is reused by every button, so going back and picking another
        /// option overwrites its fields instead of adding a second condition answer.
        /// </summary>
        Models.Survey survey;
        SurveyAnswer response;

        /// <summary>
        /// The constructor for the condition page. We show the various options to choose from here
        /// as well as passing the data from the privious entries.
        /// </summary>
        /// <param name="data">The data we entered so far</param>
        public ConditionPage(Survey data)
        {
            survey = data;
            // Stamps the time this update began. It is set each time the page is built, so
            // returning here through a new page resets it.
            survey.UpdateStart = DateTime.Now;
            survey.RemainTime = data.RemainTime;
            survey.VisitorUId = data.VisitorUId;
            survey.EndDate = data.EndDate;
            survey.IsUpdate = true;
            // Answers from the earlier visit are dropped, so the update is recorded as a fresh set
            // starting with this question.
            survey.ClearSurveyAnswers();
            response = new SurveyAnswer();
            response.Question = "Condition Changed";
            // Question id 33 is the condition question. All three choices share it, so only one
            // condition answer is kept.
            response.SurveyQuestionId = 33;

            var choiceView = new TalvaVio.Views.ChoiceView
            {
                QuestionText = AppResources.ConditionPage_WhichOfFollowingBestDescribesYourCondition,
                YesButtonImage = "",
                NoButtonImage = "",
                UnknownButtonImage = "",
                YesButtonText = AppResources.ConditionPage_Improved,
                NoButtonText = AppResources.ConditionPage_Worsened,
                UnknownButtonText = AppResources.ConditionPage_Unchanged
            };
            choiceView.OnYesButtonClicked += ImprovedButtonClickedEvent;
            choiceView.OnNoButtonClicked += WorsenedButtonClickedEvent;
            choiceView.OnUnkownButtonClicked += UnchangedButtonClickedEvent;
            Content = choiceView;
        }

        /// <summary>
        /// Top answer chosen.
        /// Save Answer, and show severity page.
        /// </summary>
        public async void ImprovedButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.ConditionPage_Improved;
            response.Answer = "improved";
            // All three choices send the same modifier id. Only Answer and AppUIAnswer tell them
            // apart.
            response.ModifierAnswerId = (int)AvailableModifier.None;
            // Replacing the answer rather than adding one keeps a single condition answer when the
            // user taps again.
            survey.ReplaceSurveyAnswer(response);
            await Navigation.PushAsync(new SeverityPage(survey));
        }

        /// <summary>
        /// Middle answer chosen.
        /// Save Answer, and show severity page.
        /// </summary>
        public async void WorsenedButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.ConditionPage_Worsened;
            response.Answer = "worsened";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);
            await Navigation.PushAsync(new SeverityPage(survey));
        }

        /// <summary>
        /// bottom answer chosen.
        /// Save Answer, and show the changed complaints page for updates, otherwise the pain description page.
        /// </summary>
        public async void UnchangedButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.ConditionPage_Unchanged;
            response.Answer = "unchanged";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);
            // The constructor always sets IsUpdate, so from this page the branch leads to the
            // changed-complaints step.
            if (survey.IsUpdate)
            {
                await Navigation.PushAsync(new ComplaintsChangedPage(survey));
            }
            else
            {
                await Navigation.PushAsync(new PainDescriptionPage(survey));
            }
        }
    }
}
