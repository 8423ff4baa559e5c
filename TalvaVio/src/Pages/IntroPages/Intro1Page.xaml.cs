/*
 * Runs an intro page whose five sections start hidden and fade in or out when their headers are
 * tapped, with one agreement checkbox that controls whether the user can move on. The constructor
 * puts every section into its collapsed state, then queues the loading of two packaged HTML files
 * into web views on the main thread. Both the agree button and the checkbox's change event end in
 * SetIsNextButtonEnabled, which copies the checkbox state to the next button. The next handler
 * checks that flag before pushing the following page.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.IntroPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Intro1Page
    {
        public Intro1Page()
        {
            // Set before InitializeComponent so that XAML bindings resolve against this page as
            // soon as they are created.
            BindingContext = this;

            InitializeComponent();
            // Must come after InitializeComponent, because the named elements are only assigned
            // there.
            InitializeExpandCollapse(howItWorksLayout, howItWorksExpandImage, howItWorksCollapseImage);
            InitializeExpandCollapse(whenNotToUseLabel, whenNotToUseExpandImage, whenNotToUseCollapseImage);
            InitializeExpandCollapse(trialLabel, trialExpandImage, trialCollapseImage);
            InitializeExpandCollapse(termsLayout, termsExpandImage, termsCollapseImage);
            InitializeExpandCollapse(privacyPolicyLayout, privacyPolicyExpandImage, privacyPolicyCollapseImage);

            // Queued rather than awaited, so the constructor returns at once and the web view
            // sources are set later on the UI thread.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await InitTermsAsync();
            });
        }

        private async void OnNextButtonClicked(object sender, EventArgs args)
        {
            // Navigation happens only when the agreement state has enabled the button.
            if (NextButton.IsImageButtonEnabled) await Navigation.PushAsync(new AtEmergencyPage());
        }

        private async void OnHowItWorksExpandCollapseClicked(object sender, EventArgs e)
        {
            await ToggleElement(howItWorksLayout, howItWorksExpandImage, howItWorksCollapseImage);
        }

        private async void OnWhenNotToUseExpandCollapseClicked(object sender, EventArgs e)
        {
            await ToggleElement(whenNotToUseLabel, whenNotToUseExpandImage, whenNotToUseCollapseImage);
        }

        private async void OnTrialExpandCollapseClicked(object sender, EventArgs e)
        {
            await ToggleElement(trialLabel, trialExpandImage, trialCollapseImage);
        }

        private async void OnTermsExpandCollapseClicked(object sender, EventArgs e)
        {
            await ToggleElement(termsLayout, termsExpandImage, termsCollapseImage);
        }

        private async void OnPrivacyPolicyExpandCollapseClicked(object sender, EventArgs e)
        {
            await ToggleElement(privacyPolicyLayout, privacyPolicyExpandImage, privacyPolicyCollapseImage);
        }

        private void OnAgreeToAllButtonClicked(object sender, EventArgs e)
        {
            // Flips the checkbox so the whole button row acts as a toggle, then syncs the next
            // button from the new state.
            agree_to_all.IsChecked = !agree_to_all.IsChecked;
            SetAllCheckBoxes();
        }

        private void agree_to_all_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            SetAllCheckBoxes();
        }

        /// <summary>
        /// Loads the terms and privacy policy content into their web views.
        /// </summary>
        private async System.Threading.Tasks.Task InitTermsAsync()
        {
            var termsContent = await GetFileContentAsync("terms_conditions.html");
            terms_webview.Source = new HtmlWebViewSource { Html = termsContent };

            var policyContent = await GetFileContentAsync("privacy_policy.html");
            privacy_policy_webview.Source = new HtmlWebViewSource { Html = policyContent };
        }


        private void SetAllCheckBoxes()
        {
            SetIsNextButtonEnabled();
        }

        private void SetIsNextButtonEnabled()
        {
            NextButton.IsImageButtonEnabled = agree_to_all.IsChecked;
        }

        private static void InitializeExpandCollapse(VisualElement element, Image expandImage, Image collapseImage)
        {
            expandImage.IsVisible = true;
            // The chained assignment hides both the section and its collapse icon, leaving only
            // the expand icon shown.
            collapseImage.IsVisible = element.IsVisible = false;
            // Zero opacity means the first toggle fades the section in from fully transparent.
            element.Opacity = 0;
        }

        private static async System.Threading.Tasks.Task ToggleElement(VisualElement element, Image expandImage, Image collapseImage)
        {
            // When hiding, the icons swap first and IsVisible is cleared only after the 150 ms
            // fade. Layout therefore drops the section once it is invisible. When showing,
            // IsVisible is set before fading to 1 so that the animation can be seen.
            if (element.IsVisible)
            {
                collapseImage.IsVisible = false;
                expandImage.IsVisible = true;
                await element.FadeTo(0, 150);
                element.IsVisible = false;
            }
            else
            {
                expandImage.IsVisible = false;
                collapseImage.IsVisible = true;
                element.IsVisible = true;
                await element.FadeTo(1, 150);
            }
        }

        private static async System.Threading.Tasks.Task<string> GetFileContentAsync(string fileName)
        {
            // Opens a file bundled in the app package. Both the stream and the reader are disposed
            // once the whole text has been read.
            using (var stream = await FileSystem.OpenAppPackageFileAsync(fileName))
            {
                using (var reader = new System.IO.StreamReader(stream))
                {
                    return await reader.ReadToEndAsync();
                }
            }
        }

    }
}
