/*
 * Shows a yes/no question as the first step of the registration progress bar and branches on the
 * answer. Yes starts an OAuth authorization-code sign-in in the system browser and accepts the
 * result only if the returned state matches the one sent. No fetches the hospital configuration
 * for the survey's hospital and moves to personal registration, carrying the same survey object
 * forward.
 */
using TalvaVio.Pages.BasePages;
using TalvaVio.Types;
using TalvaVio.Views;
using TalvaVioApi.Common.V1;
using System;
using Xamarin.Forms.Xaml;
using TalvaVio.Models;
using static TalvaVio.Views.BinaryView;
using System.Web;
using System.Net.Http;
using System.Security.Cryptography;
using Xamarin.Essentials;
using TalvaVio.Resources;

namespace TalvaVio.Pages.RegistrationPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EpicRegistrationPage : BasePage
    {
                
        public EpicRegistrationPage(Survey data)
        {            
            survey = data;

            var binaryView = new BinaryView()
            {
                QuestionText = AppResources.EpicRegistrationPage_DoYouHaveEpicMyChartAccount,
            };
            // Both handlers are async void, so each catches its own exceptions rather than letting
            // them escape to the caller.
            binaryView.OnYesButtonClicked += YesButtonClickedEvent;
            binaryView.OnNoButtonClicked += NoButtonClickedEvent;

            Content = CreateGridWithProgressBarAndContent(binaryView, ProgressBarSection.Registration, 1);
        }


        private Survey survey;

        public async void YesButtonClickedEvent()
        {
            try
            {
                var callbackUrl = $"callback{Uri.SchemeDelimiter}com.talvavio";
                var responseType = "code";
                var clientId = "YOUR_EPIC_CLIENT_ID";
                var state = CreateState();

                // Only redirect_uri is URL-encoded because it contains "://"; state is plain hex
                // and needs no encoding.
                var args = $"?response_type={responseType}&redirect_uri={HttpUtility.UrlEncode(callbackUrl)}&client_id={clientId}&state={state}";
                var epicAuthenticationUrl = $"https://apporchard.epic.com/interconnect-aocurprd-oauth/oauth2/authorize{args}";

                var tokenResult = await WebAuthenticator.AuthenticateAsync(new Uri(epicAuthenticationUrl), new Uri(callbackUrl));

                // A missing property bag, a missing state or any ordinal difference ends the
                // attempt without using the token.
                if (tokenResult?.Properties == null
                    || !tokenResult.Properties.TryGetValue("state", out var returnedState)
                    || !string.Equals(returnedState, state, StringComparison.Ordinal))
                {
                    LogService.Debug("Login state mismatch");
                    return;
                }

                var token = tokenResult?.AccessToken;
            }
            catch (OperationCanceledException)
            {
                LogService.Debug("Login canceled");
            }
            catch (Exception ex)
            {
                HandleException(ex, nameof(YesButtonClickedEvent));
            }
        }

        private static string CreateState()
        {
            var bytes = new byte[32];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            // BitConverter gives "AB-CD-…" (95 characters for 32 bytes); dropping dashes and
            // lowering leaves 64 hex characters.
            return BitConverter.ToString(bytes).Replace("-", string.Empty).ToLowerInvariant();
        }

        public async void NoButtonClickedEvent()
        {
            try
            {
                // If the fetch throws, HospitalConfig keeps its previous value.
                survey.HospitalConfig = await Services.GetHospitalConfig(hospitalId: survey.Hospital.HospitalId);
            }
            catch (Exception ex)
            {
                HandleException(ex, nameof(NoButtonClickedEvent));
            }

            // Runs after the try/catch, so navigation happens even when the fetch failed.
            await Navigation.PushAsync(new PersonalRegistrationPage(survey));
        }
    }
}
