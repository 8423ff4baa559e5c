/*
 * Shows one step of a hospital-configured personal details form, checks the entries and copies
 * them onto the survey's visitor before moving on. Hospital config entries whose keys start with
 * "Step" each hold a JSON list of field names and required flags, and the page index picks the
 * entry that LoadFields uses to show or hide the field view models. On step 0 the visitor is
 * replaced and the config is fetched in the background if needed; the progress bar and fields are
 * then set up on the main thread. On later steps the fields are loaded at once and filled back
 * from the visitor. Next fills the visitor, runs validation (including a remote health card
 * check), fills again, then pushes this page for the next step, or after the last step an
 * under-age or consent page chosen by survey age.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using TalvaVio.CustomComponents;
using TalvaVio.Extensions;
using TalvaVio.Pages.BasePages;
using TalvaVio.Resources;
using TalvaVio.Types;
using TalvaVio.ViewModels;
using TalvaVioApi.Common.V1;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.RegistrationPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PersonalRegistrationPage : BasePage
    {
        /// <summary>
        /// The same survey object is passed to every page in the chain, so each step writes into
        /// one shared Visitor.
        /// </summary>
        private readonly Models.Survey _survey;
        /// <summary>
        /// Config entries in config order; element i lists the fields for step i. Null while no
        /// config is loaded, and LoadHospitalConfigListAsync assigns it later from a background
        /// task.
        /// </summary>
        private List<KeyValueModel> _registrationConfigList;
        private readonly int _registrationConfigListIndex;
        /// <summary>
        /// Stays false until LoadFields has set field visibility, and NextButtonClickedEvent
        /// ignores taps until then.
        /// </summary>
        private bool _isNextButtonEnabled;
        /// <summary>
        /// Set to true at the start of each validation pass and cleared by any failing field check,
        /// so it reflects only the latest pass.
        /// </summary>
        private bool _isValid;
        /// <summary>
        /// Lets InitializeProgressBar do its work only once, since step 0 calls it from the
        /// constructor and again after the config loads.
        /// </summary>
        private bool _progressBarIsInitialized;

        public PersonalRegistrationPage(Models.Survey data, int registrationConfigIndex = 0)
        {
            _survey = data;
            // Null when the config has not been fetched yet; on step 0 LoadHospitalConfigListAsync
            // fills it in later.
            _registrationConfigList =
              Survey.HospitalConfig?.Where(x => x.Key.StartsWith("Step"))?.ToList();
            _registrationConfigListIndex = registrationConfigIndex;
            InitializeComponent();
            BindingContext = this;
            // Sets up the bar now when the config is already present; with no config yet it
            // returns early and step 0 calls it again after loading.
            InitializeProgressBar();

            // Step 0 starts a new visitor, which drops values from any earlier pass through the
            // chain. Later steps keep the shared visitor and restore whatever it already holds for
            // this step's fields.
            if (registrationConfigIndex == 0)
            {
                _survey.Visitor = new VisitorModel();
                // The config fetch is awaited on the thread pool so the constructor returns at
                // once; the view-bound updates below are marshalled back to the main thread.
                Task.Run(async () =>
                {
                    await LoadHospitalConfigListAsync();

                    // A no-op when the constructor's call already set up the bar, because of the
                    // initialized flag.
                    Device.BeginInvokeOnMainThread(InitializeProgressBar);

                    // The fields and Next are bound to the view, so they change on the main thread.
                    Device.BeginInvokeOnMainThread(LoadFields);
                });
            }
            else
            {
                // LoadFields must run first because LoadFromVisitor only writes into fields that
                // are visible.
                LoadFields();
                LoadFromVisitor();
            }
        }

        private void InitializeProgressBar()
        {
            // Later calls return here, as do calls made while there is no config list, so the bar
            // waits for the list.
            if (_progressBarIsInitialized || _registrationConfigList == null)
            {
                return;
            }
            _progressBarIsInitialized = true;

            var count = _registrationConfigList.Count;

            // One extra part is added when EMRTypeId is 2, and that part also counts as active.
            // Example: 3 steps with EMRTypeId 2 gives parts {15, 20, 20, 20}, and on step index 1
            // the active count is 1 + 1 + 1 = 3.
            if (_survey.Hospital.EMRTypeId == 2)
            {
                count++;
            }
            var sectionParts = new int[count];
            for (int i = 0; i < sectionParts.Length; i++)
            {
                // The first part has weight 15 and each later part 20.
                sectionParts[i] = i == 0 ? 15 : 20;
            }

            // Replaces the Registration entry of SectionPartDefinitions before Initialize runs, so
            // the bar is built from the new parts.
            ProgressBarView.SectionPartDefinitions[ProgressBarSection.Registration] = sectionParts;
            progress_bar.ActiveSectionPartsCount = _registrationConfigListIndex + 1;

            if (_survey.Hospital.EMRTypeId == 2)
            {
                progress_bar.ActiveSectionPartsCount += 1;
            }
            progress_bar.Initialize();
        }

        #region PROPERTIES
        /// <summary>
        /// The field view models below start with title, placeholder and keyboard only; LoadFields
        /// sets IsVisible and IsRequired from the step's config.
        /// </summary>
        private RegistrationFieldViewModel _firstNameField = new RegistrationFieldViewModel
        {
            Title = AppResources.PersonalRegistrationPage_FirstName,
            Placeholder = AppResources.PersonalRegistrationPage_FirstNamePlaceholder,
            Keyboard = Keyboard.Text
        };

        public RegistrationFieldViewModel FirstNameField
        {
            get { return _firstNameField; }
            set { SetProperty(ref _firstNameField, value); }
        }

        private RegistrationFieldViewModel _lastNameField = new RegistrationFieldViewModel
        {
            Title = AppResources.PersonalRegistrationPage_LastName,
            Placeholder = AppResources.PersonalRegistrationPage_LastNamePlaceholder,
            Keyboard = Keyboard.Text
        };

        public RegistrationFieldViewModel LastNameField
        {
            get { return _lastNameField; }
            set { SetProperty(ref _lastNameField, value); }
        }

        private RegistrationFieldViewModel _phoneField = new RegistrationFieldViewModel
        {
            Title = AppResources.PersonalRegistrationPage_Phone,
            Placeholder = AppResources.PersonalRegistrationPage_PhonePlaceholder,
            Keyboard = Keyboard.Telephone
        };

        public RegistrationFieldViewModel PhoneField
        {
            get { return _phoneField; }
            set { SetProperty(ref _phoneField, value); }
        }

        private RegistrationFieldViewModel _addressField = new RegistrationFieldViewModel
        {
            Title = AppResources.PersonalRegistrationPage_Address,
            Placeholder = AppResources.PersonalRegistrationPage_AddressPlaceholder,
        };

        public RegistrationFieldViewModel AddressField
        {
            get { return _addressField; }
            set { SetProperty(ref _addressField, value); }
        }

        /// <summary>
        /// Its Value is not typed in directly. ValidateFieldsAsync copies it from the two postal
        /// code entries.
        /// </summary>
        private RegistrationFieldViewModel _postalCodeField = new RegistrationFieldViewModel
        {
            Title = AppResources.PersonalRegistrationPage_PostalCode,
        };

        public RegistrationFieldViewModel PostalCodeField
        {
            get { return _postalCodeField; }
            set { SetProperty(ref _postalCodeField, value); }
        }

        /// <summary>
        /// Its Value is set from the three date entries in ValidateFieldsAsync, and the visitor's
        /// birth date comes from those entries, not from this Value.
        /// </summary>
        private RegistrationFieldViewModel _dobField = new RegistrationFieldViewModel
        {
            Title = AppResources.PersonalRegistrationPage_DateofBirth,
        };

        public RegistrationFieldViewModel DobField
        {
            get { return _dobField; }
            set { SetProperty(ref _dobField, value); }
        }

        private RegistrationFieldViewModel _emailField = new RegistrationFieldViewModel
        {
            Title = AppResources.PersonalRegistrationPage_Email,
            Placeholder = AppResources.PersonalRegistrationPage_EmailPlaceholder,
            Keyboard = Keyboard.Email
        };

        public RegistrationFieldViewModel EmailField
        {
            get { return _emailField; }
            set { SetProperty(ref _emailField, value); }
        }

        private RegistrationFieldViewModel _emergencyContactFirstNameField = new RegistrationFieldViewModel
        {
            Title = AppResources.PersonalRegistrationPage_EmergencyContactFirstName,
            Placeholder = AppResources.PersonalRegistrationPage_EmergencyContactFirstNamePlaceholder
        };

        public RegistrationFieldViewModel EmergencyContactFirstNameField
        {
            get { return _emergencyContactFirstNameField; }
            set { SetProperty(ref _emergencyContactFirstNameField, value); }
        }

        private RegistrationFieldViewModel _emergencyContactLastNameField = new RegistrationFieldViewModel
        {
            Title = AppResources.PersonalRegistrationPage_EmergencyContactLastName,
            Placeholder = AppResources.PersonalRegistrationPage_EmergencyContactLastNamePlaceholder
        };

        public RegistrationFieldViewModel EmergencyContactLastNameField
        {
            get { return _emergencyContactLastNameField; }
            set { SetProperty(ref _emergencyContactLastNameField, value); }
        }

        private RegistrationFieldViewModel _emergencyContactPhoneField = new RegistrationFieldViewModel
        {
            Title = AppResources.PersonalRegistrationPage_EmergencyContactPhone,
            Placeholder = AppResources.PersonalRegistrationPage_EmergencyContactPhonePlaceholder,
            Keyboard = Keyboard.Telephone
        };

        public RegistrationFieldViewModel EmergencyContactPhoneField
        {
            get { return _emergencyContactPhoneField; }
            set { SetProperty(ref _emergencyContactPhoneField, value); }
        }

        private RegistrationFieldViewModel _emergencyContactEmailField = new RegistrationFieldViewModel
        {
            Title = AppResources.PersonalRegistrationPage_EmergencyContactEmail,
            Placeholder = AppResources.PersonalRegistrationPage_EmergencyContactEmailPlaceholder,
            Keyboard = Keyboard.Email
        };

        public RegistrationFieldViewModel EmergencyContactEmailField
        {
            get { return _emergencyContactEmailField; }
            set { SetProperty(ref _emergencyContactEmailField, value); }
        }

        private RegistrationFieldViewModel _familyPhysicianField = new RegistrationFieldViewModel
        {
            Title = AppResources.PersonalRegistrationPage_FamilyPhysician,
            Placeholder = AppResources.PersonalRegistrationPage_FamilyPhysicianPlaceholder
        };

        public RegistrationFieldViewModel FamilyPhysicianField
        {
            get { return _familyPhysicianField; }
            set { SetProperty(ref _familyPhysicianField, value); }
        }

        /// <summary>
        /// The health card is read from the four card entries through HealthCard, not from this
        /// field's Value; the field only drives visibility, the required flag and the error.
        /// </summary>
        private RegistrationFieldViewModel _ohipField = new RegistrationFieldViewModel
        {
            Title = AppResources.PersonalRegistrationPage_HealthCardNumber
        };

        public RegistrationFieldViewModel OhipField
        {
            get { return _ohipField; }
            set { SetProperty(ref _ohipField, value); }
        }

        public bool IsNextButtonEnabled
        {
            get { return _isNextButtonEnabled; }
            set { SetProperty(ref _isNextButtonEnabled, value); }
        }

        public bool IsValid
        {
            get { return _isValid; }
            set { SetProperty(ref _isValid, value); }
        }

        /// <summary>
        /// Joins year, month and day with dashes, for example "1990", "3", "7" gives "1990-3-7".
        /// With all entries empty it gives "--", which the DOB empty check treats as empty once the
        /// dashes are removed.
        /// </summary>
        public string Dob => $"{dob_year_entry.Text}-{dob_month_entry.Text}-{dob_day_entry.Text}";

        /// <summary>
        /// A null part becomes empty in the interpolation, so "k1a" and "0b1" give "K1A0B1" and
        /// "k1a" alone gives "K1A".
        /// </summary>
        public string PostalCode => $"{postal_code_entry_1.Text?.ToUpper()}{postal_code_entry_2.Text?.ToUpper()}";

        /// <summary>
        /// Only the last part is upper-cased; "1234", "567", "890", "ab" give "1234567890AB".
        /// </summary>
        public string HealthCard => $"{card_1.Text}{card_2.Text}{card_3.Text}{card_4.Text?.ToUpper()}";
        #endregion

        #region XAML EVENTS
        private void phone_changed(object sender, TextChangedEventArgs e)
        {
            Entry entry = (Entry)sender;
            // Blank text is allowed so the entry can be cleared.
            if (string.IsNullOrWhiteSpace(entry.Text))
            {
                return;
            }

            // Check if text is number
            if (!long.TryParse(entry.Text, out _))
            {
                // Setting Text raises this handler again with the old value, which parses or is
                // blank, so the second pass changes nothing.
                entry.Text = e.OldTextValue ?? string.Empty;
            }
        }

        // Postal code 1
        private void postal_code_changed_1(object sender, TextChangedEventArgs e)
        {
            // A blank entry returns here, so clearing it neither reverts nor moves focus.
            if (string.IsNullOrWhiteSpace(postal_code_entry_1.Text))
            {
                return;
            }

            // Check if text is special case
            if (Regex.IsMatch(postal_code_entry_1.Text, "[^a-zA-Z0-9]"))
            {
                // The return skips the length check, so a rejected character never moves focus on.
                postal_code_entry_1.Text = e.OldTextValue ?? string.Empty;
                return;
            }

            // Check if maximum length. If true, focus on next entry
            if (postal_code_entry_1.MaxLength == postal_code_entry_1.Text.Length)
            {
                postal_code_entry_2.Focus();
            }
        }

        // Postal code 2
        private void postal_code_changed_2(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(postal_code_entry_2.Text))
            {
                return;
            }

            // Check if text is special case
            if (Regex.IsMatch(postal_code_entry_2.Text, "[^a-zA-Z0-9]"))
            {
                // The second entry has no next entry, so it only rejects characters.
                postal_code_entry_2.Text = e.OldTextValue ?? string.Empty;
            }
        }

        // DoB year
        private void dob_year_changed(object sender, TextChangedEventArgs e)
        {
            // Blank text returns early so the entry can be cleared.
            if (string.IsNullOrWhiteSpace(dob_year_entry.Text))
            {
                return;
            }

            // Check if text is number
            if (!int.TryParse(dob_year_entry.Text, out _))
            {
                // Restoring the old text raises this handler again, and that pass ends early
                // because the old text parses or is blank.
                dob_year_entry.Text = e.OldTextValue ?? string.Empty;
                return;
            }

            // A full year moves focus to the month entry, and a full month moves it to the day
            // entry.
            if (dob_year_entry.MaxLength == dob_year_entry.Text.Length)
            {
                dob_month_entry.Focus();
            }
        }

        // DoB month
        private void dob_month_changed(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(dob_month_entry.Text))
            {
                return;
            }

            // Check if text is number
            if (!int.TryParse(dob_month_entry.Text, out _))
            {
                dob_month_entry.Text = e.OldTextValue ?? string.Empty;
                return;
            }

            if (dob_month_entry.MaxLength == dob_month_entry.Text.Length)
            {
                dob_day_entry.Focus();
            }
        }

        // DoB day
        private void dob_day_changed(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(dob_day_entry.Text))
            {
                return;
            }

            // Check if text is number
            if (!int.TryParse(dob_day_entry.Text, out _))
            {
                // The day entry is last, so it does not move focus.
                dob_day_entry.Text = e.OldTextValue ?? string.Empty;
            }
        }

        // DoB Entry Lost Focus
        private void dob_unfocused(object sender, FocusEventArgs e)
        {
            // Runs on focus loss for the date entries and pads a numeric value shorter than
            // MaxLength with leading zeros, for example "990" with MaxLength 4 becomes "0990".
            // Non-numeric or blank text is left unchanged.
            if ((sender is Entry entry) == false)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(entry.Text))
            {
                return;
            }

            if (int.TryParse(entry.Text, out var intEntryText))
            {
                if (entry.MaxLength != entry.Text.Length)
                {
                    // Ensure 2-digit number fills both-digit places should value be 1-digit (i.e. '3' should be '03'
                    entry.Text = intEntryText.ToString("D" + entry.MaxLength.ToString());
                }
            }
        }

        // Health Card Entry 1
        private void card_1_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Unlike the other handlers, a non-number drops only the last character. Setting Text
            // fires this handler again, so pasted "1a2b" becomes "1a2", then "1a", then "1".
            if (string.IsNullOrEmpty(card_1.Text))
            {
                return;
            }

            // Check if text is number
            if (!int.TryParse(card_1.Text, out _))
            {
                card_1.Text = card_1.Text.Substring(0, card_1.Text.Length - 1);
                return;
            }

            // Moves focus to the next card entry at MaxLength; the same pattern runs through
            // entries 2 and 3.
            if (card_1.MaxLength == card_1.Text.Length)
            {
                card_2.Focus();
            }
        }

        // Health Card Entry 2
        private void card_2_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(card_2.Text))
            {
                return;
            }

            // Check if text is number
            if (!int.TryParse(card_2.Text, out _))
            {
                card_2.Text = card_2.Text.Substring(0, card_2.Text.Length - 1);
                return;
            }

            if (card_2.MaxLength == card_2.Text.Length)
            {
                card_3.Focus();
            }
        }

        // Health Card Entry 3
        private void card_3_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(card_3.Text))
            {
                return;
            }

            // Check if text is number
            if (!int.TryParse(card_3.Text, out _))
            {
                card_3.Text = card_3.Text.Substring(0, card_3.Text.Length - 1);
                return;
            }

            if (card_3.MaxLength == card_3.Text.Length)
            {
                card_4.Focus();
            }
        }

        // Health Card Entry 4
        private void card_4_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The fourth part keeps letters only, for example "a1" becomes "a"; upper-casing
            // happens later in HealthCard.
            if (string.IsNullOrEmpty(card_4.Text))
            {
                return;
            }

            // Check if text has special characters and replace
            Regex regex = new Regex(@"[^a-zA-Z]");
            var cleaned = regex.Replace(card_4.Text, "");
            // Text is only set when something was removed, because setting it raises this handler
            // again.
            if (cleaned != card_4.Text)
            {
                card_4.Text = cleaned;
            }
        }
        #endregion

        #region Helper Methods
        // Fill visitor model
        private void FillVisitor()
        {
            // Copies visible fields onto the shared visitor. Hidden fields are skipped, so values
            // written on earlier steps survive. First name keeps letters and whitespace only, for
            // example "Jo-Ann2" becomes "JoAnn". A blank first or last name leaves the stored
            // value as it was.
            if (FirstNameField.IsVisible && !string.IsNullOrEmpty(FirstNameField.Value))
            {
                // Strip special characters
                Regex rgx = new Regex(@"[^a-zA-Z\s]");
                _survey.Visitor.FirstName = rgx.Replace(FirstNameField.Value, string.Empty);
            }

            // Last name also keeps apostrophes and is trimmed, so " O'Neil " becomes "O'Neil".
            if (LastNameField.IsVisible && !string.IsNullOrEmpty(LastNameField.Value))
            {
                // Strip special characters
                Regex rgx = new Regex(@"[^a-zA-Z\s']");
                _survey.Visitor.LastName = rgx.Replace(LastNameField.Value, string.Empty).Trim();
            }

            // The phone is stored only when it parses as a long, so a blank or non-numeric entry
            // leaves the previous number in place.
            if (PhoneField.IsVisible && long.TryParse(PhoneField.Value, out long phone))
            {
                _survey.Visitor.Phone = phone;
            }

            if (AddressField.IsVisible)
            {
                _survey.Visitor.AddressLine1 = AddressField.Value?.RemoveSpecialsChars();
            }

            if (PostalCodeField.IsVisible)
            {
                // This Value holds the joined entries only after ValidateFieldsAsync has copied
                // them, which is why NextButtonClickedEvent calls this method both before and
                // after validation.
                _survey.Visitor.PostalCode = PostalCodeField.Value;
            }

            if (EmailField.IsVisible)
            {
                _survey.Visitor.Email = EmailField.Value;
            }

            // Age is found by adding the days between the birth date and now to DateTime.MinValue
            // (year 1), so the resulting year minus 1 is whole years. About 7305 days lands in
            // year 21, which gives age 20. A future date gives negative days, and AddDays then
            // throws. Age stays unchanged when the date does not parse.
            if (DobField.IsVisible && DateTime.TryParse($"{dob_year_entry.Text}-{dob_month_entry.Text}-{dob_day_entry.Text}", out DateTime dob))
            {
                var ageAsDate = DateTime.MinValue.AddDays(DateTime.Now.Subtract(dob).Days);
                _survey.Age = ageAsDate.Year - 1;
                _survey.Visitor.DateOfBirth = dob;
            }

            if (EmergencyContactFirstNameField.IsVisible)
            {
                _survey.Visitor.EmergencyFirstName = EmergencyContactFirstNameField.Value?.RemoveSpecialsChars();
            }

            if (EmergencyContactLastNameField.IsVisible)
            {
                _survey.Visitor.EmergencyLastName = EmergencyContactLastNameField.Value?.RemoveSpecialsChars();
            }

            if (EmergencyContactPhoneField.IsVisible && long.TryParse(EmergencyContactPhoneField.Value, out long emergPhone))
            {
                _survey.Visitor.EmergencyPhone = emergPhone;
            }

            if (EmergencyContactEmailField.IsVisible)
            {
                _survey.Visitor.EmergencyEmail = EmergencyContactEmailField.Value;
            }

            if (FamilyPhysicianField.IsVisible)
            {
                _survey.Visitor.FamilyPhysician = FamilyPhysicianField.Value?.RemoveSpecialsChars();
            }

            if (OhipField.IsVisible)
            {
                // Stored even when empty, because HealthCard always gives a string.
                _survey.Visitor.OHIP = HealthCard;
            }
        }

        // Load data from visitor to UI
        private void LoadFromVisitor()
        {
            // Fills the visible fields back from the visitor, the reverse of FillVisitor. The
            // constructor calls it only on steps after the first.
            if (FirstNameField.IsVisible)
            {
                FirstNameField.Value = _survey.Visitor.FirstName;
            }

            if (LastNameField.IsVisible)
            {
                LastNameField.Value = _survey.Visitor.LastName;
            }

            if (PhoneField.IsVisible)
            {
                PhoneField.Value = _survey.Visitor.Phone.ToString();
            }

            if (AddressField.IsVisible)
            {
                AddressField.Value = _survey.Visitor.AddressLine1;
            }

            if (PostalCodeField.IsVisible)
            {
                PostalCodeField.Value = _survey.Visitor.PostalCode;
            }

            if (EmailField.IsVisible)
            {
                EmailField.Value = _survey.Visitor.Email;
            }

            if (DobField.IsVisible)
            {
                if (_survey.Visitor.DateOfBirth != null)
                {
                    // Month and day go in without leading zeros, for example "3" and "7".
                    // dob_unfocused pads them only on focus loss, so Dob then gives "1990-3-7".
                    dob_year_entry.Text = _survey.Visitor.DateOfBirth.Value.Year.ToString();
                    dob_month_entry.Text = _survey.Visitor.DateOfBirth.Value.Month.ToString();
                    dob_day_entry.Text = _survey.Visitor.DateOfBirth.Value.Day.ToString();
                }
            }

            if (EmergencyContactFirstNameField.IsVisible)
            {
                EmergencyContactFirstNameField.Value = _survey.Visitor.EmergencyFirstName;
            }

            if (EmergencyContactLastNameField.IsVisible)
            {
                EmergencyContactLastNameField.Value = _survey.Visitor.EmergencyLastName;
            }

            if (EmergencyContactPhoneField.IsVisible)
            {
                EmergencyContactPhoneField.Value = _survey.Visitor.EmergencyPhone.ToString();
            }

            if (EmergencyContactEmailField.IsVisible)
            {
                EmergencyContactEmailField.Value = _survey.Visitor.EmergencyEmail;
            }

            if (FamilyPhysicianField.IsVisible)
            {
                FamilyPhysicianField.Value = _survey.Visitor.FamilyPhysician;
            }

            if (OhipField.IsVisible && !string.IsNullOrWhiteSpace(_survey.Visitor.OHIP))
            {
                // Insert dashes into health card number
                var cardParts = Regex.Replace(_survey.Visitor.OHIP, @"(\S{4})(\S{3})(\S{3})(\S{2})", "$1-$2-$3-$4").Split('-');

                if (cardParts.Any())
                {
                    card_1.Text = cardParts[0];
                    if (cardParts.Length > 1)
                    {
                        card_2.Text = cardParts[1];
                        if (cardParts.Length > 2)
                        {
                            card_3.Text = cardParts[2];
                            if (cardParts.Length > 3)
                            {
                                card_4.Text = cardParts[3];
                            }
                        }
                    }
                }
            }
        }

        // Load config for registration
        private async Task LoadHospitalConfigListAsync()
        {
            // Fetches only when no config is cached. On failure HandleException runs and the
            // config stays null, so the list stays null. LoadFields then hides every field but
            // still enables Next, and Next goes straight to the age-based page.
            if (Survey.HospitalConfig == null)
            {
                try
                {
                    // With ConfigureAwait(false) the rest of the method can run off the main
                    // thread, so the constructor marshals the UI steps that follow.
                    Survey.HospitalConfig = await Services.GetHospitalConfig(_survey.Hospital.HospitalId).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                // Filtered again here because the constructor read the config while it was still
                // null.
                _registrationConfigList = Survey.HospitalConfig?.Where(x => x.Key.StartsWith("Step"))?.ToList();
            }
        }

        // Load fields from registration config
        private void LoadFields()
        {
            // The selected config entry's Value is a JSON array of Name and Required pairs. For
            // example [{"Name":"email","Required":true}] shows only EmailField, as required, and
            // hides every other field. A missing entry or an index past the end leaves the list
            // null and hides every field.
            List<RegistrationConfigListValue> registrationConfigItemList = null;

            void LoadField(TalvaVio.ViewModels.RegistrationFieldViewModel field, string fieldName)
            {
                // Names match case-insensitively, and Find takes the first match, so a later
                // duplicate name is ignored.
                var fieldconfig = registrationConfigItemList?.Find(x => string.Compare(x.Name, fieldName, StringComparison.OrdinalIgnoreCase) == 0);
                if (fieldconfig != null)
                {
                    // IsRequired changes only for listed fields. Hidden fields keep their old
                    // flag, but validation skips hidden fields.
                    field.IsRequired = fieldconfig.Required;
                }
                field.IsVisible = fieldconfig != null;
            };

            if ((_registrationConfigList != null) && (_registrationConfigListIndex < _registrationConfigList.Count))
            {
                var registrationConfigItem = _registrationConfigList[_registrationConfigListIndex];

                registrationConfigItemList = JsonConvert.DeserializeObject<List<RegistrationConfigListValue>>(registrationConfigItem.Value);
            }

            LoadField(FirstNameField, "FirstName");
            LoadField(LastNameField, "LastName");
            LoadField(PhoneField, "Phone");
            LoadField(AddressField, "AddressLine1");
            LoadField(PostalCodeField, "PostalCode");
            LoadField(DobField, "DOB");
            LoadField(EmailField, "Email");
            LoadField(EmergencyContactFirstNameField, "EmergencyContactFirstName");
            LoadField(EmergencyContactLastNameField, "EmergencyContactLastName");
            LoadField(EmergencyContactPhoneField, "EmergencyContactPhone");
            LoadField(EmergencyContactEmailField, "EmergencyContactEmail");
            LoadField(FamilyPhysicianField, "FamilyPhysician");
            LoadField(OhipField, "OHIP");

            // Next is enabled only now that visibility is settled, so a tap cannot validate before
            // the config is applied.
            IsNextButtonEnabled = true;
        }

        // Validate all fields
        private async Task ValidateFieldsAsync()
        {
            // Order matters here. The date and postal code fields get their Value from the entries
            // just before their checks. The health card check runs after the name, email and date
            // checks, so its warnings appear only when those already passed. Fields checked after
            // it are not yet counted.
            IsValid = true;

            ValidateField(FirstNameField, AppResources.PersonalRegistrationPage_FirstNameError);
            ValidateField(LastNameField, AppResources.PersonalRegistrationPage_LastNameError);
            ValidateField(EmailField, AppResources.PersonalRegistrationPage_EmailError, (value) => ValidationService.IsValidEmail(in value), AppResources.PersonalRegistrationPage_EmailErrorInvalid);
            // Sets Value to Dob, for example "1990-03-07". The empty check strips dashes, so "--"
            // counts as empty and the format check is skipped.
            DobField.Value = Dob;
            ValidateField(DobField, (value) => ValidationService.IsEmpty(value?.Replace("-", string.Empty)), AppResources.PersonalRegistrationPage_DOBError, (value) => ValidationService.IsValidDob(in value), AppResources.PersonalRegistrationPage_DOBErrorInvalid);
            await ValidateOhipAsync();
            ValidateField(PhoneField, AppResources.PersonalRegistrationPage_PhoneError, (value) => ValidationService.IsValidPhone(in value), AppResources.PersonalRegistrationPage_PhoneErrorInvalid);
            ValidateField(AddressField, AppResources.PersonalRegistrationPage_AddressError);
            PostalCodeField.Value = PostalCode;
            // Only emptiness is checked for the postal code; no format function is passed.
            ValidateField(PostalCodeField, AppResources.PersonalRegistrationPage_PostalErrorInvalid);
            ValidateField(EmergencyContactFirstNameField, AppResources.PersonalRegistrationPage_EmergencyContactFirstNameError);
            ValidateField(EmergencyContactLastNameField, AppResources.PersonalRegistrationPage_EmergencyContactLastNameError);
            ValidateField(EmergencyContactPhoneField, AppResources.PersonalRegistrationPage_EmergencyContactPhoneError, (value) => ValidationService.IsValidPhone(in value), AppResources.PersonalRegistrationPage_EmergencyContactPhoneErrorInvalid);
            ValidateField(EmergencyContactEmailField, AppResources.PersonalRegistrationPage_EmergencyContactEmailError, (value) => ValidationService.IsValidEmail(in value), AppResources.PersonalRegistrationPage_EmergencyContactEmailErrorInvalid);
            ValidateField(FamilyPhysicianField, AppResources.PersonalRegistrationPage_FamilyPhysicianError);
        }

        // Validate RegistrationFieldViewModel fields
        private void ValidateField(RegistrationFieldViewModel field, string emptyError)
        {
            // Hidden fields return before Error is cleared, so they keep any earlier message. An
            // empty value, meaning empty after RemoveSpecialsChars, fails only when the field is
            // required.
            if (!field.IsVisible)
            {
                return;
            }
            field.Error = null;
            if (ValidationService.IsEmpty(field.Value?.RemoveSpecialsChars()) && field.IsRequired)
            {
                IsValid = false;
                field.Error = emptyError;
            }
        }

        // Validate RegistrationFieldViewModel fields
        private void ValidateField(RegistrationFieldViewModel field, string emptyError, Func<string, bool> isValidFunc, string invalidError)
        {
            // Passing null selects the default empty check in the full overload.
            ValidateField(field, null, emptyError, isValidFunc, invalidError);
        }

        // Validate RegistrationFieldViewModel fields
        private void ValidateField(RegistrationFieldViewModel field, Func<string, bool> isEmptyFunc, string emptyError, Func<string, bool> isValidFunc, string invalidError)
        {
            // The empty check runs first. An empty optional field passes without the format check,
            // and a non-empty field fails only if isValidFunc is given and rejects it.
            if (!field.IsVisible)
            {
                return;
            }

            field.Error = null;

            // Uses the same default as the two-argument overload, so both overloads treat a value
            // made only of special characters alike.
            if (isEmptyFunc == null)
                isEmptyFunc = (value) => ValidationService.IsEmpty(value?.RemoveSpecialsChars());

            if (isEmptyFunc(field.Value))
            {
                if (field.IsRequired)
                {
                    IsValid = false;
                    field.Error = emptyError;
                }
            }
            else if ((isValidFunc != null) && !isValidFunc(field.Value))
            {
                IsValid = false;
                field.Error = invalidError;
            }
        }

        // Validate health card
        private async Task ValidateOhipAsync()
        {
            // Has three branches: empty, locally valid format with a remote check, and invalid
            // format. Before the remote call, OHIP and HospitalId are written onto the visitor,
            // which already holds this step's name and birth date from FillVisitor.
            if (!OhipField.IsVisible)
            {
                return;
            }

            OhipField.Error = null;

            if (ValidationService.IsEmpty(HealthCard))
            {
                if (OhipField.IsRequired)
                {
                    IsValid = false;
                    OhipField.Error = AppResources.PersonalRegistrationPage_HealthCardInvalid;
                }
            }
            else if (ValidationService.IsValidHealthCard(HealthCard))
            {
                // Has to be valid format to call API
                _survey.Visitor.OHIP = HealthCard;
                _survey.Visitor.HospitalId = _survey.Hospital.HospitalId;
                // An exception here leaves this method and ValidateFieldsAsync, and lands in
                // NextButtonClickedEvent's catch, so navigation is skipped.
                var statusCode = await Services.ValidateHealthCard(_survey.Visitor);
                // ServiceDown and TurnedOff leave IsValid unchanged and only warn, and only when
                // no earlier field has failed. Any status not listed here fails with a not-match
                // error.
                if (statusCode == HealthCardValidationStatus.ServiceDown)
                {
                    if (IsValid)
                        await DisplayAlert(AppResources.Warning, AppResources.PersonalRegistrationPage_HealthCardCouldNotObtain, AppResources.Ok);
                }
                else if (statusCode == HealthCardValidationStatus.InvalidName)
                {
                    IsValid = false;
                    OhipField.Error = AppResources.PersonalRegistrationPage_NameNotMatch;
                }
                else if (statusCode == HealthCardValidationStatus.InvalidBirthdate)
                {
                    IsValid = false;
                    OhipField.Error = AppResources.PersonalRegistrationPage_BirthdateNotMatch;
                }
                else if (statusCode == HealthCardValidationStatus.Duplicate)
                {
                    IsValid = false;
                    OhipField.Error = AppResources.PersonalRegistrationPage_HealthCardDuplicate;
                }
                else if (statusCode == HealthCardValidationStatus.Valid || statusCode == HealthCardValidationStatus.TurnedOff)
                {
                    if (statusCode == HealthCardValidationStatus.TurnedOff && IsValid)
                        await DisplayAlert(AppResources.Warning, AppResources.PersonalRegistrationPage_ValidationServiceTurnedOff, AppResources.Ok);
                }
                else
                {
                    IsValid = false;
                    OhipField.Error = AppResources.PersonalRegistrationPage_HealthCardNotMatch;
                }
            }
            else
            {
                IsValid = false;
                OhipField.Error = AppResources.PersonalRegistrationPage_HealthCardInvalid;
            }
        }

        // Show or hide activity indicator
        private void SetIndicator(bool isRunning)
        {
            // IsBusy is set at once on the calling thread so a second tap returns early. The
            // indicator view update is marshalled to the main thread without being awaited.
            IsBusy = isRunning;

            _ = Device.InvokeOnMainThreadAsync(() =>
            {
                busyIndicator.IsVisible = isRunning;
                busyIndicator.IsRunning = isRunning;
            });
        }
        #endregion

        #region EVENTS
        protected async void NextButtonClickedEvent(object sender, EventArgs e)
        {
            // Taps are ignored while a previous tap is still running and before LoadFields has
            // enabled Next.
            if (IsBusy || !IsNextButtonEnabled)
            {
                return;
            }

            try
            {
                SetIndicator(true);

                try
                {
                    // This step's entries go to the visitor first, so the health card check sends
                    // the ones now on the screen. The fields are validated even when this throws
                    // (a birth date after today), so their errors still show.
                    FillVisitor();
                }
                finally
                {
                    await ValidateFieldsAsync();
                }

                // Filled again because validation joins the postal code entries into their field.
                // The visitor is filled before IsValid is checked, so entries are kept on the
                // survey even when the page stays open with errors.
                FillVisitor();

                // The return still runs the finally below, so the indicator is cleared on an
                // invalid page too.
                if (!IsValid)
                {
                    return;
                }

                // Pushes a new page for the next step that shares _survey. A null list makes the
                // comparison false, so the flow goes to the age-based pages.
                var nextConfigListIndex = _registrationConfigListIndex + 1;
                if (nextConfigListIndex < _registrationConfigList?.Count)
                {
                    await Navigation.PushAsync(new PersonalRegistrationPage(_survey, nextConfigListIndex));
                }
                else
                {
                    // Age is the value from the last birth date FillVisitor parsed on any step.
                    if (_survey.Age < 18)
                    {
                        await Navigation.PushAsync(new UnderAgePage(_survey));
                    }
                    else
                    {
                        await Navigation.PushAsync(new ConsentPage(_survey));
                    }
                }
            }
            catch (Exception exp)
            {
                // The method is async void, so every exception is handled here and none escapes to
                // the event caller.
                HandleException(exp);
            }
            finally
            {
                SetIndicator(false);
            }
        }

        protected async void PrivacyButtonClickedEvent(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new PrivacyConsiderationsPage());
        }

        // No Health Card Clicked
        private async void NoCardButtonClickedEvent(object sender, EventArgs e)
        {
            // Only a value bool.TryParse reads as true, such as "true" or "True", skips to the
            // age-based pages. A missing key or any other value opens NoHealthCardPage. No fill or
            // validation runs here, so this page's entries are not copied to the visitor.
            string optionalHealthCardSetting = _survey.HospitalConfig?.FirstOrDefault(x => x.Key == "OhipOptional")?.Value;
            if (bool.TryParse(optionalHealthCardSetting, out var result) && result)
            {
                if (_survey.Age < 18)
                {
                    await Navigation.PushAsync(new UnderAgePage(_survey));
                }
                else
                {
                    await Navigation.PushAsync(new ConsentPage(_survey));
                }
            }
            else
            {
                await Navigation.PushAsync(new NoHealthCardPage());
            }
        }
        #endregion

        /// <summary>
        /// Shape of one item in a step's JSON list. Newtonsoft matches property names
        /// case-insensitively by default, so "name" and "required" also bind.
        /// </summary>
        private class RegistrationConfigListValue
        {
            public string Name { get; set; }
            public bool Required { get; set; }
        };
    }
}
