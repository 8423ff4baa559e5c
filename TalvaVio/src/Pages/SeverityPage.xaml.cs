/*
 * Records a pain severity rating as a survey answer and moves to the next page, either during
 * first triage or during retriage (when the survey is an update). The constructor sets up the
 * answer's question fields and, in retriage, uses the earlier rating and the answer to question 33
 * to seed and bound the severity view. Both buttons fill the same answer object, store it with
 * ReplaceSurveyAnswer, and then push the next page.
 */
using TalvaVio.Models;
using TalvaVio.Models.Ranges;
using TalvaVio.Pages.BasePages;
using TalvaVio.Pages.TriagPages;
using TalvaVio.Resources;
using TalvaVio.Types;
using TalvaVio.Views;
using TalvaVioApi.Common.V1;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SeverityPage : BasePage
    {
        Survey survey;
        /// <summary>
        /// The single answer object for this page, set up in the constructor and completed by
        /// whichever button handler runs.
        /// </summary>
        SurveyAnswer response;
        SeverityView severityView;

        public SeverityPage(Survey data)
        {
            survey = data;
            severityView = new SeverityView();
            severityView.OnNextButtonClicked += OnNextButtonClickedEvent;
            severityView.OnNoneButtonClicked += OnNoneButtonClickedEvent;
            severityView.VerticalOptions = LayoutOptions.FillAndExpand;
            Content = CreateGridWithProgressBarAndContent(
                severityView,
                ProgressBarSection.AdditionalInformation,
                1
                );
            
            response = new SurveyAnswer();

            if (survey.IsUpdate)
            {
                // retriage
                response.Question = "Pain Rating Retriag";
                response.IsFollowUp = false;
                response.SurveyQuestionId = 34;

                // Looks first for an earlier retriage rating (id 34) and falls back to the
                // original pain scale answer. Only an answer that parses as an integer seeds the
                // view.
                var earlierRatingAnswer = survey.SurveyAnswers.FirstOrDefault(x => x.SurveyQuestionId == 34);
                if (earlierRatingAnswer == null)
                {
                    earlierRatingAnswer = survey.SurveyAnswers.FirstOrDefault(x => x.SurveyQuestionId == SurveyIds.PainScale);
                }
                if (earlierRatingAnswer != null &&
                    int.TryParse(earlierRatingAnswer.Answer, out int value))
                {
                    severityView.SelectedValue = value;

                    var comparisonAnswer = survey.SurveyAnswers.FirstOrDefault(x => x.SurveyQuestionId == 33);
                    if (comparisonAnswer != null)
                    {
                        // Bounds the new rating by the earlier one: "improved" caps the maximum
                        // and "worsened" raises the minimum. For example, an earlier 6 with
                        // "improved" allows only ratings up to 6.
                        if (comparisonAnswer.Answer == "improved")
                        {
                            severityView.InitialValue = value; //Set the initial value
                            severityView.MaxValue = value; //Set the new max value
                        }
                        else if (comparisonAnswer.Answer == "worsened")
                        {
                            severityView.InitialValue = value; //Set the initial value
                            severityView.MinValue = value; //Set the new min value
                        }
                        else if (comparisonAnswer.Answer == "unchanged")
                        {
                            // "unchanged" pins both bounds to the earlier value, so only that
                            // rating is possible. The next button state is refreshed here because
                            // of this.
                            severityView.MaxValue = severityView.MinValue = value; //Set the max and min value
                            severityView.SetNextButtonIsEnabled();
                        }
                    }
                }
            }
            else
            {
                response.Question = "Pain Rating";
                response.IsFollowUp = true;
                response.FollowUpTo = AppResources.SummaryPage_PainDetails;
                response.SurveyQuestionId = SurveyIds.PainScale;
            }
        }

        public async void OnNextButtonClickedEvent()
        {
            var value = severityView.SelectedValue;
            // A zero rating is handled like the None button. It is stored as green and follows the
            // no-pain navigation.
            if (value == 0)
            {
                await ParseNoPainAnswer();
                return;
            }

            // Bands: 1 to 3 is green, 4 to 7 is yellow, and 8 or more is red. For example, a 5
            // gives YELLOW.
            if (value <= 3)
                response.ModifierAnswerId = (int)SeverityRange.GREEN;
            else if (value <= 7)
                response.ModifierAnswerId = (int)SeverityRange.YELLOW;
            else
                response.ModifierAnswerId = (int)SeverityRange.RED;

            response.Answer = value.ToString();
            response.AppUIAnswer = $"{AppResources.SeverityPage_Level} {value}";
            // Stores the answer in the survey before navigating, so the next page receives the
            // updated survey.
            survey.ReplaceSurveyAnswer(response);


            // Retriage continues to the complaints-changed page, while first triage goes on to
            // describe the pain.
            if (survey.IsUpdate)
            {
               await this.Navigation.PushAsync(new Pages.ComplaintPages.ComplaintsChangedPage(survey));
            }
            else
            {
               await this.Navigation.PushAsync(new PainDescriptionPage(survey));
            }
        }

        public async void OnNoneButtonClickedEvent()
        {
            await ParseNoPainAnswer();
        }

        /// <summary>
        /// Stores a zero rating without the level prefix. In first triage it skips the pain
        /// description and goes straight to GenderPage.
        /// </summary>
        private async Task ParseNoPainAnswer()
        {
            response.AppUIAnswer = "0";
            response.Answer = "0";
            response.ModifierAnswerId = (int)SeverityRange.GREEN;
            survey.ReplaceSurveyAnswer(response);
            if (survey.IsUpdate)
            {
                await this.Navigation.PushAsync(new Pages.ComplaintPages.ComplaintsChangedPage(survey));
            }
            else
            {
                await this.Navigation.PushAsync(new GenderPage(survey));
            }
        }
    }
}
