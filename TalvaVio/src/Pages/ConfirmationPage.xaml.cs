/*
 * A modal page that holds a survey and offers two buttons: back closes the modal, while next
 * closes it without animation and makes a post-submit page for the same survey the main page. Both
 * handlers share the IsBusy flag, so taps made while navigation runs are ignored.
 */
using System;
using TalvaVio.Pages.BasePages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmationPage : BasePage
    {
        private readonly Models.Survey _survey;

        public ConfirmationPage(Models.Survey data)
        {
            InitializeComponent();
            _survey = data;
        }
        

        protected async void OnPreviousButtonClickedEvent(object sender, EventArgs e)
        {
            if (IsBusy)
                return;

            IsBusy = true;
            try
            {
                await Navigation.PopModalAsync();
            }

            finally
            {
                IsBusy = false;
            }
        }
        protected async void OnNextButtonClickedEvent(object sender, EventArgs e)
        {
            // Guards against a double tap submitting twice.
            if (IsBusy)
                return;

            IsBusy = true;
            
            try
            {
                await Navigation.PopModalAsync(false);

                // Runs only after the modal is gone, replacing the whole navigation stack.
                PageNavigationServices.SetMainPage(new PostSubmitPage(_survey));
            }

            finally
            {
                // Resets in finally so a failed navigation does not leave both buttons ignoring
                // taps.
                IsBusy = false;
            }
        }
    }
}
