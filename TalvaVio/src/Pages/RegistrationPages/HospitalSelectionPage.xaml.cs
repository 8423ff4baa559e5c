/*
 * Starts a new survey and lets the user pick the hospital it is for, then opens the next
 * registration page. The constructor creates the survey and publishes it through App.Survey. Each
 * time the page appears, it gets the user's location, loads nearby hospitals, and keeps only those
 * with an EffectiveDate. Tapping a hospital stores it on the survey and picks the next page:
 * in-person triage first, then EMRTypeId 2, otherwise the hospital config is loaded before
 * personal registration. IsBusy blocks taps while hospitals load or a navigation is running.
 */
using TalvaVio.BindingConverters;
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Resources;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.RegistrationPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HospitalSelectionPage : BasePage
    {
        private Models.Survey survey;
        public ObservableCollection<TalvaVioApi.Common.V1.HospitalModel> Hospitals { get; set; }

        public HospitalSelectionPage(bool triagInPerson)
        {
            survey = new Models.Survey();
            survey.InPersonTriag = triagInPerson;

            App.Survey = survey;

            InitializeComponent();

            // progress_bar is a XAML-named element, so it is only usable after
            // InitializeComponent.
            progress_bar.Initialize();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // OnAppearing also runs when the user comes back from a pushed page, so the list
            // reloads each time.
            SetIndicator(true);

            try
            {

                var (longitude, latitude) = await LocationService.GetUserLocation();

                var hospitals = await Services.GetHospitals(longitude, latitude);
                // Hospitals without an EffectiveDate are dropped; for example, 5 returned with 2
                // undated leaves 3 in the list.
                Hospitals = new ObservableCollection<TalvaVioApi.Common.V1.HospitalModel>(hospitals.Where(x => x.EffectiveDate.HasValue));

                // The binding context is set only after Hospitals is replaced, so the ListView
                // picks up the new collection when this assignment re-evaluates its bindings. On a
                // later appearance the context is already this page, so the change is announced.
                BindingContext = this;
                OnPropertyChanged(nameof(Hospitals));

            }
            catch (Exception ex)
            {
                HandleException(ex, $"OnAppearing");
            }
            finally
            {
                SetIndicator(false);
            }
        }

        public async void OnSelectButtonClickedEvent(object sender, System.EventArgs e)
        {
            // A tap while loading or navigating is ignored instead of pushing a second page.
            if (IsBusy) return;

            IsBusy = true;
            try
            {
                // The tapped item is matched by HospitalId, so the survey holds the instance from
                // Hospitals.
                var hospital = (BindingContext as HospitalSelectionPage)?.Hospitals.FirstOrDefault(x => x.HospitalId == ((e as Xamarin.Forms.TappedEventArgs).Parameter as TalvaVioApi.Common.V1.HospitalModel)?.HospitalId);
                survey.Hospital = hospital;

                // In-person triage wins over the hospital's EMR type.
                if(survey.InPersonTriag == true)
                {
                    await Navigation.PushAsync(new IsRegisteredPage(survey));
                }
                else if (survey.Hospital.EMRTypeId == 2)
                {
                    await Navigation.PushAsync(new EpicRegistrationPage(survey));
                }
                else
                {
                    try
                    {
                        survey.HospitalConfig = await Services.GetHospitalConfig(survey.Hospital.HospitalId);
                    }
                    catch (Exception ex)
                    {
                        HandleException(ex, nameof(OnSelectButtonClickedEvent));
                    }

                    await Navigation.PushAsync(new PersonalRegistrationPage(survey, 0));
                }
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void SetIndicator(bool isRunning)
        {
            // Without the indicator, IsBusy is left unchanged as well.
            if (busyIndicator == null)
            {
                return;
            }

            IsBusy = isRunning;
            busyIndicator.IsRunning = isRunning;
        }

        public async void OnLinkButtonClickedEvent(object sender, System.EventArgs e)
        {
            await Xamarin.Essentials.Launcher.OpenAsync("https://google.com");
        }

        private async void IDoNotSeeMyHospitalButton_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new NoHospitalPage());
        }

    }
}
