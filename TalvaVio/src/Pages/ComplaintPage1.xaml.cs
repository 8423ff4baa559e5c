/*
 * Collects the visitor's free-text reason for visit and enables Next only when that text, after
 * RemoveSpecialsChars, is not blank. On Next, the cleaned text is stored in the survey. An update
 * survey is then saved and the app goes to the wait page. Otherwise the text is searched and
 * ComplaintPage2 is pushed with the returned categories and complaints. IsBusy and the busy
 * indicator block repeated taps while this work runs.
 */
using TalvaVioApi.Common.V1;
using TalvaVio.Extensions;
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Resources;
using TalvaVio.Types;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ComplaintPage1 : BasePage, INotifyPropertyChanged
    {
        /// <summary>
        /// Survey supplied by the caller; this page writes the reason-for-visit answer into it and
        /// passes the same object on to the next page or save calls.
        /// </summary>
        private Survey _survey;
        private bool _isNextButtonEnabled = false;

        public bool IsNextButtonEnabled
        {
            get { return _isNextButtonEnabled; }

            set
            {
                // Notifies only on a real change, so the bound Next button refreshes without
                // redundant events.
                if (_isNextButtonEnabled != value)
                {
                    _isNextButtonEnabled = value;
                    OnPropertyChanged(nameof(IsNextButtonEnabled));
                }
            }
        }


        public ComplaintPage1(Survey survey) : base()
        {
            InitializeComponent();

            progress_bar.Initialize();

            _survey = survey;

            // Binding to the page itself lets the XAML bind directly to IsNextButtonEnabled.
            BindingContext = this;
        }

        #region METHODS

        private void SetIndicator(bool isRunning)
        {
            // IsBusy is set synchronously, so the guard in the click handler rejects a second tap
            // before the indicator update reaches the UI thread.
            IsBusy = isRunning;

            // The returned task is discarded, so callers do not wait for the indicator to change.
            _ = Device.InvokeOnMainThreadAsync(() =>
            {
                busyIndicator.IsVisible = isRunning;
                busyIndicator.IsRunning = isRunning;
            });
        }

        private void SetIsNextButtonEnabled()
        {
            // Uses the same RemoveSpecialsChars cleaning as the save and search calls, so the
            // button state matches the text that would be sent.
            IsNextButtonEnabled = !string.IsNullOrWhiteSpace(complaint_search.Text.RemoveSpecialsChars());
        }

        private void complaint_search_TextChanged(object sender, TextChangedEventArgs e)
        {
            SetIsNextButtonEnabled();
        }

        //If next button is enabled the user tapped done on virtual Keyboard so initiate next button click
        private void complaint_search_Completed(object sender, EventArgs e)
        {
            // Reuses the click handler, whose guard ignores the keyboard action while busy or
            // disabled.
            OnNextButtonClickedEvent(NextButton, System.EventArgs.Empty);
        }

        private async Task SaveSurveyAsync()
        {
            // Complaints are saved before survey answers, and SaveSurvey runs only if
            // SaveComplaints did not throw.
            await Services.SaveComplaints(_survey.VisitorUId, _survey.ComplaintAnswerModels);

            await Services.SaveSurvey(_survey.VisitorUId, _survey.SurveyAnswers);
        }

        #endregion

        #region EVENTS

        private async void OnNextButtonClickedEvent(object sender, EventArgs e)
        {
            //Check if we are busy or already pressed
            if (IsBusy || !IsNextButtonEnabled)
            {
                return;
            }

            try
            {
                //Set indicator to running
                SetIndicator(true);

                //Update survey
                _survey.SaveReasonForVisitComplaintAnswer(complaint_search.Text.RemoveSpecialsChars());

                //If this is an updates survey, we can skip complaint page 2 as the categories are already stored
                if (_survey.IsUpdate)
                {
                    //Save survey
                    await SaveSurveyAsync();
                    //Navigate to wait page
                    PageNavigationServices.SetWaitPage(in _survey);
                }
                //Get data from remote
                else
                {
                    // The search receives the same cleaned text that was just saved into the
                    // survey.
                    var response = await Services.SearchComplaints(complaint_search.Text.RemoveSpecialsChars());

                    //First complaint category page is the active one
                    await Navigation.PushAsync(new ComplaintPage2(_survey, response.Categories, response.Complaints));
                }
            }
            catch (Exception ex)
            {
                // Failures in saving, searching or navigating end up here, and the finally block
                // still clears the indicator so the user can retry.
                HandleException(ex, nameof(OnNextButtonClickedEvent));
            }
            finally
            {
                //Set indicator running to false
                SetIndicator(false);
            }
        }

        #endregion
    }
}
