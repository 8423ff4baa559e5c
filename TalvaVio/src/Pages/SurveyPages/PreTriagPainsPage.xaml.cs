/*
 * Shows a XAML-defined yes/no page whose handlers take sender and event arguments. Yes leads to
 * the severity page, and No leads to hospital selection with false.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalvaVio.Pages.RegistrationPages;
using TalvaVio.Pages.BasePages;
using TalvaVio.Resources;
using TalvaVio.Pages.PreTriagPages;

namespace TalvaVio.Pages.SurveyPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreTriagPainsPage : BasePage
    {
        public PreTriagPainsPage()
        {
            // This loads the XAML layout; without it the page would have no content.
            InitializeComponent();
        }

        public async void YesButtonClickedEvent(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new PreTriagSeverityPage());
        }

        public async void NoButtonClickedEvent(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new HospitalSelectionPage(false));
        }
    }
}
