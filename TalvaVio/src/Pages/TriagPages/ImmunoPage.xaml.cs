/*
 * Asks one triage survey question, whether the user is immunocompromised, and moves on to the
 * bleeding-disorder page. The constructor builds a single follow-up answer record. The Yes and No
 * handlers fill it in and hand it to the shared survey before pushing the next page with that same
 * survey object. Unknown skips recording.
 */
using System;

using TalvaVio.Pages.BasePages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImmunoPage : BasePage
    {
        /// <summary>
        /// Manages the responses for this screen
        /// </summary>
        private TalvaVio.Models.Survey survey;
        /// <summary>
        /// Created once per page and reused, so each Yes or No tap overwrites the same object's
        /// fields before passing it to ReplaceSurveyAnswer.
        /// </summary>
        private TalvaVio.Models.SurveyAnswer response;

        public ImmunoPage(TalvaVio.Models.Survey data)
        {
            // Store the data and create the response object
            this.survey = data;
            // Must run before the lines below, because it creates progress_bar, collapseImage and
            // description from the XAML.
            InitializeComponent();
            this.progress_bar.Initialize();

            // Setup the expander
            this.collapseImage.IsVisible = this.description.IsVisible = false;
            // Starting at zero opacity lets the first FadeTo(1) in the expander animate in from
            // invisible.
            this.description.Opacity = 0;

            // Create the response
            this.response = new TalvaVio.Models.SurveyAnswer();
            this.response.Question = "Immunocompromised";
            this.response.SurveyQuestionId = TalvaVioApi.Common.V1.SurveyIds.Immunocompromised;
            this.response.IsFollowUp = true;
            this.response.FollowUpTo = TalvaVio.Resources.AppResources.SummaryPage_Immunocompromised;
        }

        public async void YesButtonClickedEvent(object sender, EventArgs args)
        {
            this.response.AppUIAnswer = TalvaVio.Resources.AppResources.Yes;
            this.response.Answer = "Yes";
            this.response.ModifierAnswerId = (int)TalvaVio.Types.AvailableModifier.None;
            // The answer is stored in the survey before navigating, so the next page receives a
            // survey that already holds it.
            this.survey.ReplaceSurveyAnswer(this.response);
            await this.Navigation.PushAsync(new BleedingDisorderPage(this.survey));
        }

        public async void NoButtonClickedEvent(object sender, EventArgs args)
        {
            this.response.AppUIAnswer = TalvaVio.Resources.AppResources.No;
            this.response.Answer = "No";
            this.response.ModifierAnswerId = (int)TalvaVio.Types.AvailableModifier.None;
            this.survey.ReplaceSurveyAnswer(this.response);
            await this.Navigation.PushAsync(new BleedingDisorderPage(this.survey));
        }

        /// <summary>
        /// Records no answer and passes the survey on unchanged, so any earlier Yes or No stored by
        /// this page stays in the survey.
        /// </summary>
        public async void UnkownButtonClickedEvent(object sender, EventArgs args)
        {
            await this.Navigation.PushAsync(new BleedingDisorderPage(this.survey));
        }

        /// <summary>
        /// Animates the expanding and collapsing of the help text on this screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ExpandCollapseClickedEvent(object sender, EventArgs e)
        {
            // IsVisible doubles as the toggle state. On collapse it is cleared only after the fade
            // ends, so the fade-out is seen. On expand it is set before fading in.
            if (this.description.IsVisible)
            {
                this.collapseImage.IsVisible = false;
                this.expandImage.IsVisible = true;
                await this.description.FadeTo(0, 150);
                this.description.IsVisible = false;
            }
            else
            {
                this.expandImage.IsVisible = false;
                this.collapseImage.IsVisible = true;
                this.description.IsVisible = true;
                await this.description.FadeTo(1, 150);
            }
        }
    }
}
