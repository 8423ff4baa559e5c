using TalvaVio.Models;
using TalvaVio.Resources;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.WaitTimePages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HighRiskWaitPage : TalvaVio.Pages.BasePages.BasePage
    {
        /// <summary>
        /// Page shown after check-in when the patient's answers mark them as high risk; it urges
        /// them to go to the emergency room.
        /// </summary>
        public HighRiskWaitPage(Survey data)
        {
            // Builds the labels and buttons declared in the XAML; named elements such as container
            // are null until this runs.
            InitializeComponent();
        }


        /// <summary>
        /// Method for when the cancel visit button has been clicked
        /// </summary>
        /// <param name="sender">This object</param>
        /// <param name="e">Default onclick event args</param>
        private async void CancelButtonClickedEvent(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Method for when the hospital information button has been clicked
        /// </summary>
        /// <param name="sender">This object</param>
        /// <param name="e">Default onclick event args</param>
        private async void InformationButtonClickedEvent(object sender, EventArgs e)
        {
        }
    }
}
