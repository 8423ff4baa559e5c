/*
 * Tracks a patient waiting for triage. The constructor fills the status labels from the Survey.
 * While the page is shown, two Iterator loops run: one asks the server for the patient status
 * every 120 seconds, and one recomputes the remaining wait every minute. When the server reports
 * triage complete or in progress, or the patient taps the triaged button, OnTriageCompleted marks
 * the survey, stops both loops, restyles the page on the main thread and, five seconds later,
 * passes the survey to PageNavigationServices.SetWaitPage. OnAppearing and OnDisappearing pair
 * Start with Stop, so the loops run only while the page is visible. The Survey instance is shared
 * state, changed by the timer, the status check and the button handlers.
 */
using TalvaVio.BindingConverters;
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Pages.UpdatePages;
using TalvaVio.Resources;
using System;
using System.Threading.Tasks;
using TalvaVioApi.Common.V1;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TriageWaitPage : BasePage
    {
        /// <summary>
        /// Period given to the status Iterator, so the server is polled every two minutes.
        /// </summary>
        const int PatientStatusIntervalInSeconds = 120;

        Iterator _patientStatusIterator;
        Iterator _timer;
        Survey _survey;
        TimeSpan _waitTime;

        bool _stopTimerDelayIsRunning;

        public TriageWaitPage(Survey data)
        {
            InitializeComponent();
            _survey = data;
            // WaitTime is taken as minutes, so a value of 45 gives 00:45:00.
            _waitTime = new TimeSpan(0, 0, _survey.WaitTime, 0);

            submit_your_information_status_label.Text = $"{AppResources.TriageWaitPage_CompletedAt} {_survey.SubmittedTime.ToString("t")}";
            see_doctor_status_label.Text = string.Format(AppResources.TriageWaitPage_ApproximatelyTimeAfterTriage, TimeToStringConverter.FormatTime(_waitTime));

            _patientStatusIterator = new Iterator(CheckPatientStatusAsync, TimeSpan.FromSeconds(PatientStatusIntervalInSeconds));
            _timer = new Iterator(OnTimerTickAsync, TimeSpan.FromMinutes(1));

            // make sure the date is after the current time when page gets loaded after backgrounding
            _survey.EndDate = DateTime.Now + _waitTime + new TimeSpan(0,0,2);
        }

        async Task CheckPatientStatusAsync()
        {
            LogService.Debug("TriageWaitPage CheckPatientStatusAsync");

            try
            {
                // ConfigureAwait(false) lets the rest of this method run off the UI thread, which
                // is why OnTriageCompleted posts its label changes through
                // BeginInvokeOnMainThread.
                var status = await Services.GetPatientStatus(_survey.VisitorUId).ConfigureAwait(false);

                // status is triaged or triaging
                if (status == PatientStatusCode.PainAssessmentComplete || 
                    status == PatientStatusCode.InCurrentTriaging)
                {
                    // Any other status code leaves the page waiting for the next check.
                    OnTriageCompleted();
                }
            }
            catch(Exception ex)
            {
                // Errors go to HandleException with this method's name instead of propagating to
                // the caller.
                HandleException(ex, nameof(CheckPatientStatusAsync));
            }
        }

        void OnTriageCompleted()
        {
            // This guard makes completion run once per survey, even if both the status check and
            // the button report it.
            if (_survey.IsTriaged)
                return;

            _survey.IsTriaged = true;

            // Both loops are stopped before the labels are changed, so a later tick cannot
            // overwrite see_doctor_status_label with the waiting text.
            Stop();

            Device.BeginInvokeOnMainThread(async () =>
            {
                image_1.IsVisible = false;
                image_2.IsVisible = true;

                title_label.Text = AppResources.TriageWaitPage_TriageCompleted;
                status_label.Text = AppResources.TriageWaitPage_RemainInWaitingRoom;

                see_nurse_status_label.Text = $"{AppResources.TriageWaitPage_CompletedAt} {DateTime.Now.ToString("t")}";
                see_nurse_label.TextColor = (Color)Application.Current.Resources["PrimaryColor"];

                // Under one minute left, the plain up-next text is shown. For example, 12.5
                // minutes gives the approximate-time text, while 0.4 minutes gives UpNext.
                see_doctor_status_label.Text = _survey.RemainTime.TotalMinutes >= 1
                    ? string.Format(AppResources.TriageWaitPage_UpNextInApproximatelyTimeFromNow,
                        TimeToStringConverter.FormatTime(_survey.RemainTime))
                    : AppResources.TriageWaitPage_UpNext;

                see_doctor_status_label.TextColor = see_doctor_label.TextColor = Color.FromHex("#4C648C");

                buttons_layout.IsVisible = false;

                // The pause keeps the completed state on screen for five seconds before the page
                // is replaced.
                await Task.Delay(5000);

                _survey.IsUpdate = true;

                // A remaining time under one minute, including a negative one after EndDate has
                // passed, is set to zero before the survey reaches the wait page.
                if (_survey.RemainTime.TotalMinutes < 1)
                    _survey.RemainTime = new TimeSpan();

                PageNavigationServices.SetWaitPage(_survey);
            });
        }


        async void CancelVisitClickedEvent(object sender, EventArgs e)
        {
            // IsBusy blocks repeated taps while the push is in progress, and the finally block
            // clears it even if navigation throws.
            if (IsBusy)
                return;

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

        async void TriagedClickedEvent(object sender, EventArgs e)
        {
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                // After the server is told the patient is triaged, the same completion path as a
                // server-reported status runs.
                await Services.TriagedNoEc(_survey.VisitorUId).ConfigureAwait(false);

                OnTriageCompleted();
            }
            catch (Exception ex)
            {
                HandleException(ex, nameof(TriagedClickedEvent));
            }
            finally
            {
                IsBusy = false;
            }
        }

        async void DoctorCalledMeNowClickedEvent(object sender, EventArgs e)
        {
            if (IsBusy)
                return;

            IsBusy = true;
            try
            {
                var elapsedPage = new ElapsedPage(_survey);
                // ElapsedPage becomes the main page, and the chest pain page is pushed onto its
                // navigation stack, not this page's.
                PageNavigationServices.SetMainPage(elapsedPage);

                // show chest pain questions after triage complete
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

        async Task OnTimerTickAsync()
        {
            // EndDate is the construction time plus the wait plus two seconds. For example, with
            // EndDate 10:30:02 and a tick at 10:29:30, RemainTime is 32 seconds, so the label
            // shows UpNext and the stop branch below runs.
            _survey.RemainTime = _survey.EndDate - DateTime.Now;

            LogService.Debug($"TriageWaitPage OnTimerTickAsync: remainTime = {_survey.RemainTime}");

            var see_doctor_status_label_text = _survey.RemainTime.TotalMinutes >= 1
                ? string.Format(AppResources.TriageWaitPage_UpNextInApproximatelyTimeFromNow,
                    TimeToStringConverter.FormatTime(_survey.RemainTime))
                : AppResources.TriageWaitPage_UpNext;

            Device.BeginInvokeOnMainThread(() =>
            {
                see_doctor_status_label.Text = see_doctor_status_label_text;
            });

            // The flag keeps a tick that arrives during the delay from starting a second delay.
            if (_survey.RemainTime.TotalMinutes < 1 && !_stopTimerDelayIsRunning)
            {
                _stopTimerDelayIsRunning = true;
                try
                {
                    // sometimes timer gets "early interrupted" before 0:00 - wait for the remaining milliseconds
                    var milliseconds = (int)_survey.RemainTime.TotalMilliseconds;
                    // A negative remaining time skips the delay and stops the timer at once. Below
                    // one minute, the millisecond count always fits in an int.
                    if (milliseconds > 0)
                    {
                        await Task.Delay(milliseconds);
                    }

                    StopTimer();
                }
                finally
                {
                    _stopTimerDelayIsRunning = false;
                }
            }
        }

        void StopTimer()
        {
            // StopTimer is reached from both the tick and Stop, so it stops and logs only while
            // the timer is running.
            if (_timer.IsRunning)
            {
                LogService.Debug("TriageWaitPage StopTimer");
                _timer.Stop();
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
            LogService.Debug("TriageWaitPage Start");

            // Both iterators are started on thread-pool tasks that are not awaited, so Start
            // returns at once.
            _ = Task.Run(() =>
            {
                LogService.Debug("TriageWaitPage StartTimer");
                _timer.Start();
            }).ConfigureAwait(false);

            _ = Task.Run(() => _patientStatusIterator.Start()).ConfigureAwait(false);
        }

        public override void Stop()
        {
            LogService.Debug("TriageWaitPage Stop");

            _patientStatusIterator.Stop();

            StopTimer();

            _patientStatusIterator.After = true;
            _timer.After = true;
        }
    }
}
