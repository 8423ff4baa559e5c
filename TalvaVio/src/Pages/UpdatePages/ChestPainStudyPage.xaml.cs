/*
 * Records an audio clip for a survey visitor and uploads it. Ticking the consent checkbox enables
 * the start button. Starting needs microphone permission, keeps the device awake and switches the
 * controls into recording mode with a blinking status label. Stopping asks the recorder to finish,
 * and its AudioInputReceived event later delivers the file path that reveals the submit button.
 * Submitting streams that file to Services.SaveDoctorComment, with this page receiving percentage
 * updates as the IProgress<int> sink, then clears the survey's IsChestPainSurveyTypeVisible flag
 * and pops the page.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using TalvaVio.Interfaces;
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Resources;
using Plugin.AudioRecorder;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static TalvaVio.App;
using Permissions = Xamarin.Essentials.Permissions;

namespace TalvaVio.Pages.UpdatePages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChestPainStudyPage : BasePage, IProgress<int>
    {
        private readonly AudioRecorderService _recorder;
        private readonly Survey _survey;

        private string _filePath;
        /// <summary>
        /// This flag is shared between callers and the background blink loop in ShowStatusLabel.
        /// Setting it false ends the loop after its current fade.
        /// </summary>
        private bool _isStatusLabelBlinking;

        public ChestPainStudyPage(Survey data)
        {
            InitializeComponent();
            _survey = data;
            (StartButton.IsImageButtonEnabled, StopButton.IsVisible, StatusLabel.IsVisible, ProcessingIndicator.IsVisible, SubmitButton.IsVisible) = (false, false, false, false, false);
            // Silence and timeout stopping are switched off, so a recording ends only through
            // StopRecordingAsync.
            _recorder = new AudioRecorderService
            {
                StopRecordingOnSilence = false,
                StopRecordingAfterTimeout = false
            };
            // The recorder raises this event after stopping. It is the only place _filePath gets
            // assigned.
            _recorder.AudioInputReceived += OnRecorderAudioInputReceived;
        }

        #region -- Private methods --

        private static void EnableSleepMode()
        {
            DependencyService.Get<ISleepModeService>().Enable();
        }

        /// <summary>
        /// The service is resolved on every call. Sleep is disabled just before recording, and
        /// EnableSleepMode runs on every stop path and on start failure.
        /// </summary>
        private static void DisableSleepMode()
        {
            DependencyService.Get<ISleepModeService>().Disable();
        }

        private void ShowStatusLabel(string text, Color? color = null, bool? isBlinking = false)
        {
            StatusLabel.IsVisible = true;
            StatusLabel.Text = text;
            StatusLabel.TextColor = color ?? (Color) Application.Current.Resources["PrimaryColor"];
            // Every call rewrites the flag, so a later non-blinking call also stops a blink loop
            // that is already running.
            _isStatusLabelBlinking = isBlinking ?? false;

            // toggle blink
            if (!(isBlinking ?? false))
            {
                return;
            }

            // The loop fades between opacity 1 and 0.3 over 500 ms, then pauses 50 ms, giving
            // roughly a 1.1 s full cycle. When the flag clears, opacity goes back to 1.
            Task.Run(async () =>
            {
                while (_isStatusLabelBlinking)
                {
                    await StatusLabel.FadeTo(StatusLabel.Opacity < 1 ? 1 : 0.3, 500);
                    await Task.Delay(50);
                }
                
                StatusLabel.Opacity = 1;
            });
        }

        private void OnAgreeCheckBoxTapped(object sender, EventArgs e)
        {
            // AgreeCheckBox is disabled while recording, so tapping its label can't flip consent
            // mid-recording.
            if (!AgreeCheckBox.IsEnabled)
            {
                return;
            }
            
            AgreeCheckBox.IsChecked = !AgreeCheckBox.IsChecked;
        }

        private void OnAgreeCheckBoxCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // The same guard keeps StartButton's enabled state unchanged while the checkbox is
            // locked.
            if (!AgreeCheckBox.IsEnabled)
            {
                return;
            }
            
            StartButton.IsImageButtonEnabled = AgreeCheckBox.IsChecked;
        }

        private void OnRecorderAudioInputReceived(object sender, string e)
        {
            // This handler may arrive off the main thread, so the view changes are marshalled onto
            // it.
            Device.BeginInvokeOnMainThread(async () =>
            {
                _filePath = e;

                StartButton.IsImageButtonEnabled = true;
                ProcessingIndicator.IsVisible = false;
                StatusLabel.IsVisible = false;

                // A null or whitespace path means no usable recording came back. Submit stays
                // hidden and an error alert is shown instead.
                SubmitButton.IsVisible = !string.IsNullOrWhiteSpace(_filePath);

                if (string.IsNullOrWhiteSpace(_filePath))
                {
                    await DisplayAlert(AppResources.Error, AppResources.SomethingWentWrongTryAgainPlease, AppResources.Ok);

                    return;
                }

                ShowStatusLabel(AppResources.ChestPainStudyPage_ProcessingCompletedPleaseSubmitYourRecording);
            });
        }

        #endregion

        #region -- Event handlers --

        private async void OnSkipButtonClicked(object sender, EventArgs e)
        {
            // IsBusy blocks a second tap from starting another stop and pop while one is in
            // progress.
            if (IsBusy || !SkipButton.IsEnabled)
            {
                return;
            }
            IsBusy = true;
            // Passing true makes StopRecordingAsync pass false to StopRecording and hide the
            // recording UI at once.
            await StopRecordingAsync(true);

            try
            {
                await Navigation.PopAsync();
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void OnStartButtonClicked(object sender, EventArgs e)
        {
            if (_recorder.IsRecording || !StartButton.IsImageButtonEnabled)
            {
                return;
            }

            // Check Permissions
            var status = await Permissions.CheckStatusAsync<Permissions.Microphone>();
            // Permission is requested only when not already granted. If it is still denied, the
            // tap ends silently.
            if (status != PermissionStatus.Granted)
            {
                status = await Permissions.RequestAsync<Permissions.Microphone>();
            }

            if (status != PermissionStatus.Granted)
            {
                return;
            }

            // The device stays awake for the length of the recording. The catch below re-enables
            // sleep if starting fails.
            DisableSleepMode();

            try
            {
                await _recorder.StartRecording();

                (AgreeCheckBox.IsEnabled, StartButton.IsVisible, SubmitButton.IsVisible) = (false, false, false);
                StopButton.IsVisible = true;
                ShowStatusLabel(AppResources.ChestPainStudyPage_Recording, Color.Red, true);
            }
            catch (Exception ex)
            {
                EnableSleepMode();
                HandleException(ex, "OnStartButtonClicked");
            }
        }

        private async void OnStopButtonClicked(object sender, EventArgs e)
        {
            await StopRecordingAsync();
        }

        private async void OnSubmitButtonClicked(object sender, EventArgs e)
        {
            // Submission needs a recorded file path. IsBusy prevents a double upload.
            if (IsBusy || string.IsNullOrWhiteSpace(_filePath))
            {
                return;
            }

            IsBusy = true;
            (SkipButton.IsEnabled, StartButton.IsImageButtonEnabled, StopButton.IsImageButtonEnabled) =
                (false, false, false);
            ProcessingIndicator.IsVisible = true;
            ShowStatusLabel(AppResources.ChestPainStudyPage_Submitting);

            try
            {
                // The stream is disposed once the upload finishes or throws, releasing the file.
                using (var stream = File.Open(_filePath, FileMode.Open))
                {
                    await Services.SaveDoctorComment(_survey.VisitorUId, DoctorInitialsEntry.Text, stream, this);
                }
                
                _survey.IsChestPainSurveyTypeVisible = false;
                ProcessingIndicator.IsVisible = false;
                StatusLabel.IsVisible = false;

                await DisplayAlert(string.Empty, AppResources.ChestPainStudyPage_RecordingSuccessfullySubmitted,
                    AppResources.Ok);
                await Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                (SkipButton.IsEnabled, StartButton.IsImageButtonEnabled, StopButton.IsImageButtonEnabled) =
                    (true, true, true);
                ProcessingIndicator.IsVisible = false;
                // _filePath is left set and the buttons are re-enabled, so the user can submit the
                // same recording again.
                ShowStatusLabel(AppResources.ChestPainStudyPage_PleaseTryAgainToSubmitYourRecording);
                HandleException(ex, "OnSubmitButtonClicked");
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion

        #region -- IProgress<int> implementation --
        
        public void Report(int value)
        {
            // Report may be called off the UI thread, so the label update is marshalled to it. For
            // example, a value of 40 shows the submitting text followed by 40%.
            Device.InvokeOnMainThreadAsync(() => ShowStatusLabel($"{AppResources.ChestPainStudyPage_Submitting} {value}%"));
        }

        #endregion

        private async Task StopRecordingAsync(bool isCancellation = false)
        {
            // Sleep is re-enabled before the recording check, so the skip path restores it even
            // when nothing was recording.
            EnableSleepMode();
            
            if (!_recorder.IsRecording)
            {
                return;
            }

            StartButton.IsVisible = true;
            (StartButton.IsImageButtonEnabled, StopButton.IsVisible) = (false, false);

            // Cancellation clears the status UI immediately. A normal stop shows the processing
            // indicator, which OnRecorderAudioInputReceived later hides.
            if (isCancellation)
            {
                (_isStatusLabelBlinking, ProcessingIndicator.IsVisible, StatusLabel.IsVisible) = (false, false, false);
            }
            else
            {
                ProcessingIndicator.IsVisible = true;
                ShowStatusLabel(AppResources.ChestPainStudyPage_ProcessingYourRecording);
            }

            try
            {
                await _recorder.StopRecording(!isCancellation);
            }
            catch (Exception ex)
            {
                // Failures while cancelling are ignored because the page is being left anyway.
                if (!isCancellation)
                {
                    HandleException(ex, "StopRecordingAsync");
                }
            }

            if (isCancellation)
            {
                // After a normal stop, OnRecorderAudioInputReceived re-enables StartButton. A
                // cancellation re-enables it here instead.
                StartButton.IsImageButtonEnabled = true;
            }
        }
    }
}
