/*
 * Asks where the user's pain is, offering central, peripheral or unknown, records the choice as a
 * follow-up answer on the survey it receives, and then opens the gender page with that survey. The
 * constructor builds a three-choice view, subscribes one handler per button and prepares a single
 * answer object under the same pain-details follow-up heading as the pain type page. Every handler
 * sets the answer text shown in the app, a fixed answer value and no modifier, then passes the
 * answer to the survey before navigating.
 */
using System;
using TalvaVio.Models;
using TalvaVio.Pages.TriagPages;
using TalvaVio.Resources;
using TalvaVio.Types;
using TalvaVio.Views;
using TalvaVioApi.Common.V1;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PainLocationPage : TalvaVio.Pages.BasePages.BasePage
    {
        Survey survey;
        /// <summary>
        /// One answer object shared by all three handlers; each tap rewrites its answer fields
        /// before it is handed to the survey.
        /// </summary>
        SurveyAnswer response;

        public PainLocationPage(Survey data)
        {
            survey = data;

            var pageContent = new ChoiceView
            {
                QuestionText = AppResources.PainLocationPage_WhereIsYourPain,
                YesButtonText = AppResources.PainLocationPage_CentralWithExamples,
                NoButtonText = AppResources.PainLocationPage_PeripheralWithExamples,
                UnknownButtonText = AppResources.PainLocationPage_NoneOfTheAboveIDoNotKnow,
                YesButtonImage = String.Empty,
                NoButtonImage = String.Empty,
                UnknownButtonImage = String.Empty
            };

            pageContent.OnYesButtonClicked += YesButtonClickedEvent;
            pageContent.OnNoButtonClicked += NoButtonClickedEvent;
            pageContent.OnUnkownButtonClicked += UnkownButtonClickedEvent;

            // Step 3 of the AdditionalInformation section, following the pain type page at step 2.
            Content = CreateGridWithProgressBarAndContent(pageContent, ProgressBarSection.AdditionalInformation, 3);

            //Prepare the response question
            response = new SurveyAnswer();
            response.Question = "Pain Location";
            response.IsFollowUp = true;
            response.SurveyQuestionId = SurveyIds.PainLocation;
            response.FollowUpTo = AppResources.SummaryPage_PainDetails;
        }


        public async void YesButtonClickedEvent()
        {
            //Store result
            response.AppUIAnswer = AppResources.PainLocationPage_Central;
            response.Answer = "Central";
            // Location choices carry no modifier, unlike the pain type answers, which set fixed
            // modifier ids.
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);

            //Move to next page
            await this.Navigation.PushAsync(new GenderPage(survey));
        }

        public async void NoButtonClickedEvent()
        {
            //Store result
            response.AppUIAnswer = AppResources.PainLocationPage_Peripheral;
            response.Answer = "Peripheral";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);

            //Move to next page
            await this.Navigation.PushAsync(new GenderPage(survey));
        }

        public async void UnkownButtonClickedEvent()
        {
            //Store result
            response.AppUIAnswer = AppResources.PainLocationPage_NoneOfTheAboveIDoNotKnow;
            response.Answer = "Unknown";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            survey.ReplaceSurveyAnswer(response);

            //Move to next page
            await this.Navigation.PushAsync(new GenderPage(survey));
        }
    }
}
