/*
 * Asks whether the visitor wants to identify their gender, shown in the progress-bar layout for
 * the additional-information section. Yes opens the gender entry page. No skips it and picks the
 * next page from the visitor's stored gender. The survey given to the constructor is handed on to
 * whichever page comes next.
 */
using System;
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Resources;
using TalvaVio.Types;
using TalvaVio.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IDGenderQuestionPage : BasePage
    {
        Survey survey;
        public IDGenderQuestionPage(Survey data)
        {
            survey = data;

            BinaryView binaryView = new BinaryView();
            binaryView.QuestionText = AppResources.IDGenderQuestionPage_DoYouWantToIdentifyYourGender;
            binaryView.OnYesButtonClicked += YesButtonClickedEvent;
            binaryView.OnNoButtonClicked += NoButtonClickedEvent;

            Content = CreateGridWithProgressBarAndContent(binaryView, ProgressBarSection.AdditionalInformation, 4);
        }

        public async void YesButtonClickedEvent()
        {
            await Navigation.PushAsync(new IDGenderPage(survey));
        }

        public async void NoButtonClickedEvent()
        {
            // The string comparison is exact and case-sensitive, so a gender of "Male" or null
            // goes to the pregnancy page.
            if (survey.Visitor.Gender == "male")
            {
                await Navigation.PushAsync(new FeverPage(survey));
            }
            else
            {
                await Navigation.PushAsync(new PregnancyPage(survey));
            }
        }
    }
}
