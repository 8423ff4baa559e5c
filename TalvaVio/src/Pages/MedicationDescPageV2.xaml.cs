/*
 * Lets the user build a medication list for a survey: OnAppearing loads the "Meds" triage notes
 * into AllConditions (the full list) and Conditions (the rows currently shown). A search narrows
 * Conditions, and ticking rows or typing a custom entry collects choices in AddedConditions.
 * OnNextButtonClickedEvent joins those choices into the page's SurveyAnswer, stores it in the
 * survey and pushes HospitalNotePage. Initialize must run before InitializeComponent, because it
 * creates the collections and makes the page its own BindingContext. SetIndicator's IsBusy flag
 * stops checkbox events from changing the selection while the list is being loaded or filtered.
 */
using TalvaVio.Extensions;
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Resources;
using TalvaVio.Types;
using TalvaVioApi.Common.V1;
using Polly.Timeout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MedicationDescPageV2 : BasePage, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised only by the MedsHeight setter below.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The rows currently shown: the whole list, or the last search result.
        /// </summary>
        public ObservableRangeCollection<TriageNoteViewModel> Conditions { get; set; }
        /// <summary>
        /// Scratch buffer that TextChangedEvent uses to copy search results before Conditions is
        /// refilled.
        /// </summary>
        public ObservableRangeCollection<TriageNoteViewModel> ConditionsAfterSearch { get; set; }
        /// <summary>
        /// The user's picks, and at most one typed-in entry with Id 233; each Id appears at most
        /// once.
        /// </summary>
        public ObservableRangeCollection<TriageNoteViewModel> AddedConditions { get; set; }
        /// <summary>
        /// The full list from the last OnAppearing; searches that widen again are run against it.
        /// </summary>
        public ObservableRangeCollection<TriageNoteViewModel> AllConditions { get; set; }
        private int _addedConnditionsHeight;
        int _medsHeight;

        public int MedsHeight
        {
            get => _medsHeight;
            set
            {
                // An unchanged value raises nothing here, so the callers follow each assignment
                // with an explicit OnPropertyChanged call.
                if (_medsHeight != value)
                {
                    _medsHeight = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(nameof(MedsHeight)));
                    }
                }
            }
        }
        /// <summary>
        /// The survey passed in, handed on unchanged except for its answer and Allergy in
        /// OnNextButtonClickedEvent.
        /// </summary>
        Models.Survey survey;
        /// <summary>
        /// One answer object, built in the constructor and overwritten on each press of Next.
        /// </summary>
        SurveyAnswer response;

        public MedicationDescPageV2(Models.Survey data)
        {
            survey = data;
            // Runs before InitializeComponent so the XAML bindings find the collections and
            // BindingContext already set.
            Initialize();
            InitializeComponent();
            progress_bar.Initialize();

            response = new SurveyAnswer();
            response.Question = "MedicationDesc";
            response.SurveyQuestionId = SurveyIds.Medications;
            response.IsFollowUp = true;
            response.FollowUpTo = AppResources.SummaryPage_Medications;
        }

        protected override async void OnAppearing()
        {
            SetIndicator(true);
            try
            {
                // The AddedConditions lookup below runs in every OnAppearing, so it also applies
                // when the page appears again after navigating back.
                var conditionsData = await Services.GetTriageNotes("Meds");
                Conditions?.Clear();
                AllConditions?.Clear();
                if (!string.IsNullOrEmpty(condition_search.Text))
                {
                    condition_search.Text = string.Empty;
                }

                var data = new ObservableRangeCollection<TriageNoteViewModel>();

                foreach (var item in conditionsData)
                {
                    // The existing selected instance is reused rather than a new one built, so its
                    // IsConditionSelected state carries over to the refreshed list.
                    var conditionData = AddedConditions.FirstOrDefault(x => x.Id == item.Id);
                    if (conditionData != null)
                    {
                        data.Add(conditionData);
                    }
                    else
                    {
                        data.Add(new TriageNoteViewModel
                        {
                            Id = item.Id,
                            Type = item.Type,
                            Value = item.Value
                        });
                    }
                }
                AllConditions.AddRange(data, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
                Conditions.AddRange(data, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
                OnPropertyChanged(nameof(Conditions));
                // Resets to -1 instead of a count-based height; only search results get a height
                // of 50 per row.
                MedsHeight = -1;
                OnPropertyChanged(nameof(MedsHeight));
            }
            catch (Exception ex)
            {
                HandleException(ex, "OnAppearing");
            }
            finally
            {
                SetIndicator(false);
            }
        }

        private void condition_search_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only an emptied box is handled here, restoring the full list; non-empty text is
            // filtered in TextChangedEvent.
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                Conditions.Clear();
                Conditions.AddRange(AllConditions, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
                MedsHeight = -1;
                OnPropertyChanged(nameof(MedsHeight));
            }
        }

        public void TextChangedEvent(object sender, EventArgs e)
        {
            try
            {
                SetIndicator(true);
                IEnumerable<TriageNoteViewModel> searchResults = new List<TriageNoteViewModel>();
                // Fewer rows than the full list means a filter is already in place, so the full
                // list is searched and a changed query can find rows the last one hid.
                if (Conditions.Count() < AllConditions.Count())
                {
                    // Only the query is stripped with RemoveSpecialsChars; both sides are
                    // lower-cased, so "Ibu" matches "Ibuprofen".
                    searchResults = AllConditions.Where(x => x.Value.ToLowerInvariant().Contains(condition_search.Text.RemoveSpecialsChars().ToLowerInvariant()));
                }
                else
                {
                    searchResults = Conditions.Where(x => x.Value.ToLowerInvariant().Contains(condition_search.Text.RemoveSpecialsChars().ToLowerInvariant()));
                }

                // ConditionsAfterSearch buffers the results because searchResults is a lazy query
                // over Conditions in the else branch; clearing Conditions before copying would
                // empty the results.
                ConditionsAfterSearch.Clear();
                ConditionsAfterSearch.AddRange(searchResults, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
                Conditions.Clear();
                Conditions.AddRange(ConditionsAfterSearch, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
                OnPropertyChanged(nameof(Conditions));
                // Gives each result row 50, so 4 matches give 200 and no matches give 0.
                MedsHeight = Conditions.Count() * 50;
                OnPropertyChanged(nameof(MedsHeight));
            }
            catch (Exception) { }
            finally { SetIndicator(false); }
        }

        public void OnAddButtonClickedEvent(object sender, EventArgs e)
        {
            // Tapping toggles IsConditionSelected on the matching row; adding to AddedConditions
            // happens in AddOrRemoveToAddedAndScroll, reached from CheckBox_CheckedChanged.
            var conditionID = ((e as TappedEventArgs)?.Parameter as TriageNoteViewModel)?.Id;
            // BindingContext is this page, set in Initialize; a missing parameter or an Id not
            // among the shown rows finds nothing and returns.
            var tapped = (BindingContext as MedicationDescPageV2)?.Conditions.FirstOrDefault(x => x.Id == conditionID);
            if (tapped == null)
            {
                return;
            }

            tapped.IsConditionSelected = !tapped.IsConditionSelected;
        }

        public async void OnUndoButtonClickedEvent(object sender, EventArgs e)
        {
            TriageNoteViewModel selected = (TriageNoteViewModel)((Button)sender).CommandParameter;
            // Cleared first so that AddOrRemoveToAddedAndScroll takes its remove branch.
            selected.IsConditionSelected = false;
            // The typed-in entry (Id 233) has no row in the list and no CheckBox, nor has an entry
            // that a search hides, so this branch removes them; other entries are removed when
            // their CheckBox is unticked.
            if (selected.Id == 233 || !Conditions.Contains(selected))
            {
                AddOrRemoveToAddedAndScroll(selected);
            }
        }

        private void CheckBox_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // Skips changes that arrive while SetIndicator(true) is active, so loading or
            // filtering does not add or remove entries or show alerts.
            if (IsBusy)
            {
                return;
            }

            TriageNoteViewModel selected = (TriageNoteViewModel)((CheckBox)sender).BindingContext;

            AddOrRemoveToAddedAndScroll(selected);
        }

        private void OnAddedConditionsChanged()
        {
            if (AddedConditions.Any())
            {
                added_condition_label.IsVisible = true;
                added_conditions.Margin = new Thickness(0, 0, 0, 15);
            }
            else
            {
                added_condition_label.IsVisible = false;
                added_conditions.Margin = new Thickness(0, 0, 0, 0);
            }
        }

        private void AddOrRemoveToAddedAndScroll(TriageNoteViewModel selected)
        {
            if (selected == null)
            {
                return;
            }

            // The flag decides the direction: set means add, cleared means remove.
            var added = selected.IsConditionSelected;
            if (added)
            {
                // Duplicates are matched by Id, so a second add of the same Id does nothing and
                // raises no alert.
                if (AddedConditions.Any(x => x.Id == selected.Id))
                {
                    return;
                }
                AddedConditions.Add(selected);
            }
            else
            {
                if (!AddedConditions.Any(x => x.Id == selected.Id))
                {
                    return;
                }

                // Removal looks up by Id, not by reference, so an instance other than the one
                // stored still removes the stored entry.
                var toRemove = AddedConditions.FirstOrDefault(x => x.Id == selected.Id);
                if (toRemove != null)
                {
                    AddedConditions.Remove(toRemove);
                }
            }

            // The label, margin, alert and scroll run on the main thread; the scroll waits until
            // the alert is dismissed and 10 ms more.
            Device.BeginInvokeOnMainThread(async () =>
            {
                OnAddedConditionsChanged();
                await DisplayAlert(string.Empty, added ? AppResources.MedicationDescPageV2_MedicationWasAdded : AppResources.MedicationDescPageV2_MedicationWasRemoved, AppResources.Ok);
                await Task.Delay(10);
                if (added)
                {
                    await scroll_container.ScrollToAsync(added_conditions, ScrollToPosition.MakeVisible, animated: true);
                }
                else
                {
                    await scroll_container.ScrollToAsync(complaint_stack, ScrollToPosition.Start, animated: true);
                }
            });
        }
        public async void OnCantFindComplaintButtonClickedEvent(object sender, EventArgs e)
        {
            var previousEntry = AddedConditions.FirstOrDefault(x => x.Id == 233)?.Value;
            // Pre-fills the prompt with the earlier typed entry, if one exists; maxLength -1 sets
            // no length limit.
            var userValue = await DisplayPromptAsync(AppResources.MedicationDescPageV2_CustomMedication, AppResources.MedicationDescPageV2_PleaseEnterYourMedication, "OK", "Cancel", null, -1, null, previousEntry);
            if (!string.IsNullOrWhiteSpace(userValue))
            {
                // Semicolons and colons become commas, so "a;b:c" is stored as "a,b,c".
                userValue = userValue.Replace(";", ",").Replace(":", ",");
                // Input made only of separators is dropped: ";;" becomes ",," and then empty, so
                // nothing is added.
                if (!string.IsNullOrWhiteSpace(userValue.Replace(",", string.Empty)))
                {
                    // Any earlier typed entry is replaced, so there is at most one entry with Id
                    // 233.
                    var item = AddedConditions.FirstOrDefault(x => x.Id == 233);
                    if (item != null)
                    {
                        AddedConditions.Remove(item);
                    }
                    AddedConditions.Add(new TriageNoteViewModel { Id = 233, Value = userValue, Type = "Meds" });
                    OnAddedConditionsChanged();
                    await Task.Delay(10);
                    await scroll_container.ScrollToAsync(added_conditions, ScrollToPosition.MakeVisible, animated: true);
                }
            }
        }

        public async void OnNextButtonClickedEvent(object sender, EventArgs e)
        {
            // Does nothing while no entry has been picked.
            if (AddedConditions?.Count == 0)
            {
                return;
            }

            try
            {
                SetIndicator(true);
                // ["Aspirin","Ibuprofen"] gives Answer "Aspirin_Ibuprofen" and AppUIAnswer
                // "Aspirin,Ibuprofen".
                response.Answer = string.Join("_", AddedConditions.Select(x => x.Value));
                response.AppUIAnswer = string.Join(",", AddedConditions.Select(x => x.Value));

                response.ModifierAnswerId = (int)AvailableModifier.None;
                // The underscore-joined Answer is also stored as the survey's Allergy value.
                survey.Allergy = new AllergyModel() { Allergy = response.Answer };
                survey.ReplaceSurveyAnswer(response);

                await Navigation.PushAsync(new HospitalNotePage(survey));
            }
            catch (Exception) { }
            finally { SetIndicator(false); }
        }

        void SetIndicator(bool isRunning)
        {
            // Without the indicator control, IsBusy is left unchanged too.
            if (busyIndicator == null) { return; }
            IsBusy = isRunning;
            busyIndicator.IsRunning = isRunning;
        }


        /// <summary>
        /// Creates the four collections and makes the page its own BindingContext; the constructor
        /// calls it before InitializeComponent.
        /// </summary>
        public void Initialize()
        {
            Conditions = new ObservableRangeCollection<TriageNoteViewModel>();
            ConditionsAfterSearch = new ObservableRangeCollection<TriageNoteViewModel>();
            AddedConditions = new ObservableRangeCollection<TriageNoteViewModel>();
            AllConditions = new ObservableRangeCollection<TriageNoteViewModel>();
            BindingContext = this;
        }
    }
}
