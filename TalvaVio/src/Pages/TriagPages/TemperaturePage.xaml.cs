/*
 * Records a survey answer for body temperature, typed in Celsius or Fahrenheit, and then moves the
 * survey on to the chronic illness page. The constructor builds one follow-up answer that the Next
 * handler fills in and passes to the survey before navigating. The text handler trims input that
 * doesn't parse and turns the Next button on or off. The two checkbox handlers keep the units
 * mutually exclusive.
 */
using TalvaVio.CustomComponents;
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Resources;
using TalvaVio.Types;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TemperaturePage : BasePage
    {
        private Survey survey;
        /// <summary>
        /// A single answer object is built once and refilled on each Next press, so repeated
        /// presses overwrite the same entry.
        /// </summary>
        private SurveyAnswer response;

        public TemperaturePage(Survey data)
        {
            this.survey = data;

            InitializeComponent();

            response = new SurveyAnswer();
            response.Question = "Temperature";
            response.IsFollowUp = true;
            response.FollowUpTo = AppResources.SummaryPage_Fever;
            response.SurveyQuestionId = 10;
        }

        public async void NextButtonClickedEvent(object sender, System.EventArgs args)
        {
            if (answer.Text.Length == 0)
            {
                return;
            }

            bool error = false;

            double temp;
            if (double.TryParse(answer.Text, out temp))
            {
                // A Fahrenheit entry is compared in Celsius, e.g. 100.4 is 38.
                double celsius = far_checkbox.IsChecked ? (temp - 32) * 5 / 9 : temp;
                // Ranges are checked in Celsius: [36.1, 37.2) is no fever and [37.2, 41) is fever.
                // Anything else, such as 95 F (35 C), asks for confirmation.
                if (cel_checkbox.IsChecked || far_checkbox.IsChecked)
                {
                    if (celsius >= 36.1 && celsius < 37.2)
                    {
                        response.AppUIAnswer = AppResources.TemperaturePage_NoFever;
                        response.Answer = answer.Text;
                        response.ModifierAnswerId = (int)AvailableModifier.None;
                    }
                    else if (celsius >= 37.2 && celsius < 41)
                    {
                        response.AppUIAnswer = AppResources.TemperaturePage_Fever;
                        response.Answer = answer.Text;
                        response.ModifierAnswerId = (int)AvailableModifier.None;
                    }
                    else
                    {
                        // DisplayAlert returns true for the accept button, which here is No, so
                        // answering No sets error and keeps the user on the page. Yes continues
                        // with an extreme answer. The alert shows the value as typed, not
                        // converted.
                        error = await DisplayAlert(AppResources.Error, AppResources.TemperaturePage_AreYouSureThisIsRightFever + " " + temp.ToString(), AppResources.No, AppResources.Yes);
                        response.AppUIAnswer = AppResources.TemperaturePage_Extreme;
                        response.Answer = answer.Text;
                        response.ModifierAnswerId = (int)AvailableModifier.None;
                    }
                }
            }
            else
            {
                error = true;
                await DisplayAlert(AppResources.Error, AppResources.TemperaturePage_PleaseInputValidValue, AppResources.Ok);
            }

            if (!error)
            {
                survey.ReplaceSurveyAnswer(response);

                await Navigation.PushAsync(new ChronicIllnessPage(survey));
            }
        }

        /// <summary>
        /// Moves on without recording any temperature answer.
        /// </summary>
        private async void UnkownButtonClickedEvent(object sender, System.EventArgs args)
        {

            await Navigation.PushAsync(new ChronicIllnessPage(survey));
        }

        private void AnswerTextChangedEvent(object sender, TextChangedEventArgs e)
        {
            if (answer.Text.Length == 0)
            {
                return;
            }

            // Setting Text below raises this event again, so the shortened value is checked once
            // more. For example, "37a" becomes "37".
            double temperature;
            if (!double.TryParse(answer.Text, out temperature))
            {
                // Doesn't parse to a double
                answer.Text = answer.Text.Substring(0, answer.Text.Length - 1);
            }

            // Trimming can leave the text empty, as when a lone "a" is removed, and the Next
            // button is then disabled.
            if (answer.Text.Length > 0)
            {
                Next.IsImageButtonEnabled = true;
            }
            else
            {
                Next.IsImageButtonEnabled = false;
            }
        }

        private void CelCheckboxChangedEvent(object sender, CheckedChangedEventArgs e)
        {
            // The checked box is disabled so it can't be unticked directly. Ticking the other unit
            // is the only way to switch, and that re-enables this one.
            if (cel_checkbox.IsChecked)
            {
                far_checkbox.IsChecked = false;
                far_checkbox.IsEnabled = true;
                cel_checkbox.IsEnabled = false;
                
            }
        }

        private void FarCheckboxChangedEvent(object sender, CheckedChangedEventArgs e)
        {
            if (far_checkbox.IsChecked)
            {
                cel_checkbox.IsChecked = false;
                cel_checkbox.IsEnabled = true;
                far_checkbox.IsEnabled = false;
            }
        }
    }
}
