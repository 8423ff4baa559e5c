/*
 * Shows a triage-complete question with a subtitle about registering through a third party, built
 * in code as a ChoiceView and not loaded from XAML. Every answer ends by passing the survey to
 * PageNavigationServices.SetWaitPage. A yes answer first opens an external form link, but only for
 * hospitals with id 3 or 4, each with its own link.
 */
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Views;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GARDERAPage : BasePage
    {
        private Survey survey;
        public GARDERAPage(Survey data)
        {
            survey = data;
            ChoiceView choiceView = new ChoiceView();
            choiceView.QuestionText = TalvaVio.Resources.AppResources.GARDERAPage_TriageComplete;
            choiceView.EnableSubtitle();
            choiceView.SubtitleText = TalvaVio.Resources.AppResources.GARDERAPage_WouldYouLikeToRegisterUsingThirdParty;
            choiceView.OnYesButtonClicked += YesButtonClickedEvent;
            choiceView.OnNoButtonClicked += NoButtonClickedEvent;
            choiceView.OnUnkownButtonClicked += UnkownButtonClickedEvent;
            Content = choiceView;
        }
        public async void YesButtonClickedEvent()
        {
            // The launch is awaited, so the wait page is set only after the link has been opened;
            // any other hospital id goes straight to the wait page.
            if (survey.Hospital.HospitalId == 3)
            {
                await Launcher.OpenAsync(new Uri("https://surveys.example/s/QREMERGForm/?=HSA"));
            }
            else if (survey.Hospital.HospitalId == 4)
            {
                await Launcher.OpenAsync(new Uri("https://surveys.example/s/QREMERGForm/?=HSB"));
            }
            PageNavigationServices.SetWaitPage(survey);
        }

        public async void NoButtonClickedEvent()
        {
            PageNavigationServices.SetWaitPage(survey);
        }

        public async void UnkownButtonClickedEvent()
        {
            PageNavigationServices.SetWaitPage(survey);
        }
    }
}
