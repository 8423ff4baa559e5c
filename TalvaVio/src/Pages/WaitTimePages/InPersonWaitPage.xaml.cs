using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalvaVio.Resources;
using TalvaVio.Models;
using TalvaVio.Pages.UpdatePages;
using TalvaVio.ViewModels;
using TalvaVio.Interfaces;
using TalvaVio.Pages.BasePages;
using TalvaVio.ViewModels.Base;

namespace TalvaVio.Pages.WaitTimePages
{
    /// <summary>
    ///     The patient in person wait time GUI page code behind.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InPersonWaitPage : BasePage
    {
        private INotificationManager notificationManager;
        private Survey survey;
        private string visitorUId; // the visitorUId is used here for the updates pages
        private DateTime EndDate;

        /// <summary>
        ///     Initializes a new instance of the <see cref="InPersonWaitPage" /> class.
        /// </summary>
        /// <param name="data">The user survey data.</param>
        public InPersonWaitPage(Survey data)
        {
            try
            {
                survey = data;
                visitorUId = data.VisitorUId;
                InitializeComponent();

                // see the page gui for these labels
                hospitalNameLabel.Text = survey?.Hospital?.Name;

                // bind the view model here to have the circular progress update
                BindingContext = new CircularProgressViewModel();

                // BindingContext was assigned on the line above, so this cast yields that view
                // model.
                var viewModel = BindingContext as CircularProgressViewModel;
                predicted_wait_time.Text = BindingConverters.TimeToStringConverter.FormatTime(survey.WaitTime, true);

                if (survey.IsUpdate)
                {
                    // if this is an update, we need to reset the wait time and loadstate
                    DateTime updateStart = survey.UpdateStart;
                    TimeSpan timeSinceUpdateStart = DateTime.Now - updateStart;
                    // The total stays the original predicted wait, while the ring resumes from the
                    // remaining time saved before leaving for the update pages. EndDate is not
                    // recomputed here, so survey.EndDate keeps the value set when the visit began.
                    viewModel.WaitTime = new TimeSpan(0, 0, survey.WaitTime, 0);
                    viewModel.LoadState(survey.RemainTime);
                }
                else
                {
                    // otherwise we just calculate the endDate and loadstate by way of the waittime
                    EndDate = DateTime.Now + new TimeSpan(0, 0, survey.WaitTime, 0);
                    viewModel.LoadState(new TimeSpan(0, 0, survey.WaitTime, 0));
                    viewModel.WaitTime = new TimeSpan(0, 0, survey.WaitTime, 0);
                    // The end is stored on the survey so a later update can work out how much time
                    // was left.
                    survey.EndDate = EndDate;
                }

                // get the notification manager and register for received notifications.
                notificationManager =
                      DependencyService.Get<INotificationManager>();

                // background receiver
                notificationManager.NotificationReceived +=
                    (sender, eventArgs) =>
                    {
                        // The cast assumes the manager always raises NotificationEventArgs. Any
                        // other type throws InvalidCastException inside the handler.
                        var evtData = (NotificationEventArgs)eventArgs;
                        ShowNotification(evtData.Title, evtData.Message);
                    };

                // schedule the notification via notificationManager
                OnScheduleClick();
            }
            catch (Exception)
            {
                // setup errors are ignored so the page is still shown.
            }
        }

        /// <summary>
        ///     Event triggered when appearing, loads up binding data.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The view model starts its countdown work each time the page appears, and it is
            // released again in OnDisappearing.
            await (BindingContext as BaseViewModel)?.LoadAsync();
        }

        /// <summary>
        ///     Unloads binding data when disappearing.
        /// </summary>
        protected override async void OnDisappearing()
        {
            base.OnDisappearing();

            await (BindingContext as BaseViewModel)?.UnloadAsync();
        }

        /// <summary>
        ///     Transitions the user to the update pages. the visitorUId is used here for the updates pages
        /// </summary>
        private async void UpdateClickedEvent(object sender, EventArgs e)
        {
            // transition the user to the update pages 
            // Remaining time is measured against the stored end, e.g. an end of 14:30 at 14:10
            // gives 20 minutes. It turns negative once the end has passed. The update branch of
            // the constructor reloads the ring from this value.
            survey.RemainTime = survey.EndDate - DateTime.Now;
            // This restores the id captured at construction before the survey is handed to the
            // update pages.
            survey.VisitorUId = visitorUId;
            await Navigation.PushAsync(new ConditionPage(survey));
        }

        /// <summary>
        ///     Pushes us to the hospital detail page.
        /// </summary>
        private async void HospitalDetailClickedEvent(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new HospitalDetailPage(survey.Hospital));
        }

        /// <summary>
        ///     Pushes us to the cancel visit page.
        /// </summary>
        private async void CancelVisitClickedEvent(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new CancelPage(survey));
        }

        /// <summary>
        /// Shows a received notification on the page.
        /// </summary>
        void ShowNotification(string title, string message)
        {
            // The notification event can be raised off the UI thread, and layout children may only
            // be changed on the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                var notificationLabel = new Label()
                {
                    Text = $"Notification Received:\nTitle: {title}\nMessage: {message}"
                };
                container.Children.Add(notificationLabel);
            });
        }

        /// <summary>
        /// Sends a notification right away.
        /// </summary>
        private void OnSendClick(object sender, System.EventArgs e)
        {
            var notificationTitle = "Local Notification #";
            var notificationMessage = $"You have now received notifications!";

            notificationManager.SendNotification(notificationTitle,
                notificationMessage);
        }

        /// <summary>
        /// Schedules a notification ten seconds after the page is created.
        /// </summary>
        private void OnScheduleClick()
        {
            var notificationTitle = "Hospital Notification";
            var notificationMessage = "OMG IT WORKS";

            // The notification is due ten seconds after this call, and a new one is scheduled each
            // time the page is constructed.
            notificationManager.SendNotification(notificationTitle,
                notificationMessage,
                DateTime.Now.AddSeconds(10));
        }
    }
}
