using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using TalvaVio.BindingConverters;
using TalvaVio.ViewModels;
using TalvaVioApi.Common.V1;
using Xamarin.Forms;
using Xunit;
using static TalvaVio.Tests.Journey;
using static TalvaVio.Tests.TriageJobsTests;

namespace TalvaVio.Tests
{
    /// <summary>
    /// The jobs from the summary on: submit, the triage wait, the wait countdown and the elapsed
    /// notice, cancelling the visit, and the chest-pain study's voice recording.
    /// </summary>
    public class AfterSubmitJobsTests : IClassFixture<ApiServerFixture>
    {
        // A visit is called at once and triaged in 6 s; the doctors are quick, so the server's
        // wait is one minute.
        const string QuickClock = "--Clock:CallMinutes=0 --Clock:TriageMinutes=0.1 --Clock:DoctorMinutes=0.05";

        /// <summary>
        /// xUnit builds this fixture once for the class and passes the same instance to every test
        /// here.
        /// </summary>
        readonly ApiServerFixture _server;

        public AfterSubmitJobsTests(ApiServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void SummaryShowsTheVisitAndSendToNurseSavesItAndShowsTheComputedWait()
        {
            var run = new AppRun(_server.Url);
            var maria = Person.Maria;
            ToHospitalSelection(run);
            SelectHospital(run, Harbourview);
            WaitForPage(run, "PersonalRegistrationPage");
            // Registration is a series of steps on one page: each pass fills one step, and the
            // loop ends once the header names another page. The email and street address are typed
            // only on the step that shows their placeholder, so the loop does not need to know
            // which step holds them.
            while (Page(run).StartsWith("=== page: PersonalRegistrationPage "))
            {
                FillStep(run, maria);
                if (run.Screen.Contains("placeholder=\"name@example.com\""))
                    run.Type("placeholder=\"name@example.com\"", "maria@example.com");
                if (run.Screen.Contains("placeholder=\"Street address\""))
                    run.Type("placeholder=\"Street address\"", "12 King St W");
                NextStep(run);
            }
            Agree(run);
            Screening(run);
            Complaint(run, "cough", "Trouble breathing", "Short of breath");
            WaitForPage(run, "ComplaintPage4");
            FollowUp(run, "Can you speak in full sentences?", true);
            run.Tap("#next_button");
            WaitForPage(run, "SeverityPage");
            run.Tap("radio \"9\"");
            run.Tap("#next_button");
            Answer(run, "PainDescriptionPage", "#yes_button");
            Answer(run, "PainLocationPage", "#yes_button");
            Answer(run, "GenderPage", "#no_button");
            foreach (string page in new[] { "PregnancyPage", "FeverPage", "ChronicIllnessPage", "AllergyPage", "MedicationPage" })
                Answer(run, page, "#no_button");
            Answer(run, "HospitalNotePage", "#next_button");

            WaitForPage(run, "SummaryPage");
            // Age in whole years is the year difference, less one while this year's birthday is
            // still ahead. A 34-year difference with the birthday not yet reached gives 33, the
            // number the summary must show.
            int age = DateTime.Today.Year - maria.Year - (DateTime.Today < new DateTime(DateTime.Today.Year, maria.Month, maria.Day) ? 1 : 0);
            // The expected label texts, in screen order. The contact entry is one label, phone
            // then email, which Labels keeps joined by a line break.
            Assert.Equal(new[]
                {
                    "Summary", "Current location", "Harbourview General Hospital", "200 Harbourview Ave",
                    "Patient information", "Patient", $"Maria Santos, Female, {age}", "Contact", "4165550100\nmaria@example.com",
                    "Health card", "9064-172-381-EF", "Address", "12 King St W",
                    "Reasons for visit", "Main complaint", "cough, Trouble breathing", "Short of breath", "Can you speak in full sentences?", "Yes",
                    "Pain details", "Level 9, Acute, Central", "Pregnant", "No", "Fever", "No fever",
                    "Medical history", "No", "Allergies", "No", "Medications", "No"
                },
                Labels(run));

            // Submit opens a confirmation. "Make changes" must lead back to the summary without
            // sending anything, and Send then goes through Submit again and confirms.
            run.Tap("#next_button");
            WaitForPage(run, "ConfirmationPage");
            Assert.Contains("Are you sure?", run.Screen);
            run.Tap("Make changes");
            WaitForPage(run, "SummaryPage");
            Send(run);

            // WaitTime is in minutes, as the TimeSpan.FromMinutes below shows. It must be positive
            // for the countdown text to be worth checking.
            var survey = Survey();
            Assert.True(survey.WaitTime > 0, $"wait {survey.WaitTime}");
            // The page opens with "Approximately … after triage"; its countdown's first tick, at
            // once, rewrites the label.
            WaitUntil(run, screen => screen.Contains($"label \"Up next in approximately {TimeToStringConverter.FormatTime(TimeSpan.FromMinutes(survey.WaitTime))}\""));
            // The server's wait only shrinks as time passes.
            Assert.InRange(Ask(s => s.GetWaitTime(survey.VisitorUId, 0)), survey.WaitTime - 1, survey.WaitTime);
            // A risk-order-1 complaint gives level 2, and the stored pain rating 9 makes it 1.
            Assert.Equal(1, Ask(s => s.GetCtas(survey.VisitorUId)).Ctas);
            // The saved visitor now holds the card.
            Assert.Equal(HealthCardValidationStatus.Duplicate, Ask(s => s.ValidateHealthCard(survey.Visitor)));
        }

        // Covers the status poll (J18) and the countdown it leads to (J19).
        [Fact]
        public void StatusPollSeesTriagingAndTheWaitPageCountsDownToTheElapsedNotice()
        {
            // With its own quick-clock server, triage ends within seconds and the wait is one
            // minute. `using var` stops that process when the test ends, whether it passes or
            // fails.
            using var server = new ApiServer(QuickClock);
            var run = new AppRun(server.Url);
            ToComplaintPage(run, QueenStreet, Person.Ann);
            ToSummary(run);
            Send(run);

            // Triage is left to finish on the server's clock: the test waits for "Triage
            // completed" rather than tapping anything.
            WaitUntil(run, screen => screen.Contains("label \"Triage completed\""));
            WaitForPage(run, "WaitPage");
            Assert.Equal(1, Survey().WaitTime);
            // Flat drops carriage returns, so each \n in the pattern is a line break and each `.*`
            // stays on one line. The match is the hospital label, any one line, a line with the
            // "Total predicted wait" label, then a line with the "1 min" label.
            Assert.Matches("label \"Queen Street Community Hospital\"\n.*\n.*label \"Total predicted wait\"\n.*label \"1 min\"", Flat(run));
            // The countdown view model is taken straight from the current page's binding context.
            // If the wait page binds anything else, the cast throws InvalidCastException.
            var countdown = (CircularProgressViewModel)((NavigationPage)Application.Current.MainPage).CurrentPage.BindingContext;
            // ProgressTime is the time left. About a second in, it must lie between 40 and 62
            // seconds of the one-minute wait.
            run.Do("wait 1100");
            TimeSpan first = countdown.ProgressTime;
            Assert.InRange(first, TimeSpan.FromSeconds(40), TimeSpan.FromSeconds(62));
            // Two seconds later the time left must have dropped by one to three seconds, which
            // shows the countdown keeps ticking rather than standing still.
            run.Do("wait 2000");
            Assert.InRange(first - countdown.ProgressTime, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(3));

            // Up to 70 seconds are allowed for the rest of the minute to run out and the elapsed
            // notice to replace the wait page.
            WaitUntil(run, screen => Page(run).StartsWith("=== page: ElapsedPage "), 70000);
            Assert.Contains("Your predicted wait time has passed.", run.Screen);
            // This visit did not take the chest-pain route, so the elapsed notice must not offer
            // the study.
            Assert.DoesNotContain("Chest pain study", run.Screen);
        }

        // Also "Doctor called me now" on the wait page (J19).
        [Fact]
        public void AlreadyTriagedTellsTheServerAndMovesToTheWaitPageWhereDoctorCalledOpensTheElapsedNotice()
        {
            // Uses the shared server; the visit's status is read back from it by UId through Ask.
            var run = new AppRun(_server.Url);
            ToComplaintPage(run, QueenStreet, Person.John);
            ToSummary(run);
            Send(run);
            string uid = Survey().VisitorUId;
            Assert.Contains("label \"Information submitted\"", run.Screen);
            Assert.Equal(PatientStatusCode.Waiting, Ask(s => s.GetPatientStatus(uid)));

            run.Tap("I have already been triaged");
            WaitUntil(run, screen => screen.Contains("label \"Triage completed\""));
            Assert.Equal(PatientStatusCode.TriagedNoEc, Ask(s => s.GetPatientStatus(uid)));
            WaitForPage(run, "WaitPage");

            // "A doctor has called me in" opens the elapsed notice at once, without waiting for
            // the countdown to run out.
            run.Tap("A doctor has called me in");
            WaitForPage(run, "ElapsedPage");
            Assert.Contains("Your predicted wait time has passed.", run.Screen);
            Assert.DoesNotContain("Chest pain study", run.Screen);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CancelWaitsForTheTickThenTheServerMarksTheVisitCancelled(bool fromWaitPage)
        {
            var run = new AppRun(_server.Url);
            ToComplaintPage(run, QueenStreet, fromWaitPage ? Person.Ann : Person.Raj);
            ToSummary(run);
            Send(run);
            string uid = Survey().VisitorUId;
            if (fromWaitPage)
            {
                run.Tap("I have already been triaged");
                WaitForPage(run, "WaitPage");
            }

            run.Tap("#cancel_visit_button");
            WaitForPage(run, "CancelPage");
            // Cancel tapped without ticking the agreement. After 200 ms the app must still be on
            // CancelPage, and the server must not have finalized the visit.
            run.Tap("#cancel_button");
            run.Do("wait 200");
            Assert.StartsWith("=== page: CancelPage ", Page(run));
            Assert.NotEqual(PatientStatusCode.FinalizedByCancellation, Ask(s => s.GetPatientStatus(uid)));

            // With the agreement ticked, the same button finishes the job: the cancelled page
            // appears and the server's status becomes FinalizedByCancellation.
            run.Tap("I have read and understood the above, and I agree.");
            run.Tap("#cancel_button");
            WaitForPage(run, "CanceledPage");
            Assert.Contains("Your visit has been cancelled.", run.Screen);
            Assert.Equal(PatientStatusCode.FinalizedByCancellation, Ask(s => s.GetPatientStatus(uid)));
        }

        [Fact]
        public void ChestPainStudyRecordsKeepingTheScreenAwakeAndUploadsTheRecording()
        {
            // A fresh folder in the temp directory, made unique by a GUID, becomes this server's
            // recordings folder. The finally block deletes it whether the test passes or fails.
            string folder = Path.Combine(Path.GetTempPath(), "talvavio-recordings-" + Guid.NewGuid().ToString("N"));
            using var server = new ApiServer($"--RecordingsFolder={folder}");
            try
            {
                var run = new AppRun(server.Url);
                ToComplaintPage(run, Bayview, Person.Ann);
                ChestPainToSummary(run);
                Send(run);

                // The chest-pain complaint opens the study over the elapsed notice.
                run.Tap("A doctor has called me in");
                WaitForPage(run, "ChestPainStudyPage");
                // Record stays dimmed until the recording consent is ticked and the doctor's
                // initials are typed. Tapping it before then must not start a recording.
                Assert.Contains("tap \"Record\" (dimmed)", run.Screen);
                run.Tap("tap \"Record\"");
                Assert.DoesNotContain("Recording...", run.Screen);

                run.Tap("I agree to the recording.");
                TypeAfter(run, "Doctor's initials", "entry", "JS");
                // With both given, Record keeps the screen awake and shows "Recording..."; Stop
                // lets the screen sleep again.
                run.Tap("tap \"Record\"");
                Assert.Contains("!!! screen: kept awake", run.Screen);
                Assert.Contains("label \"Recording...\"", run.Screen);
                // About 1.5 s of recording, which the size check at the end relies on.
                run.Do("wait 1500");
                run.Tap("tap \"Stop\"");
                Assert.Contains("!!! screen: may sleep again", run.Screen);
                // Submit appears only once processing is done, so the test waits for it rather
                // than tapping at once.
                WaitUntil(run, screen => screen.Contains("tap \"Submit\""));
                Assert.Contains("Processing is complete. Please submit your recording.", run.Screen);

                run.Tap("tap \"Submit\"");
                // The alert confirms the upload. Answering OK returns to the elapsed notice, which
                // must no longer offer the study.
                WaitUntil(run, screen => screen.Contains("!!! dialog: ALERT \"\": Your recording was submitted."));
                run.Answer("OK");
                WaitForPage(run, "ElapsedPage");
                Assert.DoesNotContain("Chest pain study", run.Screen);

                // One complete WAV file, its chunks joined, with at least the 1.5 s of sound.
                string file = Assert.Single(Directory.GetFiles(folder));
                // The file name starts with the visitor's UId and a hyphen.
                Assert.StartsWith(Survey().VisitorUId + "-", Path.GetFileName(file));
                byte[] bytes = File.ReadAllBytes(file);
                // Checks the RIFF header: "RIFF" in bytes 0–3, "WAVE" in bytes 8–11, and a size
                // field at byte 4 equal to the file length minus those first 8 bytes. That last
                // check ties the header to the joined chunks.
                Assert.Equal("RIFF", Encoding.ASCII.GetString(bytes, 0, 4));
                Assert.Equal("WAVE", Encoding.ASCII.GetString(bytes, 8, 4));
                Assert.Equal(bytes.Length - 8, BitConverter.ToInt32(bytes, 4));
                // The file must exceed 44 header bytes plus 16000 × 2 × 3 / 2 = 48000 bytes, that
                // is 48044 bytes in all. 48000 bytes is 1.5 s at 16000 two-byte samples a second.
                Assert.True(bytes.Length > 44 + 16000 * 2 * 3 / 2, $"{bytes.Length} bytes");
            }
            finally
            {
                // Removes the recordings folder; Directory.Delete with true also deletes its
                // files.
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        // ---- steps ----

        /// <summary>On the summary: Submit, then "Send to nurse"; waits for the triage wait page.</summary>
        internal static void Send(AppRun run)
        {
            run.Tap("#next_button");
            WaitForPage(run, "ConfirmationPage");
            run.Tap("Send to nurse");
            // Returns only once the triage wait page shows, so callers can read Survey() and the
            // server's status straight away.
            WaitForPage(run, "TriageWaitPage");
        }

        /// <summary>
        /// From the complaint page of a chest-pain hospital to the summary: the chest-pain complaint
        /// (which starts the study), the shortest answers to its survey, pain 0, male, No to the rest.
        /// </summary>
        internal static void ChestPainToSummary(AppRun run)
        {
            // The chest-pain complaint, answered Yes to pain right now and No to shortness of
            // breath, before the study's own survey pages.
            Complaint(run, "chest", "Chest pain or pressure", "Chest pain");
            WaitForPage(run, "ComplaintPage4");
            FollowUp(run, "Is the pain there right now?", true);
            FollowUp(run, "Do you feel short of breath?", false);
            run.Tap("#next_button");
            WaitForPage(run, "SurveyPage");
            run.Tap("[chest_c.png]");
            run.Tap("radio \"Constant\"");
            // TapAfter takes the "No" radio that follows this question's text, since more than one
            // question on the page offers "No".
            TapAfter(run, "Does the pain spread", "radio \"No\"");
            run.Tap("#next_button");
            WaitUntil(run, screen => screen.Contains("Where is the pain strongest?"));
            TypeAfter(run, "How long have you had chest pain problems?", "placeholder=\"Months\"", "3");
            run.Tap("radio \"Left side\"");
            TapAfter(run, "Is the pain worse when you press", "radio \"No\"");
            run.Tap("radio \"None\"");
            run.Tap("#next_button");
            WaitUntil(run, screen => screen.Contains("Which symptoms come with the pain?"));
            Tick(run, "Sweating");
            run.Tap("#next_button");
            WaitForPage(run, "SeverityPage");
            FromSeverityToNotes(run);
            run.Tap("#next_button");
            WaitForPage(run, "SummaryPage");
        }

        /// <summary>
        /// Waiting for the page first keeps a tap from landing on the previous page's button of the
        /// same name.
        /// </summary>
        static void Answer(AppRun run, string page, string button)
        {
            WaitForPage(run, page);
            run.Tap(button);
        }

        /// <summary>The texts of the labels on the screen, in order; a text of several lines keeps its line breaks.</summary>
        static string[] Labels(AppRun run)
        {
            // Matches numbered lines of the form `N. label "text"`, so a text cannot hold a double
            // quote. Whitespace around each line break inside a text shrinks to a single \n, so
            // "a\n   b" becomes "a\nb".
            return Regex.Matches(Flat(run), @"^\s*\d+\. label ""([^""]*)""", RegexOptions.Multiline)
                .Select(m => Regex.Replace(m.Groups[1].Value, @"\s*\n\s*", "\n"))
                .ToArray();
        }

        /// <summary>Asks the server through the app's own client (and its token).</summary>
        static T Ask<T>(Func<Services, Task<T>> call)
        {
            // The call runs on the thread pool while this thread blocks for its result.
            // GetAwaiter().GetResult() rethrows the call's own exception rather than an
            // AggregateException.
            Services services = ((App)Application.Current).Services;
            return Task.Run(() => call(services)).GetAwaiter().GetResult();
        }

        static string Flat(AppRun run)
        {
            // Removes carriage returns so patterns built on \n match line by line.
            return run.Screen.Replace("\r", "");
        }
    }
}
