/*
 * Code-behind for the intro language page: its buttons push the intro and privacy pages onto the
 * navigation stack, and tapping the logo seven times opens a prompt for the API base URL. An
 * accepted entry has trailing slashes removed and falls back to a default address if it is not an
 * absolute URI. It is then saved to Settings, and the app's Services object is replaced.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalvaVio.Pages.BasePages;
using TalvaVio.Views;
using Polly;
using System.Runtime.CompilerServices;
using FFImageLoading.Svg.Forms;
using TalvaVio.Models;
using Newtonsoft.Json;
using TalvaVio.Resources;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Essentials;
using static Xamarin.Essentials.Permissions;
using TalvaVio.Pages.RegistrationPages;
using System.Web;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;


namespace TalvaVio.Pages.IntroPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LanguagePage : BasePage
    {
        /// <summary>
        /// Counts logo taps toward seven and is reset to zero when the prompt opens; it lives on
        /// the page instance, so each new page starts at zero.
        /// </summary>
        int _logoTappedCount;

        public LanguagePage()
        {
            InitializeComponent();
        }

        async void OnLogoTapped(object sender, EventArgs e)
        {
            _logoTappedCount++;

            if (_logoTappedCount == 7)
            {
                _logoTappedCount = 0;

                var api = await DisplayPromptAsync(
                    AppResources.LanguagePage_ApiBaseUrl,
                    AppResources.LanguagePage_PleaseEnterApiBaseUrl,
                    AppResources.Save,
                    AppResources.Cancel,
                    "https://api.service.example",
                    keyboard: Keyboard.Url,
                    initialValue: Settings.ApiBaseUrl);

                // A null result means the prompt was cancelled, so settings and services stay
                // unchanged.
                if (api != null)
                {
                    api = api.TrimEnd('/');
                    if (!Uri.TryCreate(api, UriKind.Absolute, out var uri))
                    {
                        api = "https://api.service.example";
                    }
                    Settings.ApiBaseUrl = api;
                    ((App)Application.Current).Services = new Services();
                }
            }
        }

        async void OnGetStartedClicked(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new Intro1Page());
        }

        protected async void OnPrivacyConsiderationsClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new PrivacyConsiderationsPage());
        }


    }
}
