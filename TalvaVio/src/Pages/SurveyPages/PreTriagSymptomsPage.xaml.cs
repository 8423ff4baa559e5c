/*
 * Symptom question page whose two button handlers both push hospital selection onto the navigation
 * stack; a yes answer first shows a WarningPage built around that destination.
 */
using System;
using TalvaVio.Pages.BasePages;
using Xamarin.Essentials;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalvaVio.CustomComponents;

namespace TalvaVio.Pages.SurveyPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreTriagSymptomsPage : BasePage
    {
        public PreTriagSymptomsPage()
        {
            InitializeComponent();
        }

        public async void YesButtonClickedEvent(Object sender, EventArgs args)
        {
            await Navigation.PushAsync(new WarningPage(new Pages.RegistrationPages.HospitalSelectionPage(false)));
        }

        public async void NoButtonClickedEvent(Object sender, EventArgs args)
        {
            // A no answer skips the warning and opens hospital selection directly, passing the
            // same false argument.
            await Navigation.PushAsync(new Pages.RegistrationPages.HospitalSelectionPage(false));
        }
    }
}
