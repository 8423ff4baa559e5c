using System;
using Xamarin.Forms;
using System.Linq;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using TalvaVio.Resources;
using TalvaVio.Pages.BasePages;
using TalvaVio.Models;
using TalvaVio.CustomComponents;

namespace TalvaVio.Pages.RegistrationPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConsentPage : BasePage
    {
        Survey _survey;

        public ConsentPage(Survey data)
        {
            _survey = data;

            InitializeComponent();

            // set up progress bar 
            progress_bar.Initialize();

            // if we dont have hospital config yet, go get it first        
            if (_survey.HospitalConfig == null)
            {
                // get the info for the selected hospital
                _ = Task.Run(async () =>
                {
                    // The config fetch runs off the UI thread, and LoadConsent is marshalled back
                    // to the main thread because it touches views. If the fetch fails, LoadConsent
                    // still runs. With a null config the null-conditionals give empty consent HTML
                    // and the resource checkbox text.
                    await LoadHospitalConfigListAsync();
                    Device.BeginInvokeOnMainThread(LoadConsent);
                });

                // Return here so LoadConsent does not run before the config has arrived.
                return;
            }

            LoadConsent();
        }


        // LoadHospitalConfigListAsync
        // fetch hospital-specific config
        async Task LoadHospitalConfigListAsync()
        {
            try
            {
                // ConfigureAwait(false) is fine here because the caller switches back to the main
                // thread itself.
                _survey.HospitalConfig = await Services.GetHospitalConfig(_survey.Hospital.HospitalId).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                HandleException(e, "LoadHospitalConfigListAsync");
            }
        }


        // LoadConsent
        void LoadConsent()
        {
            // load up HTML content for webviews
            string consent_html = _survey.HospitalConfig?.FirstOrDefault(x => x.Key == "ConsentHTML")?.Value;
            // When this key is missing or blank, the language resource text is used below.
            string agree_checkbox_text = _survey.HospitalConfig?.FirstOrDefault(x => x.Key == "ConsentSignature")?.Value;

            consent_webview1.Source = new HtmlWebViewSource
            {
                Html = consent_html
            };

            // research agree checkbox, 
            // if nothing is coming from the API use the language resource

            research_checkbox_text.Text = string.IsNullOrWhiteSpace(agree_checkbox_text) ?
                                          AppResources.ConsentPage_ReadUnderstandAgree :
                                          agree_checkbox_text;

            // Chest Pain Consent Webview-2
            consent_html = _survey.HospitalConfig?.FirstOrDefault(x => x.Key == "ConsentChestPainHTML")?.Value;

            // The chest-pain consent frame is shown only when that HTML is present.
            consent_frame2.IsVisible = !string.IsNullOrWhiteSpace(consent_html);

            consent_webview2.Source = new HtmlWebViewSource
            {
                Html = consent_html
            };
        }


        // OnNextButtonClickedEvent
        // next is only enabled if they've checked agreed
        // so we don't need to double check here
        public async void OnNextButtonClickedEvent(object sender, EventArgs e)
        {
            // The tap recognizer fires even while the button looks disabled, so this guard is what
            // actually blocks moving on without agreeing.
            if (!next_button.IsImageButtonEnabled)
            {
                return;
            }

            string screening_visible = _survey.HospitalConfig?.FirstOrDefault(x => x.Key == "ScreeningVisible")?.Value;

            // Only text that bool.TryParse accepts as true ("true" in any case) shows screening. A
            // missing key or any other value goes to the complaint form.
            if (bool.TryParse(screening_visible, out bool isScreeningVisible) && isScreeningVisible)
            {
                // screening visible
                try
                {                    
                    // Both fetches finish before navigation. If either throws, the user stays on
                    // this page.
                    var screeningQuestions = await Services.GetQuestions(TalvaVioApi.Common.V1.SurveyType.InitialSurvey);
                    
                    // set country data
                    _survey.ScreeningCountries = await Services.GetScreeningCountries();

                    await Navigation.PushAsync(new VaccinationStatusPage(_survey, screeningQuestions));
                }
                catch (Exception ex)
                {
                    HandleException(ex, "OnNextButtonClickedEvent");
                }
            }
            else
            {
                await Navigation.PushAsync(new ComplaintPage1(_survey));
            }
        }


        // --------------------------------------
        // Custom "RadioButton" handlers
        // it has been simpler to write these as little event handlers,
        // set them up here and setting them with code, than 
        // to make a whole virtual control and fiddle with lots of 
        // statics and all that

        void SetIsNextButtonEnabled()
        {
            // enable next button if participant has checked agree
            next_button.IsImageButtonEnabled = agree_radio_button.IsChecked;
        }

        private void OnAgreeRadioButtonCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            SetIsNextButtonEnabled();
        }

        private void OnDontAgreeRadioButtonCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // Unchecking agree is handled the same way: the Next state is always recomputed from
            // agree_radio_button alone.
            SetIsNextButtonEnabled();
        }

        private void OnAgreeCheckBoxCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            SetIsNextButtonEnabled();
        }

        private void OnRadioButtonTapped(object sender, EventArgs e)
        {
            // if a radiobutton item is tapped, and is not checked, then check it
            RadioButton rb = (e as TappedEventArgs)?.Parameter as RadioButton;
            // The Grid passes its radio button as the CommandParameter. A tap only ever checks,
            // never unchecks. The shared "Agree" group clears the other button.
            if (rb != null && rb.IsChecked == false)
            {
                rb.IsChecked = true;
            }

            SetIsNextButtonEnabled();
        }
    }
}
