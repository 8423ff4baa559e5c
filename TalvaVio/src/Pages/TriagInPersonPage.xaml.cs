/*
 * Shows a XAML-compiled page whose registration button pushes a hospital selection page onto the
 * navigation stack.
 */
using System;
using Xamarin.Forms;
using TalvaVio.Pages.BasePages;
using Xamarin.Forms.Xaml;
using TalvaVio.Pages.RegistrationPages;

namespace TalvaVio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TriagInPersonPage : BasePage
    {
        public TriagInPersonPage()
        {
            InitializeComponent();
        }

        public async void OnRegButtonClickedEvent(object sender, EventArgs e)
        {
            // Pushing onto the current navigation stack lets the back button return to this page.
            await Navigation.PushAsync(new HospitalSelectionPage(true));
        }
    }
}
