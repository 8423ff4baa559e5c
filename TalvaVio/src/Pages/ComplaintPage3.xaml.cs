/*
 * Lets the user pick reasons for a visit from complaint aliases grouped by category, then turns
 * the picks into complaint view models and moves the survey on. The constructor stores the survey,
 * categories and complaints, and builds the selectable alias list once. Each checkbox change
 * updates the Next button and checks the limit of two selections. Navigation is gated by IsBusy
 * and the same limit. It merges aliases that share a complaint, then goes to ComplaintPage4 if any
 * complaint has follow-up questions; otherwise it saves the answers on the survey and pushes
 * SeverityPage.
 */
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Pages.TriagPages;
using TalvaVio.Resources;
using TalvaVio.ViewModels;
using TalvaVioApi.Common.V1;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ComplaintPage3 : BasePage, INotifyPropertyChanged
    {
        /// <summary>
        /// Filled once by Initialize, before BindingContext is set, so bindings see the finished
        /// list even though this property raises no change notice.
        /// </summary>
        public ObservableRangeCollection<ComplaintAliasViewModel> ComplaintAliasesVm { get; set; }

        private bool _isNextButtonEnabled;
        /// <summary>
        /// Notifies only when the value actually changes, so repeated checkbox events with the same
        /// result cause no rebinding.
        /// </summary>
        public bool IsNextButtonEnabled
        {
            get { return _isNextButtonEnabled; }
            set
            {
                if (_isNextButtonEnabled != value)
                {
                    _isNextButtonEnabled = value;
                    OnPropertyChanged(nameof(IsNextButtonEnabled));
                }
            }
        }



        private Survey _survey;
        private IEnumerable<ComplaintCategoryModel> _categories;
        private IEnumerable<ComplaintModel> _complaints;

        public ComplaintPage3(Survey survey, IEnumerable<ComplaintCategoryModel> categories, IEnumerable<ComplaintModel> complaints)
        {
            InitializeComponent();

            progress_bar.Initialize();

            _survey = survey;
            _categories = categories;
            _complaints = complaints;

            // Must run before BindingContext is assigned, since ComplaintAliasesVm is created here
            // rather than raised through a property change.
            Initialize();

            BindingContext = this;
        }

        /// <summary>
        /// IsBusy changes at once on the calling thread, so the guard in NavigateToNextPageAsync
        /// sees it immediately; the visible spinner is updated on the main thread.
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
        /// Flattens every category's aliases into one list, keeping only aliases whose ComplaintId
        /// matches a supplied complaint. An alias listed under two categories appears twice.
        /// </summary>
        private void Initialize()
        {
            ComplaintAliasesVm = new ObservableRangeCollection<ComplaintAliasViewModel>();
            foreach (var c in _categories)
            {
                foreach (var ca in c.ComplaintAliases)
                {
                    var complaint = _complaints.FirstOrDefault(x => x.Id == ca.ComplaintId);
                    if (complaint != null)
                    {
                        var caVm = new ComplaintAliasViewModel
                        {
                            Id = ca.Id,
                            Name = ca.Name,
                            ComplaintId = ca.ComplaintId
                        };

                        ComplaintAliasesVm.Add(caVm);
                    }
                }
            }
        }

        private void SetIsNextButtonEnabled()
        {
            IsNextButtonEnabled = ComplaintAliasesVm.Any(x => x.IsSelected);
        }

        /// <summary>
        /// More than two selected aliases shows an alert and fails; for example three ticks fail,
        /// two pass. Zero selections pass here.
        /// </summary>
        private async Task<bool> ValidateAsync()
        {
            var complaintAliasesVmCount = ComplaintAliasesVm.Count(x => x.IsSelected);

            if (complaintAliasesVmCount > 2)
            {
                await DisplayAlert(string.Empty, AppResources.ComplaintPage3_ReasonsForVisitAreLimitedTo2Selections, AppResources.Ok);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs on every tick and untick, so a third tick raises the alert straight away, but the
        /// box stays checked.
        /// </summary>
        private async void CheckBox_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            SetIsNextButtonEnabled();

            await ValidateAsync();
        }

        /// <summary>
        /// Selected aliases are grouped by ComplaintId into one view model each. If aliases "A" and
        /// "B" both point to complaint 5, the result is a single entry with Name "A, B" and both
        /// alias ids.
        /// </summary>
        private async Task NavigateToNextPageAsync()
        {
            // Stops a second run while a navigation is already in progress.
            if (IsBusy)
            {
                return;
            }

            var isValid = await ValidateAsync();
            if (isValid == false)
            {
                return;
            }

            try
            {
                SetIndicator(true);

                var complaintAliasesVmFiltered = ComplaintAliasesVm.Where(x => x.IsSelected);

                List<ComplaintViewModel> complaintsVm = new List<ComplaintViewModel>();

                foreach (var complaintAliasVm in complaintAliasesVmFiltered)
                {
                    // Aliases whose complaint is no longer found are skipped silently.
                    var c = _complaints.FirstOrDefault(x => x.Id == complaintAliasVm.ComplaintId);

                    if (c != null)
                    {
                        var complaintVm = complaintsVm.FirstOrDefault(x => x.Id == complaintAliasVm.ComplaintId);
                        if (complaintVm == null)
                        {
                            // Most fields come from the complaint, but Name starts as the alias
                            // name, so the user sees their own wording.
                            complaintVm = new ComplaintViewModel
                            {
                                Id = c.Id,
                                CategoryId = c.CategoryId,
                                Name = complaintAliasVm.Name,
                                Description = c.Description,
                                EntryColor = Color.FromHex("#B8C1D1"),
                                Risk = c.CedisRiskTypeId,
                                RiskOrder = c.CedisRiskOrder,
                                FollowUpQuestion1 = c.FollowUpQuestion1,
                                FollowUpQuestion2 = c.FollowUpQuestion2,
                                FollowUpQuestion3 = c.FollowUpQuestion3,
                                FollowUpQuestion4 = c.FollowUpQuestion4,
                                IsComplaintChecked = true
                            };

                            if (!complaintVm.ComplaintAliasIds.Contains(complaintAliasVm.Id))
                            {
                                complaintVm.ComplaintAliasIds.Add(complaintAliasVm.Id);
                            }

                            // Each newly created view model gets its follow-up answers reset
                            // before it joins the list.
                            complaintVm.ResetFollowUpQuestionsAnswers();
                            complaintsVm.Add(complaintVm);
                        }
                        else
                        {
                            // Later aliases of the same complaint are appended to the name in
                            // selection order, separated by a comma.
                            complaintVm.Name = $"{complaintVm.Name}, {complaintAliasVm.Name}";
                            if (!complaintVm.ComplaintAliasIds.Contains(complaintAliasVm.Id))
                            {
                                complaintVm.ComplaintAliasIds.Add(complaintAliasVm.Id);
                            }
                        }
                    }
                }

                // If any merged complaint has follow-up questions, the whole list goes to
                // ComplaintPage4 and nothing is saved on the survey here.
                var complaintsVmWithFollowUp = complaintsVm.Any(x => x.FollowUpQuestionsExists);

                if (complaintsVmWithFollowUp)
                {
                    await Navigation.PushAsync(new ComplaintPage4(_survey, complaintsVm));
                }
                else
                {
                    // Without follow-ups, the answers are stored on the survey before the next
                    // page is pushed.
                    _survey.SaveComplaintAnswers(complaintsVm);

                    _survey.IsChestPainSurveyTypeVisible = null;

                    if (_survey.IsChestPainSurveyTypeVisible == true)
                    {
                        try
                        {
                            var response = await Services.GetQuestions(SurveyType.ChestPain);
                            await Navigation.PushAsync(new SurveyPage(_survey, SurveyType.ChestPain, response.Questions));
                            return;
                        }
                        catch (Exception ex)
                        {
                            HandleException(ex, nameof(NavigateToNextPageAsync));
                        }
                    }

                    // Reached after saving, and also when the chest pain question fetch above
                    // throws and is handled.
                    await Navigation.PushAsync(new SeverityPage(_survey));
                }
            }
            catch (Exception ex)
            {
                // Any failure while building or pushing is reported through HandleException;
                // finally still clears the busy state, including after the early return.
                HandleException(ex, nameof(NavigateToNextPageAsync));
            }
            finally
            {
                SetIndicator(false);
            }
        }

        #region Events

        /// <summary>
        /// Ignores clicks while nothing is selected, matching the bound enabled state.
        /// </summary>
        private async void OnNextButtonClickedEvent(object sender, EventArgs e)
        {
            if (IsNextButtonEnabled == false)
            {
                return;
            }

            await NavigateToNextPageAsync();
        }

        private async void OnCantFindComplaintButtonClickedEvent(object sender, EventArgs e)
        {
            // Has no enabled check, so it can run with no selections; the empty list then has no
            // follow-ups and goes through the save branch to the next page.
            await NavigateToNextPageAsync();
        }

        #endregion Events
    }
}
