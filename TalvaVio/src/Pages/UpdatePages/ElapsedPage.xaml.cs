/*
 * Shows a page for an elapsed survey, where the chest pain study buttons appear only when the
 * survey's flag is set, and a click opens ChestPainStudyPage with the same survey.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.UpdatePages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ElapsedPage
    {
        Models.Survey _survey;
        
        public ElapsedPage(Models.Survey data)
        {
            InitializeComponent();
            _survey = data;

            // A null flag counts as false, so the stack starts hidden.
            ChestPainStudyButtonStack.IsVisible = _survey.IsChestPainSurveyTypeVisible.GetValueOrDefault();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Re-read on every appearance, so the stack reflects the flag each time this page
            // returns to view.
            ChestPainStudyButtonStack.IsVisible = _survey.IsChestPainSurveyTypeVisible.GetValueOrDefault();
        }

        async void OnChestPainStudyButtonClicked(object sender, EventArgs e)
        {
            // Ignores a second tap while a push is still awaited, so only one page is pushed.
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            try
            {
                await Navigation.PushAsync(new ChestPainStudyPage(_survey));
            }
            finally
            {
                // Cleared even when navigation throws, so the button keeps working.
                IsBusy = false;
            }
        }
    }
}
