/*
 * Asks whether the patient takes blood thinners as one step of the triage flow. The constructor
 * keeps the survey and prepares a follow-up answer for the bleeding disorder question. Yes fills
 * in that answer and passes it to the survey before navigating, while No navigates without
 * touching the survey. Both go to the chronic illness description page with the same survey
 * object.
 */
using System;
using System.Threading.Tasks;
using TalvaVio.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalvaVio.Pages.BasePages;
using TalvaVio.Resources;
using TalvaVio.Types;
using TalvaVioApi.Common.V1;

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BloodThinnersPage : BasePage
    {
        private readonly Survey survey;
        private SurveyAnswer response;

        public BloodThinnersPage(Survey data)
        {
            survey = data;
            InitializeComponent();
            progress_bar.Initialize();

            collapseImage.IsVisible = description.IsVisible = false;
            // Starting at zero opacity matches the first fade-in, which runs from 0 to 1.
            description.Opacity = 0;

            response = new SurveyAnswer();
            response.Question = "Bleeding Disorder";
            response.SurveyQuestionId = SurveyIds.BloodDisorder;
            response.IsFollowUp = true;
            response.FollowUpTo = AppResources.SummaryPage_BleedingDisorder;
        }

        private async Task NavigateToNextPageAsync()
        {
            await Navigation.PushAsync(new ChronicIllnessDescPageV2(survey));
        }

        public async void YesButtonClickedEvent(object sender, EventArgs args)
        {
            response.AppUIAnswer = AppResources.BloodThinnersPage_BloodThinners;
            response.Answer = "Blood Thinners";
            response.ModifierAnswerId = (int)AvailableModifier.None;
            // Stored before navigating so the next page receives the survey with this answer.
            survey.ReplaceSurveyAnswer(response);

            await NavigateToNextPageAsync();
        }

        public async void NoButtonClickedEvent(object sender, EventArgs args)
        {
            await NavigateToNextPageAsync();
        }

        private async void ExpandCollapseClickedEvent(object sender, EventArgs e)
        {
            if (description.IsVisible)
            {
                collapseImage.IsVisible = false;
                expandImage.IsVisible = true;
                // Fade out first, then hide; showing reverses the order so the fade-in is visible.
                await description.FadeTo(0, 150);
                description.IsVisible = false;
            }
            else
            {
                expandImage.IsVisible = false;
                collapseImage.IsVisible = true;
                description.IsVisible = true;
                await description.FadeTo(1, 150);
            }
        }
    }
}
