/*
 * Lets the user pick chronic conditions for a survey's medical-history answer, then passes the
 * survey on to the allergy page. Each time the page appears it loads the MedHist triage notes into
 * AllConditions and the shown Conditions, reusing instances already in AddedConditions so their
 * selection flags carry over. Search narrows Conditions from the full list. Checkbox, tap and undo
 * events all act on IsConditionSelected, and AddOrRemoveToAddedAndScroll brings AddedConditions in
 * line with that flag. One free-text entry under id 233 can be added alongside, and Next joins the
 * selected values into the survey answer.
 */
using TalvaVio.BindingConverters;
using TalvaVio.CustomComponents;
using TalvaVio.Extensions;
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Pages.TriagPages;
using TalvaVio.Resources;
using TalvaVio.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalvaVioApi.Common.V1;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChronicIllnessDescPageV2 : BasePage , System.ComponentModel.INotifyPropertyChanged
    {
        public new event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Survey passed in from the previous page; the answer is written into it and the same
        /// object goes on to AllergyPage.
        /// </summary>
        private Survey survey;
        /// <summary>
        /// One answer object built in the constructor and refilled on each Next, so repeated
        /// presses hand the same object to ReplaceSurveyAnswer.
        /// </summary>
        private SurveyAnswer response;

        /// <summary>
        /// Items currently shown in the list; a search replaces its contents with a subset of
        /// AllConditions.
        /// </summary>
        public ObservableRangeCollection<TriageNoteViewModel> Conditions { get; set; }
        /// <summary>
        /// Buffer that holds search results so they are fully materialized before Conditions is
        /// cleared.
        /// </summary>
        public ObservableRangeCollection<TriageNoteViewModel> ConditionsAfterSearch { get; set; }
        /// <summary>
        /// Selected conditions, holding the same instances as the lists plus the id 233 entry; the
        /// Next button needs at least one.
        /// </summary>
        public ObservableRangeCollection<TriageNoteViewModel> AddedConditions { get; set; }
        /// <summary>
        /// Full list from the last load, used to restore or re-filter Conditions.
        /// </summary>
        public ObservableRangeCollection<TriageNoteViewModel> AllConditions { get; set; }

        public ChronicIllnessDescPageV2(Survey data)
        {
            survey = data;
            // Collections and BindingContext are set before InitializeComponent so the XAML
            // bindings resolve against existing collections.
            Initialize();
            InitializeComponent();
            progress_bar.Initialize();
            response = new SurveyAnswer();
            response.Question = "ChronicIllnessDesc";
            response.SurveyQuestionId = SurveyIds.MedHistory;
            response.IsFollowUp = true;
            response.FollowUpTo = AppResources.SummaryPage_MedicalHistory;
        }

        protected override async void OnAppearing()
        {
            SetIndicator(true);
            try
            {
                // Reloads on every appearance, including a return from the next page.
                var serverResponse = await Services.GetTriageNotes("MedHist");
                
                Conditions?.Clear();
                AllConditions?.Clear();
                
                // Clears any leftover search text so the freshly loaded list is shown unfiltered.
                if (!string.IsNullOrEmpty(condition_search.Text))
                {
                    condition_search.Text = string.Empty;
                }

                var list = new ObservableRangeCollection<TriageNoteViewModel>();
                foreach (var item in serverResponse)
                {
                    // Reuses the already selected instance so its IsConditionSelected stays true
                    // and AddedConditions and the list share one object.
                    var selected = AddedConditions.FirstOrDefault(x => x.Id == item.Id);
                    if (selected != null)
                    {
                        list.Add(selected);
                    }
                    else
                    {
                        list.Add(new TriageNoteViewModel()
                        {
                            Id = item.Id,
                            Type = item.Type,
                            Value = item.Value
                        });
                    }
                }
                
                AllConditions.AddRange(list);
                Conditions.AddRange(list);               
                OnPropertyChanged(nameof(Conditions));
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
            // Only an emptied search box is handled here: it restores the full list; filtering
            // itself happens in TextChangedEvent.
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                Conditions.Clear();
                Conditions.AddRange(AllConditions);
            }
        }

        public void TextChangedEvent(object sender, EventArgs e)
        {
            try
            {
                SetIndicator(true);
                IEnumerable<TriageNoteViewModel> conditionsAfterSearched = new List<TriageNoteViewModel>();

                // If an earlier search already narrowed Conditions, it filters from AllConditions
                // instead, so a changed query is not limited to the previous results; either way
                // it filters the full set.
                if ((Conditions.Count() < AllConditions.Count()))
                {
                    conditionsAfterSearched = AllConditions
                    .Where(x => x.Value.ToLowerInvariant()
                    .Contains(condition_search.Text.RemoveSpecialsChars().ToLowerInvariant()));
                }
                else
                {
                    conditionsAfterSearched = Conditions
                    .Where(x => x.Value.ToLowerInvariant()
                    .Contains(condition_search.Text.RemoveSpecialsChars().ToLowerInvariant()));
                }

                // The lazy query may read Conditions, so it is enumerated into this buffer before
                // Conditions.Clear; otherwise it would yield nothing.
                ConditionsAfterSearch.Clear();
                ConditionsAfterSearch.AddRange(conditionsAfterSearched);

                Conditions.Clear();
                Conditions.AddRange(ConditionsAfterSearch);
               
                OnPropertyChanged(nameof(Conditions));
            }
            catch (Exception)
            {

            }
            finally
            {
                SetIndicator(false);
            }
        }

        public void OnAddButtonClickedEvent(object sender, EventArgs e)
        {

            // Runs only when the tap parameter is a TriageNoteViewModel; the matching item is
            // looked up by Id in the visible list, so an item a search has hidden is not toggled.
            if (((e as TappedEventArgs)?.Parameter as TriageNoteViewModel)?.Id is int conditionID)
            {
                var target = (BindingContext as ChronicIllnessDescPageV2)?.Conditions.FirstOrDefault(x => x.Id == conditionID);
                // Only the flag is flipped; adding or removing relies on the checkbox bound to it
                // raising CheckedChanged.
                if (target != null) target.IsConditionSelected = !target.IsConditionSelected;
            }
        }

        public async void OnUndoButtonClickedEvent(object sender, EventArgs e)
        {
            // Expects the sender to be a Button whose CommandParameter is the item to remove.
            var complaint = (TriageNoteViewModel)(sender as Button).CommandParameter;
            complaint.IsConditionSelected = false;
            // The typed-in entry (id 233) has no checkbox in the list, nor has an item that a search
            // hides, so these are removed here. Other items are removed when the checkbox bound to
            // the cleared flag raises CheckedChanged.
            if (complaint.Id == 233 || !Conditions.Contains(complaint))
            {
                AddOrRemoveToAddedAndScroll(complaint);
            }
        }

        private void CheckBox_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // Ignores checkbox changes while the page is busy (loading or filtering), so changes
            // raised then don't add, remove or show an alert.
            if (IsBusy) return;

            var selected = (TriageNoteViewModel)(sender as CheckBox).BindingContext;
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
                added_conditions.Margin = new Thickness(0);
            }
        }

        private void AddOrRemoveToAddedAndScroll(TriageNoteViewModel selected)
        {
            if (selected == null) return;
            // The direction follows the flag's current value, not the event: true adds, false
            // removes.
            bool wasAdded = selected.IsConditionSelected;

            if (wasAdded)
            {
                // Membership is checked by Id, so a repeated add or a remove of an absent item
                // returns before any alert or scroll.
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
                var targetToRemove = AddedConditions.FirstOrDefault(x => x.Id == selected.Id);
                if (targetToRemove != null)
                {
                    AddedConditions.Remove(targetToRemove);
                }
            }

            // The label, alert and scroll run on the main thread after the collection change; the
            // short delay lets the layout update before scrolling.
            Device.BeginInvokeOnMainThread(async () =>
            {
                OnAddedConditionsChanged();
                await DisplayAlert(string.Empty, wasAdded ? AppResources.ChronicIllnessDescPageV2_ConditionWasAdded : AppResources.ChronicIllnessDescPageV2_ConditionWasRemoved, AppResources.Ok);
                
                await Task.Delay(10);
                
                if (wasAdded)
                {
                    // An added item appears at the end of the added list, so it scrolls there;
                    // after a removal it scrolls back to the list.
                    await scroll_container.ScrollToAsync(added_conditions, ScrollToPosition.End, true);
                    
                }
                else
                {
                    await scroll_container.ScrollToAsync(complaint_stack, ScrollToPosition.Start, true);
                }

            });
        }

        public async void OnCantFindComplaintButtonClickedEvent(object sender, EventArgs e)
        {
            // Any earlier free-text entry prefills the prompt so it can be edited.
            string previousEntry = AddedConditions.FirstOrDefault(x => x.Id == 233)?.Value;
            string customConditionOnEntry = await DisplayPromptAsync(AppResources.ChronicIllnessDescPageV2_CustomCondition, AppResources.ChronicIllnessDescPageV2_PleaseEnterYourCondition, "OK", "Cancel", null, -1, null, previousEntry);
            if (!string.IsNullOrWhiteSpace(customConditionOnEntry))
            {
                // Semicolons and colons become commas, e.g. "asthma; gout" becomes "asthma, gout".
                customConditionOnEntry = customConditionOnEntry.Replace(";", ",").Replace(":", ",");

                // Input made only of commas and whitespace, e.g. " , ", is rejected.
                if (!string.IsNullOrWhiteSpace(customConditionOnEntry.Replace(",", string.Empty)))
                {
                    // At most one id 233 entry is kept: the old one is removed and the new one
                    // goes to the end of the list.
                    var target = AddedConditions.FirstOrDefault(x => x.Id == 233);
                    if (target != null)
                    {
                        AddedConditions.Remove(target);
                    }

                    AddedConditions.Add(new TriageNoteViewModel()
                    {
                        Id = 233,
                        Value = customConditionOnEntry,
                        Type = "MedHist",
                    });
                    OnAddedConditionsChanged();
                    await Task.Delay(10);
                    await scroll_container.ScrollToAsync(added_conditions, ScrollToPosition.End, true);
                }
            }
        }

        public async void OnNextButtonClickedEvent(object sender, EventArgs e)
        {
            // Nothing happens until at least one condition is selected.
            if (AddedConditions?.Count == 0)
            {
                return;
            }

            try
            {
                SetIndicator(true);
                // Two forms of the same selection, e.g. Asthma and Gout give "Asthma_Gout" and
                // "Asthma,Gout"; commas inside a free-text entry are kept.
                string answer = string.Join("_", AddedConditions.Select(x => x.Value));
                string appUIAnswer = string.Join(",", AddedConditions.Select(x => x.Value));
                response.Answer = answer;
                response.AppUIAnswer = appUIAnswer;
                response.ModifierAnswerId = (int)AvailableModifier.None;
                survey.ReplaceSurveyAnswer(response);
                await Navigation.PushAsync(new AllergyPage(survey));
            }
            catch (Exception)
            {

            }
            finally
            {
                SetIndicator(false);
            }
        }

        private void SetIndicator(bool isRunning)
        {
            // busyIndicator exists only after InitializeComponent, so earlier calls change
            // nothing, IsBusy included.
            if (busyIndicator == null)
                return;

            IsBusy = isRunning;
            busyIndicator.IsRunning = isRunning;
        }

        public new void Initialize()
        {
            Conditions = new ObservableRangeCollection<TriageNoteViewModel>();
            ConditionsAfterSearch = new ObservableRangeCollection<TriageNoteViewModel>();
            AddedConditions = new ObservableRangeCollection<TriageNoteViewModel>();
            AllConditions = new ObservableRangeCollection<TriageNoteViewModel>();
            // The page is its own binding source, which OnAddButtonClickedEvent relies on when it
            // casts BindingContext back to this page.
            BindingContext = this;
        }
    }
}
