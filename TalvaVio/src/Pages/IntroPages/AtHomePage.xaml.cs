/*
 * Page loaded from XAML that opens the phone dialer with a fixed number, and alerts the user when
 * the device cannot dial.
 */
using System;
using TalvaVio.Pages.BasePages;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using TalvaVio.Resources;

namespace TalvaVio.Pages.IntroPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AtHomePage : BasePage
    {
        public AtHomePage()
        {
            InitializeComponent();
        }

        public async void OnDialClickedEvent(object sender, EventArgs args)
        {
            try
            {
                PhoneDialer.Open("911");
            }
            catch (FeatureNotSupportedException)
            {
                // Only the unsupported-feature case gets an alert; any other exception is caught
                // below and ignored.
                await DisplayAlert(AppResources.Error, AppResources.YouDeviceDoesntSupportOpeningPhoneDial,
                    AppResources.Ok);
            }
            catch (Exception)
            {
            }
        }
    }
}
