/*
 * Code-behind for a survey page that asks for the visitor's identified gender. It binds to itself
 * and offers a fixed list of radio options, plus a free-text value used when "Other" is chosen.
 * Selection changes and typing in the Other text decide whether Next is enabled. On submit, the
 * chosen value is written to the visitor and to a single reused answer record for question 36. The
 * page then pushes either the pregnancy page or the fever page.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using TalvaVio.Extensions;
using TalvaVio.Models;
using TalvaVio.Resources;
using TalvaVio.Types;
using TalvaVio.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IDGenderPage : BasePages.BasePage
    {
        private Survey _survey;
        /// <summary>
        /// Created once in the constructor, so every submit from this page instance fills and hands
        /// over the same answer object.
        /// </summary>
        private SurveyAnswer _Response;
        private bool _isNextButtonEnabled;
        private string _otherIDGenderValue;

        public bool IsNextButtonEnabled
        {
            get { return _isNextButtonEnabled; }
            set { SetProperty(ref _isNextButtonEnabled, value); }
        }

        public string OtherIDGenderValue
        {
            get { return _otherIDGenderValue; }
            set
            {
                SetProperty(ref _otherIDGenderValue, value);
                // This checks only the raw text, not whether Other is selected or what
                // RemoveSpecialsChars leaves. Submit therefore re-validates before saving.
                IsNextButtonEnabled = !string.IsNullOrWhiteSpace(value);
            }
        }

        public ObservableCollection<ListItemViewModel> Genders { get; }

        public IDGenderPage(Survey data)
        {
            _survey = data;
            InitializeComponent();

            progress_bar.Initialize();

            // Name is the localized label shown in the UI. Value is the fixed English string that
            // gets stored, so translations never change saved answers.
            Genders = new ObservableCollection<ListItemViewModel>
            {
                new ListItemViewModel {Name = AppResources.Female, Value = "Female"},
                new ListItemViewModel {Name = AppResources.Male, Value = "Male"},
                new ListItemViewModel {Name = AppResources.IDGenderPage_Agender, Value = "Agender"},
                new ListItemViewModel {Name = AppResources.IDGenderPage_GenderFluid, Value = "Gender Fluid"},
                new ListItemViewModel {Name = AppResources.IDGenderPage_Intersex, Value = "Intersex"},
                new ListItemViewModel {Name = AppResources.IDGenderPage_NonBinary, Value = "Non-Binary"},
                new ListItemViewModel {Name = AppResources.IDGenderPage_Other, Value = "Other"},
                new ListItemViewModel {Name = AppResources.IDGenderPage_TransgenderFemale, Value = "Transgender Female / Male-to-Female"},
                new ListItemViewModel {Name = AppResources.IDGenderPage_TransgenderMale, Value = "Transgender Male / Female-to-Male"},
                new ListItemViewModel {Name = AppResources.IDGenderPage_TwoSpirit, Value = "Two Spirit"},
                new ListItemViewModel {Name = AppResources.IDGenderPage_ChooseNotToDisclose, Value = "Choose not to disclose"},
            };

            _Response = new SurveyAnswer();
            _Response.IsFollowUp = false;
            _Response.Question = "Identified Gender";
            _Response.SurveyQuestionId = 36;           

            BindingContext = this;
        }

        private void OnRadioButtonCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // Selection changes are ignored while a submit is running, so the button state is not
            // recalculated mid-navigation.
            if (IsBusy)
            {
                return;
            }

            // Only the first selected item counts. With nothing selected, value is null and Next
            // ends up disabled.
            var value = Genders.FirstOrDefault(x => x.IsSelected)?.Value;

            // For Other, the typed text replaces the option value. Blank or missing text keeps
            // Next disabled even though a radio is checked.
            if (string.Compare(value, "Other", StringComparison.OrdinalIgnoreCase) == 0)
            {
                value = OtherIDGenderValue?.RemoveSpecialsChars();
            }

            IsNextButtonEnabled = !string.IsNullOrWhiteSpace(value);
        }

        async public void SubmitButtonClickedEvent(object sender, EventArgs e)
        {
            try
            {
                // Guards against double taps and against submitting while the button is disabled.
                if (IsBusy || !IsNextButtonEnabled)
                {
                    return;
                }

                IsBusy = true;

                var genderItem = Genders.FirstOrDefault(x => x.IsSelected);
                var gender = genderItem?.Name;
                var genderItemValue = genderItem?.Value;

                // For Other, both the stored answer and the UI answer become the cleaned typed
                // text instead of the option's Name and Value.
                if (string.Compare("Other", genderItemValue, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    var otheridGenderValue = OtherIDGenderValue?.RemoveSpecialsChars();
                    gender = otheridGenderValue;
                    genderItemValue = otheridGenderValue;
                }

                // The cleaned text can be blank even though the raw text enabled Next. In that
                // case the button is switched off and nothing is saved.
                if (string.IsNullOrWhiteSpace(genderItemValue))
                {
                    IsNextButtonEnabled = false;
                    return;
                }

                // The visitor gets a lowercased copy, while the answer keeps the original casing.
                // For example, "Non-Binary" is stored as "non-binary" on the visitor.
                _survey.Visitor.IDGender = genderItemValue.ToLower();
                _Response.Answer = genderItemValue;
                _Response.AppUIAnswer = gender;
                _Response.ModifierAnswerId = (int)AvailableModifier.None;

                _survey.ReplaceSurveyAnswer(_Response);

                // This branches on the visitor's Gender field, not on the IDGender just set, using
                // an exact, case-sensitive match on "female".
                if (_survey.Visitor.Gender == "female")
                    await Navigation.PushAsync(new PregnancyPage(_survey));
                else
                    await Navigation.PushAsync(new FeverPage(_survey));
            }
            finally
            {
                // Runs on the early returns and on exceptions too, so the page never stays busy.
                // It also runs only after PushAsync has finished.
                IsBusy = false;
            }
        }
    }
}
