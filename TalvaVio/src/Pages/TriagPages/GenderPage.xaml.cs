/*
 * Asks for the visitor's sex with male and female buttons, saves it both as a survey answer and on
 * survey.Visitor, and then picks the next page. The hospital setting GenderVisible is read three
 * times: once for the question wording and once in each handler. When it parses as true, the
 * question asks for sex assigned at birth and both answers go on to the gender identity question
 * page. Otherwise male goes to the fever page and female goes to the pregnancy page.
 */
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Types;
using TalvaVio.Views;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalvaVio.Resources;

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GenderPage : BasePage
    {
        private Survey survey;
        private SurveyAnswer response;

        public GenderPage(Survey data)
        {
            this.survey = data;

            var choiceView = new ChoiceView();

            // The yes and no buttons of ChoiceView are used as male and female, and the unknown
            // button is hidden, so only two answers are possible.
            choiceView.YesButtonText = AppResources.Male;
            choiceView.NoButtonText = AppResources.Female;
            choiceView.YesButtonImage = "male_icon.png";
            choiceView.NoButtonImage = "female_icon.png";
            choiceView.OnYesButtonClicked += YesButtonClickedEvent;
            choiceView.OnNoButtonClicked += NoButtonClickedEvent;
            choiceView.UnknownButtonVisibility = false;

            // TryParse fails on a null string, so a missing config list, a missing key or a value
            // such as "yes" all fall back to the plain sex question, while "True" in any letter
            // case counts as true.
            if (bool.TryParse(survey.HospitalConfig?.FirstOrDefault(x => x.Key == "GenderVisible")?.Value, out bool isBirthGenderQuestion) && isBirthGenderQuestion)
            {
                choiceView.QuestionText = AppResources.GenderPage_SelectYourSexAssignedAtBirth; //Birth gender
            }
            else
            {
                choiceView.QuestionText = AppResources.GenderPage_SelectYourSex;
            }

            this.Content = CreateGridWithProgressBarAndContent(choiceView, ProgressBarSection.AdditionalInformation, 4);

            response = new SurveyAnswer();
            response.IsFollowUp = false;
            response.Question = "Gender";
            response.SurveyQuestionId = 3;
        }

        public async void YesButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.Male;
            response.Answer = "Male";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            // Visitor must be non-null here. The lower-case value is stored on the visitor, while
            // Answer keeps the capitalized form.
            survey.Visitor.Gender = "male";
            survey.ReplaceSurveyAnswer(response);

            if (bool.TryParse(survey.HospitalConfig?.FirstOrDefault(x => x.Key == "GenderVisible")?.Value, out bool isBirthGenderQuestion) && isBirthGenderQuestion)
            {
                await Navigation.PushAsync(new IDGenderQuestionPage(survey));
            }
            else
            {
                await Navigation.PushAsync(new FeverPage(survey));
            }
        }

        public async void NoButtonClickedEvent()
        {
            response.AppUIAnswer = AppResources.Female;
            response.Answer = "Female";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.Visitor.Gender = "female";
            survey.ReplaceSurveyAnswer(response);

            if (bool.TryParse(survey.HospitalConfig?.FirstOrDefault(x => x.Key == "GenderVisible")?.Value, out bool isBirthGenderQuestion) && isBirthGenderQuestion)
            {
                await Navigation.PushAsync(new IDGenderQuestionPage(survey));
            }
            else
            {
                await Navigation.PushAsync(new PregnancyPage(survey));
            }
        }
    }
}
