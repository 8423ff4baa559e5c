/*
 * Lets the user pick allergies from a fetched list, search it, add one typed entry, and save the
 * picks as a follow-up survey answer before opening the medication page. OnAppearing fills
 * AllConditions (the full list) and Conditions (the shown list), reusing instances already in
 * AddedConditions so earlier picks stay ticked. A search rebuilds Conditions by filtering the full
 * list. Ticking a CheckBox, tapping an item and the minus button all lead into
 * AddOrRemoveToAddedAndScroll, which keeps AddedConditions free of duplicate Ids. Next joins
 * AddedConditions into the answer strings.
 */
using TalvaVio.BindingConverters;
using TalvaVio.Extensions;
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Resources;
using TalvaVio.Types;
using TalvaVioApi.Common.V1;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AllergiesDescPageV2 : BasePage, INotifyPropertyChanged
    {
        /// <summary>
        /// The list currently shown; a search replaces its contents with the filtered subset.
        /// </summary>
        public ObservableRangeCollection<TriageNoteViewModel> Conditions { get; set; }
        /// <summary>
        /// Staging buffer that holds each search result before it is copied into Conditions.
        /// </summary>
        public ObservableRangeCollection<TriageNoteViewModel> ConditionsAfterSearch { get; set; }
        /// <summary>
        /// The user's picks. OnAppearing never clears it, so picks survive leaving and returning to
        /// the page.
        /// </summary>
        public ObservableRangeCollection<TriageNoteViewModel> AddedConditions { get; set; }
        /// <summary>
        /// Full fetched list for the current appearance, used to restore or re-filter Conditions.
        /// </summary>
        public ObservableRangeCollection<TriageNoteViewModel> AllConditions { get; set; }
        Survey survey;
        SurveyAnswer response;
        public event PropertyChangedEventHandler PropertyChanged;




        /// <summary>
        /// Initialize runs before InitializeComponent so the collections and BindingContext already
        /// exist when the XAML is built. The response gets its fixed fields here; Answer and
        /// AppUIAnswer are filled only by OnNextButtonClickedEvent.
        /// </summary>
        public AllergiesDescPageV2(Survey data)
        {
            survey = data;
            Initialize();
            InitializeComponent();
            progress_bar.Initialize();
            response = new SurveyAnswer();
            response.Question = "AllergiesDesc";
            response.SurveyQuestionId = SurveyIds.Allergies;
            response.IsFollowUp = true;
            response.FollowUpTo = AppResources.SummaryPage_Allergies;
        }


        protected override async void OnAppearing()
        {
            // SetIndicator sets IsBusy, so CheckBox events raised while the list refills are
            // ignored by CheckBox_CheckedChanged.
            SetIndicator(true);
            try
            {
                var allergiesRaw = await Services.GetTriageNotes("Allergies");
                Conditions?.Clear();
                AllConditions?.Clear();
                // Clears leftover search text so it does not sit over the freshly loaded full
                // list.
                if (!string.IsNullOrEmpty(condition_search.Text))
                {
                    condition_search.Text = string.Empty;
                }

                var conditionsToAdd = new ObservableRangeCollection<TriageNoteViewModel>();
                foreach (var item in allergiesRaw)
                {
                    // Reusing the picked instance rather than a new one keeps its
                    // IsConditionSelected flag, so the item appears ticked again.
                    var model = AddedConditions.FirstOrDefault(x => x.Id == item.Id);
                    if (model != null)
                    {
                        conditionsToAdd.Add(model);
                        continue;
                    }
                    conditionsToAdd.Add(new TriageNoteViewModel { Id = item.Id, Type = item.Type, Value = item.Value });
                }
                AllConditions.AddRange(conditionsToAdd, NotifyCollectionChangedAction.Add);
                Conditions.AddRange(conditionsToAdd, NotifyCollectionChangedAction.Add);
                OnPropertyChanged(nameof(Conditions));

            }
            catch (Exception ex)
            {
                HandleException(ex, nameof(OnAppearing));
            }
            finally
            {
                SetIndicator(false);
            }
        }

        void condition_search_TextChanged(System.Object sender, TextChangedEventArgs e)
        {
            // Only an empty text is handled here. For example, after a search narrowed 20 items to
            // 3, clearing the box puts all 20 back.
            if(string.IsNullOrEmpty(e.NewTextValue))
            {
                Conditions.Clear();
                Conditions.AddRange(AllConditions, NotifyCollectionChangedAction.Add);
            }
        }
        public void TextChangedEvent(object sender, EventArgs e)
        {
            try
            {
                SetIndicator(true);
                var result = new List<TriageNoteViewModel>();
                // A shorter Conditions means an earlier search already narrowed it, so filtering
                // starts over from the full list. Otherwise Conditions holds every item, and both
                // sources give the same result.
                if (Conditions.Count() < AllConditions.Count())
                {
                    // Case-insensitive substring match. For example, the text "PEA" becomes "pea"
                    // and matches "Peanuts".
                    result = AllConditions.Where(x => x.Value.ToLowerInvariant().Contains(condition_search.Text.RemoveSpecialsChars().ToLowerInvariant())).ToList();
                }
                else
                {
                    result = Conditions.Where(x => x.Value.ToLowerInvariant().Contains(condition_search.Text.RemoveSpecialsChars().ToLowerInvariant())).ToList();
                }
                ConditionsAfterSearch.Clear();
                ConditionsAfterSearch.AddRange(result, NotifyCollectionChangedAction.Add);

                // Conditions is refilled from the buffer, not from the query, so clearing it
                // cannot affect the result being copied.
                Conditions.Clear();
                Conditions.AddRange(ConditionsAfterSearch, NotifyCollectionChangedAction.Add);
                OnPropertyChanged(nameof(Conditions));
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                SetIndicator(false);
            }
        }

        public void OnAddButtonClickedEvent(object sender, EventArgs e)
        {
            var tappedCondition = (e as Xamarin.Forms.TappedEventArgs)?.Parameter as TriageNoteViewModel;
            // BindingContext is this page (set in Initialize), so the lookup runs by Id over the
            // shown list. Flipping the flag changes the bound CheckBox, and the CheckBox handler
            // then does the add or remove.
            var item = (BindingContext as AllergiesDescPageV2)?.Conditions.FirstOrDefault(x => x.Id == tappedCondition?.Id);
            if (item != null)
            {
                item.IsConditionSelected = !item.IsConditionSelected;
            }

        }

        public async void OnUndoButtonClickedEvent(object sender, EventArgs e)
        {
            // The minus button carries its item as CommandParameter. For items shown in the list,
            // clearing IsConditionSelected unticks the bound CheckBox, whose handler does the
            // removal. Id 233 is the typed entry, which has no CheckBox, and an item that a search
            // hides has none on screen either, so these are removed here directly.
            var selected = (TriageNoteViewModel)((Button)sender).CommandParameter;
            selected.IsConditionSelected = false;
            if (selected.Id == 233 || !Conditions.Contains(selected))
            {
                AddOrRemoveToAddedAndScroll(selected);
            }
        }

        void CheckBox_CheckedChanged(object sender, Xamarin.Forms.CheckedChangedEventArgs e)
        {
            // Skips changes caused by the list refilling during a load or search, when IsBusy is
            // true, so rebinding ticked items does not add or remove them again.
            if (IsBusy == true)
                return;

            var selected = (TriageNoteViewModel)((CheckBox)sender).BindingContext;
            AddOrRemoveToAddedAndScroll(selected);
        }


        void OnAddedConditionsChanged()
        {
            // Shows the heading and a 15-unit bottom margin only while at least one pick exists.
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

        void AddOrRemoveToAddedAndScroll(TriageNoteViewModel selected)
        {
            if (selected == null)
                return;
            // The item's current flag decides the action: true adds it, false removes it.
            bool wasAdded = selected.IsConditionSelected;
            if (wasAdded)
            {
                // Returning early on a duplicate or a missing Id also skips the alert and scroll,
                // so the user is only told about real changes.
                if (AddedConditions.Any(x => x.Id == selected.Id))
                    return;
                AddedConditions.Add(selected);
            }
            else
            {
                if (!AddedConditions.Any(x => x.Id == selected.Id))
                    return;
                var toRemove = AddedConditions.FirstOrDefault(x => x.Id == selected.Id);
                if (toRemove != null)
                {
                    AddedConditions.Remove(toRemove);
                }
            }
            // The alert is awaited, so scrolling happens only after it is dismissed. After an add,
            // the view scrolls to the end of the added list; after a removal, it scrolls back to
            // the top of the complaint stack.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
            {
                OnAddedConditionsChanged();
                await DisplayAlert(string.Empty, wasAdded ? AppResources.AllergiesDescPageV2_AllergyWasAdded : AppResources.AllergiesDescPageV2_AllergyWasRemoved, AppResources.Ok);
                await Task.Delay(10);
                if (wasAdded)
                {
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
            // Id 233 marks the single typed entry. Its current text is passed as the prompt's
            // initial value so the user can edit it.
            var old = AddedConditions.FirstOrDefault(x => x.Id == 233)?.Value;
            var complaint = await DisplayPromptAsync(AppResources.AllergiesDescPageV2_CustomMedication, AppResources.AllergiesDescPageV2_PleaseEnterYourMedication, "OK", "Cancel", null, -1, null, old);
            if (!string.IsNullOrWhiteSpace(complaint))
            {
                // Semicolons and colons become commas. For example, "dust; pollen" becomes "dust,
                // pollen".
                complaint = complaint.Replace(";", ",").Replace(":", ",");
                // Text made only of separators, such as ";:" (which becomes ",,"), is ignored
                // after the commas are removed.
                if (!string.IsNullOrWhiteSpace(complaint.Replace(",", string.Empty)))
                {
                    var oldUserComplaint = AddedConditions.FirstOrDefault(x => x.Id == 233);
                    if (oldUserComplaint != null)
                    {
                        // Any earlier typed entry is replaced, so at most one item with Id 233
                        // exists.
                        AddedConditions.Remove(oldUserComplaint);
                    }
                    AddedConditions.Add(new TriageNoteViewModel { Id = 233, Value = complaint, Type = "Allergies" });
                    OnAddedConditionsChanged();
                    await Task.Delay(10);
                    await scroll_container.ScrollToAsync(added_conditions, ScrollToPosition.End, true);
                }
            }
        }

        public async void OnNextButtonClickedEvent(object sender, EventArgs e)
        {
            // Next does nothing until at least one allergy is picked.
            if(AddedConditions?.Count == 0)
            {
                return;
            }
            try
            {
                SetIndicator(true);
                // With picks "Peanuts" and "Dust", Answer is "Peanuts_Dust" and AppUIAnswer is
                // "Peanuts,Dust".
                var answer = string.Join("_", AddedConditions.Select(x => x.Value));
                string appUIAnswer = string.Join(",", AddedConditions.Select(x => x.Value));
                response.Answer = answer;
                response.AppUIAnswer = appUIAnswer;
                response.ModifierAnswerId = (int)AvailableModifier.None;
                // The survey's Allergy field gets the same underscore-joined string as the answer.
                survey.Allergy = new AllergyModel { Allergy = answer };
                survey.ReplaceSurveyAnswer(response);

                await Navigation.PushAsync(new TriagPages.MedicationPage(survey));
            }
            catch (Exception)
            {
              
            }
            finally
            {
                SetIndicator(false);
            }
        }
        void SetIndicator(bool isRunning)
        {
            // busyIndicator is created by InitializeComponent. When it is absent, IsBusy is left
            // unchanged as well, and the CheckBox guard reads IsBusy.
            if (busyIndicator == null)
                return;

            IsBusy = isRunning;
            busyIndicator.IsRunning = isRunning;
        }


        public void Initialize()
        {
            Conditions = new ObservableRangeCollection<TriageNoteViewModel>();
            ConditionsAfterSearch = new ObservableRangeCollection<TriageNoteViewModel>();
            AddedConditions = new ObservableRangeCollection<TriageNoteViewModel>();
            AllConditions = new ObservableRangeCollection<TriageNoteViewModel>();
            // OnAddButtonClickedEvent relies on BindingContext being this page to reach
            // Conditions.
            BindingContext = this;
        }
    }
}
