/*
 * Shows a survey's predicted wait and drives a circular progress view model that counts down from
 * that wait plus one second. The constructor creates the view model, which is then loaded when the
 * page appears and unloaded when it leaves.
 */
using System;
using System.Net.NetworkInformation;
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.WaitTimePages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisteredWaitPage : BasePage
    {
        DateTime EndDate;
        public RegisteredWaitPage(Survey data)
        {
            InitializeComponent();
            predicted_wait_time.Text = data.WaitTime.ToString();
            BindingContext = new CircularProgressViewModel();

            var viewModel = (CircularProgressViewModel)BindingContext;
            // The TimeSpan arguments are days, hours, minutes, seconds, so WaitTime counts
            // minutes: 5 gives 5 minutes 1 second.
            EndDate = DateTime.Now + new TimeSpan(0, 0, data.WaitTime, 1);
            viewModel.LoadState(new TimeSpan(0, 0, data.WaitTime,1));
            ((CircularProgressViewModel)BindingContext).WaitTime = new TimeSpan(0, 0, data.WaitTime, 1);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Starts the view model's work each time the page is shown, paired with UnloadAsync on
            // disappearing.
            await (BindingContext as ViewModels.Base.BaseViewModel)?.LoadAsync();
        }

        protected override async void OnDisappearing()
        {
            base.OnDisappearing();
            await (BindingContext as ViewModels.Base.BaseViewModel)?.UnloadAsync();
        }
    }
}
