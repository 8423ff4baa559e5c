/*
 * Asks whether the user's pain is acute or chronic with a two-button view, records the choice as a
 * follow-up answer on the survey it receives, then opens the pain location page with that survey.
 * The constructor builds the view, wires both buttons and prepares one answer object. Each button
 * handler fills that object's answer fields and hands it to the survey before navigating, so the
 * answer has to be prepared before any click can arrive.
 */
using System;
using TalvaVio.Models;
using TalvaVio.Resources;
using TalvaVio.Types;
using TalvaVio.Views;
using TalvaVioApi.Common.V1;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PainDescriptionPage : TalvaVio.Pages.BasePages.BasePage
    {
        Survey survey;
        /// <summary>
        /// Created once per page and reused by both handlers, so a later tap overwrites the fields
        /// set by an earlier one before the answer is handed to the survey again.
        /// </summary>
        SurveyAnswer response;

        public PainDescriptionPage(Survey data)
        {
            survey = data;
            InitializeComponent();

            var pageContent = new BinaryView
            {
                QuestionText = AppResources.PainDescriptionPage_WhichOfTheFollowingBestDescribesYourPain,
                YesButtonText = AppResources.PainDescriptionPage_LastingLessThan30DaysOrNotDiagnosedByDoctor,
                NoButtonText = AppResources.PainDescriptionPage_LastingMoreThan30Days,
                YesButtonImage = String.Empty,
                NoButtonImage = String.Empty
            };

            pageContent.OnYesButtonClicked += YesButtonClickedEvent;
            pageContent.OnNoButtonClicked += NoButtonClickedEvent;

            // Shows the content under the AdditionalInformation section of the progress bar at
            // step 2; the pain location page that follows uses step 3.
            Content = CreateGridWithProgressBarAndContent(pageContent, ProgressBarSection.AdditionalInformation, 2);

            //Prepare the response question
            response = new SurveyAnswer();
            response.Question = "Pain Type";
            response.IsFollowUp = true;
            response.FollowUpTo = AppResources.SummaryPage_PainDetails;
            response.SurveyQuestionId = SurveyIds.PainType;
        }

        async void YesButtonClickedEvent()
        {
            //Store result
            response.AppUIAnswer = AppResources.PainDescriptionPage_Acute;
            response.Answer = "Acute";
            response.ModifierAnswerId = 4;
            survey.ReplaceSurveyAnswer(response);

            //Move to next page
            await this.Navigation.PushAsync(new PainLocationPage(survey));
        }

        async void NoButtonClickedEvent()
        {
            //Store result
            response.AppUIAnswer = AppResources.PainDescriptionPage_Chronic;
            response.Answer = "Chronic";
            response.ModifierAnswerId = 5;
            survey.ReplaceSurveyAnswer(response);

            //Move to next page
            await this.Navigation.PushAsync(new PainLocationPage(survey));
        }
    }
}
