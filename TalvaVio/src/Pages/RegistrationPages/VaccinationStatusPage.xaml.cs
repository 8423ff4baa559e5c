/*
 * Builds one tappable button for each answer of screening question 68. The tapped text is saved as
 * the survey's vaccination-status answer, and the page moves on to symptoms. The constructor
 * clears the survey's answers, builds the buttons, and then creates the single SurveyAnswer that
 * every tap fills and passes to ReplaceSurveyAnswer.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalvaVio.CustomComponents;
using TalvaVioApi.Common.V1;
using TalvaVio.Pages.TriagPages;
using TalvaVio.Pages.BasePages;
using FFImageLoading.Svg.Forms;
using TalvaVio.Models;
using TalvaVio.Types;

namespace TalvaVio.Pages.RegistrationPages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class VaccinationStatusPage : BasePage
	{
        private Survey survey;
        private SurveyAnswer response;
        private GetQuestionListResponse ScreeningQuestions;
        private string[] VaccinationStatuses;
        private List<ImageButtonV2> buttons;

        public VaccinationStatusPage(Survey data, GetQuestionListResponse screeningQuestions)
		{
            survey = data;
            ScreeningQuestions = screeningQuestions;
            // This drops every answer the survey held before this page was built.
            survey.SurveyAnswers.Clear();
			InitializeComponent();
            progress_bar.Initialize();
            buildPage();
            // Creating this after buildPage causes no problem, because tap handlers can only run
            // once the constructor has finished and the page is shown.
            response = new SurveyAnswer();
            response.IsFollowUp = false;
            response.Question = "Vaccination Status";
            response.SurveyQuestionId = 68; 
		}

        private void buildPage()
        {
            // The loop stops at the first question whose Id is 68. If no question has that Id,
            // VaccinationStatuses is still null when the loop below reads its Length.
            foreach (var question in ScreeningQuestions.Questions)
            {
                if (question.Id == 68)
                {
                    VaccinationStatuses = question.AnswerTypeValues;
                    break;
                }
            }

            for (int index = 0; index < VaccinationStatuses.Length; index++)
            {
                var optionButton = new ImageButtonV2
                {
                    ButtonText = VaccinationStatuses[index]
                };
                var tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += OptionButtonClickedEvent;
                optionButton.GestureRecognizers.Add(tapGestureRecognizer);

                container_stack.Children.Add(optionButton);
            }
        }

        private async void OptionButtonClickedEvent(object sender, EventArgs e)
        {
            // The button's own label is stored as both Answer and AppUIAnswer, so the saved answer
            // matches the text the user saw.
            response.Answer = (sender as ImageButtonV2).ButtonText;
            response.AppUIAnswer = (sender as ImageButtonV2).ButtonText;
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);
            await Navigation.PushAsync(new SymptomsPage(survey, ScreeningQuestions));
        }
    }
}
