/*
 * Cancels the visit tied to a survey after the user agrees, with the cancel button's enabled state
 * following the agree checkbox. The checkbox can be changed directly or through a tap gesture that
 * toggles it. A successful cancel replaces the main page with CanceledPage, and errors go to
 * HandleException.
 */
using TalvaVio.Models;
using TalvaVio.Resources;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.UpdatePages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CancelPage : BasePages.BasePage
    {
        Survey survey;

        public CancelPage(Survey data)
        {
            survey = data;
            InitializeComponent();            
        }


        private async void OnCancelButtonClickedEvent(object sender, EventArgs e)
        {
            // Stops a second CancelVisit while one is still running, and ignores clicks while the
            // button is disabled.
            if (IsBusy || !cancel_button.IsImageButtonEnabled)
            {
                return;
            }

            IsBusy = true;


            try
            {
                await Services.CancelVisit(survey.VisitorUId);
                PageNavigationServices.SetMainPage(new CanceledPage());
                
            }
            catch (Exception ex)
            {
                HandleException(ex, nameof(OnCancelButtonClickedEvent));
            }
            finally
            {
                // Clearing IsBusy here, after success or failure, keeps the page from staying
                // locked after an error.
                IsBusy = false;
            }
        }

        void SetIsCancelButtonEnabled()
        {
            cancel_button.IsImageButtonEnabled = agree_checkbox.IsChecked;
        }
        void OnAgreeCheckBoxCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            SetIsCancelButtonEnabled();
        }

        void OnAgreeCheckBoxTapped(object sender, EventArgs e)
        {
            // Only a CheckBox passed as the tap parameter is toggled; the button state is resynced
            // either way.
            if ((e as TappedEventArgs)?.Parameter is Xamarin.Forms.CheckBox checkBox)
            {
                checkBox.IsChecked = !checkBox.IsChecked;
            }
            SetIsCancelButtonEnabled();
        }

    }
}
