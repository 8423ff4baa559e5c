/*
 * Asks for the user's age in a numeric text box, stores the entered text in the shared survey and
 * then opens the fever question. The constructor prepares one answer object for the page, and each
 * Next press refills that same object and hands it to the survey before navigating.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Views;
using TalvaVio.Resources;
using TalvaVio.Types;

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgePage : BasePage
    {
        Survey survey;
        SurveyAnswer response;
        TextboxView textboxView;

        public AgePage(Survey data)
        {
            survey = data;
            textboxView = new TextboxView();
            textboxView.QuestionText = AppResources.AgePage_PleaseEnterYourAge;
            textboxView.OnNextButtonClicked += NextButtonClickedEvent;
            textboxView.KeyboardType = Keyboard.Numeric;
            Content = textboxView;

            response = new SurveyAnswer();
            response.Question = "Age";
            response.SurveyQuestionId = 5;
            response.IsFollowUp = false;
        }

        public async void NextButtonClickedEvent()
        {
            // The raw text is stored twice and is not parsed here, so the stored answer and the
            // displayed answer are always identical.
            response.Answer = textboxView.getAnswer();
            response.AppUIAnswer = textboxView.getAnswer();
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);
            await Navigation.PushAsync(new FeverPage(survey));
        }
    }
}
