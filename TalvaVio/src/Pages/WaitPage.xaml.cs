/*
 * Counts down a survey's predicted hospital wait using a CircularProgressViewModel bound as the
 * page's BindingContext. The constructor picks the starting time: an update resumes from the
 * survey's RemainTime, while a new visit stamps EndDate and starts from the full wait. Appearing
 * and disappearing call Start and Stop, which attach and detach the completion handler and load or
 * unload the view model. When the countdown ends, or the user reports being called, the main page
 * is replaced with an ElapsedPage.
 */
using System;
using TalvaVio.Models;
using TalvaVio.Pages.UpdatePages;
using TalvaVio.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalvaVio.BindingConverters;
using TalvaVio.Pages.BasePages;

namespace TalvaVio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaitPage : BasePage
    {
        Survey _survey = null;
        CircularProgressViewModel _circularProgressViewModel = null;

        public WaitPage(Survey data)
        {
            try
            {
                _survey = data;

                InitializeComponent();

                hospitalNameLabel.Text = _survey.Hospital?.Name;

                // WaitTime is taken as minutes, so a WaitTime of 90 gives a span of 1 hour 30
                // minutes.
                TimeSpan waitTimeSpan = new TimeSpan(0, 0, _survey.WaitTime, 0);
                predicted_wait_time.Text = TimeToStringConverter.FormatTime(waitTimeSpan, true);

                BindingContext = _circularProgressViewModel = new CircularProgressViewModel();

                if (_survey.IsUpdate)
                {
                    _circularProgressViewModel.WaitTime = waitTimeSpan;
                    _circularProgressViewModel.LoadState(_survey.RemainTime);
                }
                else
                {
                    // Only a new visit sets EndDate; an update keeps the end time it already has.
                    _survey.EndDate = DateTime.Now + waitTimeSpan;

                    _circularProgressViewModel.WaitTime = waitTimeSpan;
                    _circularProgressViewModel.LoadState(waitTimeSpan);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex, ".ctor");
            }
        }

        private void OnCountdownCompleted()
        {
            PageNavigationServices.SetMainPage(
                new ElapsedPage(_survey)
            );
        }

        private async void CancelVisitClickedEvent(object sender, EventArgs e)
        {
            // IsBusy drops repeated taps while a navigation is still running.
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            try
            {
                await Navigation.PushAsync(new CancelPage(_survey)); 
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void DoctorCalledMeNowClickedEvent(object sender, EventArgs e)
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            try
            {
                var elapsedPage = new ElapsedPage(_survey);

                // The ElapsedPage becomes the main page first, so the chest pain page is pushed on
                // its stack and sits above it.
                PageNavigationServices.SetMainPage(elapsedPage);

                if (_survey.IsChestPainSurveyTypeVisible == true)
                {
                    await elapsedPage.Navigation.PushAsync(new ChestPainStudyPage(_survey));
                }
            }
            finally
            {
                IsBusy = false;
            }
        }

        protected override void OnAppearing()
        {
            Start();

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            Stop();

            base.OnDisappearing();
        }

        public override void Start()
        {
            // Removing before adding keeps a single subscription, even if Start runs more than
            // once.
            _circularProgressViewModel.Completed -= OnCountdownCompleted;
            _circularProgressViewModel.Completed += OnCountdownCompleted;
            _circularProgressViewModel.LoadAsync();
        }

        public override void Stop()
        {
            // Detaching here means a countdown that finishes while the page is hidden does not
            // navigate.
            _circularProgressViewModel.Completed -= OnCountdownCompleted;
            _circularProgressViewModel.UnloadAsync();
        }
    }
}
