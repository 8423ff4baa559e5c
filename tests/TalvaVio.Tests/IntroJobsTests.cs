/*
 * Tests the first pages of the app with no server at all: every AppRun points at a local port
 * where nothing listens, so each request fails as it would offline. They cover the language page
 * and the privacy page, the hidden prompt for the API address behind taps on the logo, the intro
 * sections and the agreement needed to go on, and the emergency question with its two ways
 * forward.
 */
using System.IO;
using Xamarin.Forms;
using Xunit;

namespace TalvaVio.Tests
{
    public class IntroJobsTests
    {
        // No server listens there, so a request fails as it does with no network.
        const string NoServer = "http://127.0.0.1:9";

        [Fact]
        public void FirstPageShowsTitleAndPrivacyConsiderationsOpensAndGoesBack()
        {
            var run = new AppRun(NoServer);

            Assert.Contains("Online self-assessment and individual wait time prediction", run.Screen);
            Assert.Contains("Get started", run.Screen);

            run.Tap("Privacy considerations");
            Assert.Contains("PrivacyConsiderationsPage", run.Screen);
            Assert.Contains("Privacy overview", run.Screen);

            // "back" from the privacy page returns to the language page, the first page.
            run.Do("back");
            Assert.Contains("LanguagePage", run.Screen);
        }

        [Fact]
        public void SevenLogoTapsAskForTheApiAddress()
        {
            var run = new AppRun(NoServer);
            var app = (App)Application.Current;
            Services services = app.Services;

            // Six taps on the logo show no prompt; the seventh opens one, filled in with the
            // current address.
            TapLogo(run, 6);
            Assert.DoesNotContain("PROMPT", run.Screen);
            TapLogo(run, 1);
            Assert.Contains($"initial=\"{NoServer}\"", run.Screen);
            // The answer is stored without its trailing slash, and App gets a new Services object.
            run.Answer("http://127.0.0.1:5555/");
            Assert.Equal("http://127.0.0.1:5555", Settings.ApiBaseUrl);
            Assert.NotSame(services, app.Services);

            TapLogo(run, 7);
            run.Answer("not a url");
            Assert.Equal("https://api.service.example", Settings.ApiBaseUrl);

            services = app.Services;
            TapLogo(run, 7);
            // Cancelling the prompt keeps both the address and the Services object unchanged.
            run.Answer("<cancel>");
            Assert.Equal("https://api.service.example", Settings.ApiBaseUrl);
            Assert.Same(services, app.Services);
        }

        [Fact]
        public void IntroSectionsExpandAndNextWaitsForAgreement()
        {
            var run = new AppRun(NoServer);
            run.Tap("Get started");

            foreach (string section in new[] { "How it works", "When not to use", "currently in a trial", "Terms of use", "Privacy policy" })
            {
                // Each section, tapped once, shows the collapse icon. Tapped again, it must give
                // back the earlier screen from the page header on; anything printed above the
                // header is left out of the comparison.
                string collapsed = run.Screen;
                run.Tap(section);
                Assert.Contains("collapse.png", run.Screen);
                run.Tap(section);
                Assert.Equal(collapsed, run.Screen.Substring(run.Screen.IndexOf("===")));
            }

            // The open Terms of use and Privacy policy sections must show the h1 heading of their
            // HTML file.
            run.Tap("Terms of use");
            Assert.Contains(FirstLine("terms_conditions.html"), run.Screen);
            run.Tap("Privacy policy");
            Assert.Contains(FirstLine("privacy_policy.html"), run.Screen);

            // Next without the agreement ticked stays on Intro1Page. With it ticked, Next moves on
            // to the emergency question.
            run.Tap("#next_button");
            Assert.Contains("Intro1Page", run.Screen);
            run.Tap("I agree to the terms of use");
            run.Tap("#next_button");
            Assert.Contains("AtEmergencyPage", run.Screen);
        }

        [Fact]
        public void EmergencyQuestionLeadsHomeOrToHospitalSelection()
        {
            var run = new AppRun(NoServer);
            run.Tap("Get started");
            run.Tap("I agree to the terms of use");
            run.Tap("#next_button");

            // "No" to the emergency question leads to the page saying the app is not for use at
            // home.
            run.Tap("#no_button");
            Assert.Contains("AtHomePage", run.Screen);
            Assert.Contains("not available for use at home", run.Screen);

            // After going back, "Yes" opens hospital selection. With no server, the app shows the
            // not-connected toast there.
            run.Do("back");
            run.Tap("#yes_button");
            Assert.Contains("HospitalSelectionPage", run.Screen);
            Assert.Contains("!!! toast: You are not connected to the internet.", run.Screen);
        }

        static void TapLogo(AppRun run, int times)
        {
            for (int i = 0; i < times; i++)
                run.Tap("mainPageCircle.png");
        }

        // The heading of an app-package file, as the web view shows it.
        static string FirstLine(string file)
        {
            // Reads the HTML file copied next to the test output, and returns the text between its
            // first <h1> and the following </h1>.
            string html = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, file));
            int start = html.IndexOf("<h1>") + 4;
            return html.Substring(start, html.IndexOf("</h1>") - start);
        }
    }
}
