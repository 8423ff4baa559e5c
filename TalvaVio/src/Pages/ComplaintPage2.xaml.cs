/*
 * Runs the second step of a complaint survey. It turns every complaint category's aliases into one
 * selectable list, and lets the user pick a single alias. It then saves the chosen alias name on
 * the survey and opens the next page with the matching category. The page is its own binding
 * context, so the list and the Next button bind to CategoryAliasesVm and IsNextButtonEnabled.
 * Checkbox changes update the button and warn about multiple picks, and Next checks again before
 * navigating.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using TalvaVio.Pages.BasePages;
using TalvaVio.Resources;
using TalvaVio.ViewModels;
using TalvaVioApi.Common.V1;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ComplaintPage2 : BasePage, INotifyPropertyChanged
    {
        private Models.Survey _survey;

        /// <summary>
        /// There is one entry per alias, and each keeps its parent category's Id so a selection can
        /// be mapped back to a category.
        /// </summary>
        public ObservableRangeCollection<CategoryAliasViewModel> CategoryAliasesVm { get; set; }
        private IEnumerable<ComplaintCategoryModel> _categories;
        private IEnumerable<ComplaintModel> _complaints;

        private bool _isNextButtonEnabled;

        public bool IsNextButtonEnabled
        {
            get => _isNextButtonEnabled;
            set
            {
                // Notifies only on a real change, so repeated checkbox events don't re-raise the
                // binding update.
                if (_isNextButtonEnabled != value)
                {
                    _isNextButtonEnabled = value;
                    OnPropertyChanged(nameof(IsNextButtonEnabled));
                }
            }
        }

        public ComplaintPage2(Models.Survey survey,
            IEnumerable<ComplaintCategoryModel> categories,
            IEnumerable<ComplaintModel> complaints)
        {
            InitializeComponent();
            progress_bar.Initialize();
            _survey = survey;
            _categories = categories;
            _complaints = complaints;
            // Fills the collection before BindingContext is set, because CategoryAliasesVm raises
            // no change notification of its own.
            Initialize();

            BindingContext = this;
        }

        private void SetIndicator(bool isRunning)
        {
            // IsBusy changes at once on the calling thread, while the indicator update is queued
            // to the main thread and not awaited.
            IsBusy = isRunning;
            Device.InvokeOnMainThreadAsync(() =>
            {
                busyIndicator.IsVisible = isRunning;
                busyIndicator.IsRunning = isRunning;
            });
        }

        private void Initialize()
        {
            CategoryAliasesVm = new ObservableRangeCollection<CategoryAliasViewModel>();
            // For example, categories with 2 and 3 aliases give 5 entries, kept in category order.
            foreach (var complaintCategory in _categories)
            {
                foreach (var categoryAlias in complaintCategory.CategoryAliases)
                {
                    CategoryAliasesVm.Add(new CategoryAliasViewModel()
                    {
                        Id = categoryAlias.Id,
                        Name = categoryAlias.Name,
                        CategoryId = complaintCategory.Id
                    });
                }
            }
        }

        private async Task<bool> ValidateAsync()
        {
            // A second selection is rejected rather than undone, so the alert appears but both
            // boxes stay checked.
            if (CategoryAliasesVm.Count(x => x.IsSelected) > 1)
            {
                await DisplayAlert(string.Empty,
                    AppResources.ComplaintPage2_SelectOnlyOneOption,
                    AppResources.Ok);
                return false;
            }

            return true;
        }


        private async void CheckBox_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // Enables Next as soon as anything is checked, even when the check below then warns
            // about multiple picks.
            IsNextButtonEnabled = CategoryAliasesVm.Any(x => x.IsSelected);
            await ValidateAsync();
        }

        private async void OnNextButtonClickedEvent(object sender, EventArgs e)
        {
            // IsBusy stops a second tap from starting another navigation while one is in progress.
            if (IsBusy || !IsNextButtonEnabled)
                return;
            if (!await ValidateAsync())
                return;
            try
            {
                SetIndicator(true);
                var selectedCategories = CategoryAliasesVm.Where(x => x.IsSelected);
                var selectedCategoriesId = selectedCategories.Select(x => x.CategoryId);
                // These LINQ queries are deferred, so they read the selections whenever they are
                // enumerated. With one alias selected, this yields its single parent category.
                var categories = _categories.Where(x => selectedCategoriesId.Contains(x.Id));
                _survey.SaveCategoriesComplaintAnswer(selectedCategories.Select(x => x.Name));

                await Navigation.PushAsync(new ComplaintPage3(_survey, categories, _complaints));
            }
            catch (Exception exception)
            {
                HandleException(exception, nameof(OnNextButtonClickedEvent));
            }
            finally
            {
                // Runs after success or failure, so IsBusy and the indicator are always reset and
                // Next can be used again.
                SetIndicator(false);
            }
        }
    }
}
