/*
 * Saves a submitted survey in stages, then polls for a predicted wait time and moves to the wait
 * page. Each stage records its progress on the shared Survey: a visitor id, submission timestamps
 * and WaitTime. A later run skips finished stages and resumes, and the loading label changes
 * between stages.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System;
using System.Threading.Tasks;
using TalvaVio.Resources;
using TalvaVio.Models;

namespace TalvaVio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PostSubmitPage : Pages.BasePages.BasePage
    {
        /// <summary>
        /// Progress markers on this survey decide which stages each run still performs.
        /// </summary>
        private Survey _survey;

        public PostSubmitPage(Survey data)
        {
            InitializeComponent();

            _survey = data;

            loading_label.Text = AppResources.PostSubmitPage_CompilingYourPersonalInformation;

            save_visitor_activity.IsRunning = true;
        }


        /// <summary>
        /// This runs on every appearance, so coming back to the page resumes the stages a failed
        /// attempt left undone.
        /// </summary>
        protected override async  void OnAppearing()
        {
            base.OnAppearing();
            await SaveSurveyAsync();
        }


        private async Task SaveSurveyAsync()
        {
            // This stops a second run from overlapping one still in progress.
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                if (string.IsNullOrWhiteSpace(_survey.VisitorUId))
                {
                    await Task.Delay(1000);
                    loading_label.Text = AppResources.PostSubmitPage_SecuringYourData;
                    _survey.Visitor.HospitalId = _survey.Hospital.HospitalId;
                    _survey.VisitorUId= await Services.SaveVisitor(_survey.Visitor);
                }

                // Every later call needs the visitor id, so if the save returned a blank id the
                // run stops here; finally still clears IsBusy.
                if (string.IsNullOrWhiteSpace(_survey.VisitorUId))
                    return;

                // DateTime.MinValue means the complaints have not yet been sent.
                if (_survey.ComplaintAnswersSubmittedTime == DateTime.MinValue)
                {
                    await Task.Delay(1000);
                    loading_label.Text = AppResources.PostSubmitPage_ConnectingToTheHospitalEmergencyRoom;
                    await Services.SaveComplaints(_survey.VisitorUId, _survey.ComplaintAnswerModels);
                    _survey.ComplaintAnswersSubmittedTime = DateTime.Now;
                }

                if (_survey.SubmittedTime == DateTime.MinValue)
                {
                    await Services.SaveSurvey(_survey.VisitorUId, _survey.SurveyAnswers);
                    _survey.SubmittedTime = DateTime.Now;
                }

                // WaitTime is set to -1 once polling starts, so a later run skips this block
                // unless the catch has reset it.
                if (_survey.WaitTime != -1)
                {
                    var waitTime = -1;
                    _survey.WaitTime = waitTime;

                    await Task.Delay(1000);
                    loading_label.Text = AppResources.PostSubmitPage_CalculatingPredictedWaitTime;

                    // This retries every 15 seconds with no limit; for example, replies of -1, -1,
                    // 20 cause two waits and then set WaitTime to 20.
                    while (waitTime < 0)
                    {
                        waitTime = await Services.GetWaitTime(_survey.VisitorUId, 0);
                        if (waitTime < 0)
                            await Task.Delay(15000);
                    }

                    _survey.WaitTime = waitTime;

                    loading_label.Text = AppResources.PostSubmitPage_Finalizing;

                    await Task.Delay(1000);

                    save_visitor_activity.IsRunning = false;

                    PageNavigationServices.SetWaitPage(_survey);
                }
            }
            catch(Exception ex)
            {
                // Setting 0 instead of -1 lets the next run poll again.
                _survey.WaitTime = 0;
                HandleException(ex, "SaveSurveyAsync");
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
