/*
 * A page that lists the chosen complaints and collects yes/no answers to up to four follow-up
 * questions for each one. Each radio button handler passes its question slot and a "1" (yes) or
 * "0" (no) answer to OnRadioCheckedChanged. That method copies the answer to every complaint that
 * has a matching follow-up question, then works out again whether Next is enabled. Next saves the
 * answers into the shared survey and moves on to the following page. InitializeComponent must run
 * before the named controls are used, and AddedComplaints must be assigned before anything
 * enumerates it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using TalvaVio.CustomComponents;
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Types;
using TalvaVio.ViewModels;
using TalvaVioApi.Common.V1;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ComplaintPage4 : BasePage, INotifyPropertyChanged
    {
        /// <summary>
        /// Survey passed in by the caller; Next writes the complaint answers into it and hands the
        /// same instance to the following page.
        /// </summary>
        private Survey _survey = null;

        /// <summary>
        /// Bound list of complaints whose follow-up answers decide whether Next is enabled.
        /// </summary>
        public ObservableRangeCollection<ComplaintViewModel> AddedComplaints { get; set; }

        public ComplaintPage4(Survey survey, System.Collections.Generic.IEnumerable<ComplaintViewModel> complaints)
        {
            InitializeComponent();
            // progress_bar exists only after InitializeComponent has run, so this call has to come
            // second.
            progress_bar.Initialize();
            _survey = survey;
            // Assigned before SetIsNextButtonEnabled, which enumerates the collection.
            AddedComplaints = new ObservableRangeCollection<ComplaintViewModel>(complaints);
            SetIsNextButtonEnabled();
            // Bindings in the markup resolve against this page, so AddedComplaints and
            // IsNextButtonEnabled are read from here.
            BindingContext = this;
        }

        /// <summary>
        /// IsBusy is set right away on the calling thread, so the guard in the Next handler sees it
        /// at once. The indicator's visibility is updated on the main thread, and that call is not
        /// awaited.
        /// </summary>
        private void SetIndicator(bool isRunning)
        {
            IsBusy = isRunning;
            Device.InvokeOnMainThreadAsync(() =>
            {
                busyIndicator.IsVisible = isRunning;
                busyIndicator.IsRunning = isRunning;
            });
        }

        /// <summary>
        /// Next is enabled only if the list is non-empty and every complaint reports that its
        /// mandatory follow-ups are answered. For example, with three complaints where the second
        /// is unanswered, the result is false and the loop stops there. An empty list also gives
        /// false.
        /// </summary>
        private void SetIsNextButtonEnabled()
        {
            if (AddedComplaints.Any())
            {
                foreach (var addedComplaint in AddedComplaints)
                {
                    if (!addedComplaint.IsMandatoryFollowUpQuestionsAnswered)
                    {
                        IsNextButtonEnabled = false;
                        return;
                    }
                }
                IsNextButtonEnabled = true;
            }
            else
            {
                IsNextButtonEnabled = false;
            }
        }

        /// <summary>
        /// Taps are ignored while busy or disabled, so a double tap cannot push two pages; the
        /// finally block clears the indicator on both success and failure.
        /// </summary>
        private async void OnNextButtonClickedEvent(object sender, EventArgs e)
        {
            if (IsBusy == true || IsNextButtonEnabled == false)
                return;

            try
            {
                SetIndicator(true);
                // Answers are stored before navigation so the next page can read them from the
                // survey.
                _survey.SaveComplaintAnswers(AddedComplaints);
                _survey.IsChestPainSurveyTypeVisible = null;

                if (_survey.IsChestPainSurveyTypeVisible == true)
                {
                    try
                    {
                        var response = await Services.GetQuestions(SurveyType.ChestPain);
                        await Navigation.PushAsync(new TriagPages.SurveyPage(_survey, SurveyType.ChestPain, response.Questions));
                        return;
                    }
                    catch (Exception ex)
                    {
                        HandleException(ex, nameof(OnNextButtonClickedEvent));
                    }
                }

                await Navigation.PushAsync(new SeverityPage(_survey));
            }
            catch (Exception ex)
            {
                HandleException(ex, nameof(OnNextButtonClickedEvent));
            }
            finally
            {
                SetIndicator(false);
            }
        }

        /// <summary>
        /// Returns null when the sender is not a BindableObject or its binding context is not a
        /// ComplaintViewModel.
        /// </summary>
        private static ComplaintViewModel GetComplaintVm(object sender)
        {
            return (sender as BindableObject)?.BindingContext as ComplaintViewModel;
        }

        /// <summary>
        /// Only "1" counts as yes; any other answer marks no. Questions are matched across all
        /// complaints and all four slots by answer type and description. For example, a question
        /// shared by two complaints in slot 1 and slot 3 gets set in both. Null slots never match.
        /// </summary>
        private void SetFollowUpQuestionAnswer(string description, int answerTypeId, string answer)
        {
            bool isYes = answer == "1";

            foreach (var addedComplaint in AddedComplaints.Where(x => x.FollowUpQuestion1?.AnswerTypeId == answerTypeId && x.FollowUpQuestion1?.Description == description))
            {
                addedComplaint.FollowUpQuestion1.Answer = answer;
                addedComplaint.FollowUpQuestion1YesSelected = isYes;
                addedComplaint.FollowUpQuestion1NoSelected = !isYes;
            }

            foreach (var addedComplaint in AddedComplaints.Where(x => x.FollowUpQuestion2?.AnswerTypeId == answerTypeId && x.FollowUpQuestion2?.Description == description))
            {
                addedComplaint.FollowUpQuestion2.Answer = answer;
                addedComplaint.FollowUpQuestion2YesSelected = isYes;
                addedComplaint.FollowUpQuestion2NoSelected = !isYes;
            }

            foreach (var addedComplaint in AddedComplaints.Where(x => x.FollowUpQuestion3?.AnswerTypeId == answerTypeId && x.FollowUpQuestion3?.Description == description))
            {
                addedComplaint.FollowUpQuestion3.Answer = answer;
                addedComplaint.FollowUpQuestion3YesSelected = isYes;
                addedComplaint.FollowUpQuestion3NoSelected = !isYes;
            }

            foreach (var addedComplaint in AddedComplaints.Where(x => x.FollowUpQuestion4?.AnswerTypeId == answerTypeId && x.FollowUpQuestion4?.Description == description))
            {
                addedComplaint.FollowUpQuestion4.Answer = answer;
                addedComplaint.FollowUpQuestion4YesSelected = isYes;
                addedComplaint.FollowUpQuestion4NoSelected = !isYes;
            }
        }

        /// <summary>
        /// While false, any CheckedChanged raised during the propagation of answers is ignored.
        /// </summary>
        private bool _isOnRadioCheckedChangedEnabled = true;
        private bool _isNextButtonEnabled;

        /// <summary>
        /// PropertyChanged is raised only when the value actually changes.
        /// </summary>
        public bool IsNextButtonEnabled
        {
            get
            {
                return _isNextButtonEnabled;
            }
            set
            {
                if (_isNextButtonEnabled != value)
                {
                    _isNextButtonEnabled = value;
                    OnPropertyChanged(nameof(IsNextButtonEnabled));
                }
            }
        }

        /// <summary>
        /// The index, from 1 to 4, selects which follow-up question the radio belongs to. If the
        /// answer is already stored, the method returns before propagating anything.
        /// </summary>
        private void OnRadioCheckedChanged(object sender, int followUpQuestionIndex, string answer)
        {
            if (_isOnRadioCheckedChangedEnabled == false)
                return;

            var complaintVm = GetComplaintVm(sender);
            if (complaintVm == null)
                return;

            var followUpQuestion = complaintVm.GetFollowUpQuestion(followUpQuestionIndex);
            if (followUpQuestion.Answer == answer)
                return;

            _isOnRadioCheckedChangedEnabled = false;
                SetFollowUpQuestionAnswer(followUpQuestion.Description, followUpQuestion.AnswerTypeId, answer);
                SetIsNextButtonEnabled();
            _isOnRadioCheckedChangedEnabled = true;
        }

        /// <summary>
        /// Typing only re-evaluates whether Next is enabled; it does not propagate any answer.
        /// </summary>
        private void answerEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            SetIsNextButtonEnabled();
        }

        /// <summary>
        /// Each radio handler maps its button to a question slot and to "1" for yes or "0" for no.
        /// </summary>
        private void radio1Yes_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            OnRadioCheckedChanged(sender, 1, "1");
        }

        private void radio1No_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            OnRadioCheckedChanged(sender, 1, "0");
        }

        private void radio2Yes_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            OnRadioCheckedChanged(sender, 2, "1");
        }

        private void radio2No_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            OnRadioCheckedChanged(sender, 2, "0");
        }

        private void radio3Yes_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            OnRadioCheckedChanged(sender, 3, "1");
        }

        private void radio3No_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            OnRadioCheckedChanged(sender, 3, "0");
        }

        /// <summary>
        /// The slot 4 pair follows the same mapping as slots 1 to 3.
        /// </summary>
        private void radio4Yes_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            OnRadioCheckedChanged(sender, 4, "1");
        }

        private void radio4No_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            OnRadioCheckedChanged(sender, 4, "0");
        }
    }
}
