/*
 * Warning page that lets the user dial a fixed phone number or move on to a page supplied by the
 * caller, which is pushed onto the navigation stack by the in-ER handler.
 */
using TalvaVio.Pages.BasePages;
using TalvaVio.Views;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WarningPage : BasePage
    {
        private ContentPage nextPage;
        public WarningPage(ContentPage page)
        {
            nextPage = page;
            InitializeComponent();
        }
        public async void OnDialClickedEvent(object sender, EventArgs args)
        {
            try
            {
                // A device without a dialer throws FeatureNotSupportedException and gets a
                // localized error alert; any other exception is caught and shows no alert.
                PhoneDialer.Open("911");
            }
            catch (FeatureNotSupportedException)
            {
                await DisplayAlert(TalvaVio.Resources.AppResources.Error, TalvaVio.Resources.AppResources.YouDeviceDoesntSupportOpeningPhoneDial, TalvaVio.Resources.AppResources.Ok);
            }
            catch (Exception)
            {
            }
        }
        public async void OnInERClicked(object sender, EventArgs args)
        {
            await Navigation.PushAsync(nextPage);
        }
    }
}
