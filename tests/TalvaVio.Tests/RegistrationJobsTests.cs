/*
 * End-to-end tests that drive the app through AppRun and check the text dump of its screen: the
 * page header, widget ids, and the texts each hospital's config makes the pages show. Each test
 * starts a new AppRun on the shared server's URL, uses the Journey steps to reach hospital
 * selection or registration, and then asserts what appears and where a tap leads. Two tests also
 * start a second ApiServer with `using`, so it is disposed when the test ends. One of them points
 * the running app at that server through the hidden seven-tap prompt. The other starts it with a
 * different client id to make the sign-in fail. Row builds a regex that matches one hospital's
 * entry across consecutive screen lines.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using TalvaVioApi.Common.V1;
using Xamarin.Forms;
using Xunit;
using static TalvaVio.Tests.Journey;

namespace TalvaVio.Tests
{
    /// <summary>
    /// With IClassFixture, xunit creates one ApiServerFixture for all tests in this class and
    /// disposes it after the last one, so every test here talks to the same server instance.
    /// </summary>
    public class RegistrationJobsTests : IClassFixture<ApiServerFixture>
    {
        readonly ApiServerFixture _server;

        /// <summary>
        /// xunit builds a new instance of this class for each test and passes in the same fixture
        /// each time.
        /// </summary>
        public RegistrationJobsTests(ApiServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void HospitalSelectionListsNearestFirstWithTimesThenSelectOpensRegistration()
        {
            var run = new AppRun(_server.Url);
            ToHospitalSelection(run);

            // Each quoted name's index in the screen text is found; -1 means the name is missing.
            // If the indices equal their own sorted order, the names appear top to bottom as
            // listed, e.g. [120, 340, 560, 780]. Had Bayview come above Harbourview, the sorted
            // list would differ and the check would fail.
            var positions = new[] { QueenStreet, Harbourview, Bayview, LeslieValley }.Select(name => run.Screen.IndexOf($"\"{name}\"")).ToList();
            Assert.DoesNotContain(-1, positions);
            Assert.Equal(positions.OrderBy(p => p), positions);
            // Row ties each name to its driving time (1, 2, 16 and 27 minutes). The wait time only
            // has to be a number of hours or minutes.
            Assert.Matches(Row(QueenStreet, "1 Minute"), run.Screen);
            Assert.Matches(Row(Harbourview, "2 Minutes"), run.Screen);
            Assert.Matches(Row(Bayview, "16 Minutes"), run.Screen);
            Assert.Matches(Row(LeslieValley, "27 Minutes"), run.Screen);

            // The link's page is checked, then back returns to the list, so the same run can go on
            // to select a hospital.
            run.Tap("I don't see my hospital");
            Assert.Contains("=== page: NoHospitalPage", run.Screen);
            Assert.Contains("This app is not yet available at your hospital.", run.Screen);
            run.Do("back");

            // Harbourview's first step (from its config) asks for the names and the birth date only.
            SelectHospital(run, Harbourview);
            WaitForPage(run, "PersonalRegistrationPage");
            // The page header can be present before the step's fields are, so the test waits for
            // the year entry before asserting on the fields.
            WaitUntil(run, screen => screen.Contains("#dob_year_entry"));
            Assert.Contains("placeholder=\"Enter your first name\"", run.Screen);
            Assert.DoesNotContain("#card_entry_1", run.Screen);
        }

        [Fact]
        public void EpicHospitalAsksAboutThePatientPortal()
        {
            var run = new AppRun(_server.Url);
            ToHospitalSelection(run);
            SelectHospital(run, QueenStreet);
            // Queen Street opens EpicRegistrationPage rather than PersonalRegistrationPage.
            WaitForPage(run, "EpicRegistrationPage");
            Assert.Contains("Do you have a patient portal account?", run.Screen);

            // Yes: the sign-in opens and hands back its state; the app goes no further.
            run.Tap("#yes_button");
            // The sign-in line must carry a URL whose state parameter is exactly 64 lowercase hex
            // characters.
            Assert.Matches(@"!!! sign-in: https://\S+&state=[0-9a-f]{64}", run.Screen);
            Assert.StartsWith("=== page: EpicRegistrationPage", Page(run));
            // The page stays the same and no dialog appears, so answering Yes leaves the visitor
            // here.
            Assert.DoesNotContain("dialog", run.Screen);

            // No: Queen Street's config has one step with an optional health card.
            run.Tap("#no_button");
            WaitForPage(run, "PersonalRegistrationPage");
            WaitUntil(run, screen => screen.Contains("#card_entry_1"));
            Assert.Contains("#ohip_optional", run.Screen);
            Assert.Contains("#dob_year_entry", run.Screen);
        }

        [Fact]
        public void RegistrationShowsErrorTextsAndChecksTheCardWithTheRegistry()
        {
            var run = new AppRun(_server.Url);
            ToHospitalSelection(run);
            SelectHospital(run, Harbourview);
            WaitForPage(run, "PersonalRegistrationPage");
            // Next is dimmed while the step loads. Waiting until it is not dimmed lets the
            // empty-form tap below show the field errors. firstStep keeps the header so later
            // asserts can tell whether the step changed.
            WaitUntil(run, screen => !screen.Contains("(dimmed) #next_button"));
            string firstStep = Page(run);

            // Next on an empty step shows one error for each missing field.
            run.Tap("#next_button");
            Assert.Contains("Please enter your first name.", run.Screen);
            Assert.Contains("Please enter your last name.", run.Screen);
            Assert.Contains("Please enter your date of birth.", run.Screen);

            // A date of tomorrow fails the local date check: IsValidDob accepts nothing after
            // today.
            DateTime tomorrow = DateTime.Today.AddDays(1);
            FillStep(run, new Person { FirstName = "Ann", LastName = "Lee", Year = tomorrow.Year, Month = tomorrow.Month, Day = tomorrow.Day });
            run.Tap("#next_button");
            Assert.Contains("Please enter a valid date of birth.", run.Screen);
            Assert.Equal(firstStep, Page(run));

            // Ann with a birth date the registry does not have for her card.
            var ann = Person.Ann;
            // 1981 passes the local check, but it differs from the 1980 the registry holds for
            // Ann's card. The mismatch therefore only appears when the card is checked on the next
            // step.
            ann.Year = 1981;
            FillStep(run, ann);
            NextStep(run);
            string cardStep = Page(run);

            // Seven card digits and an address without a dot in the domain trigger both format
            // errors. A phone is typed so that field is filled.
            run.Type("#card_entry_1", "1234");
            run.Type("#card_entry_2", "56");
            run.Type("placeholder=\"name@example.com\"", "a@b");
            run.Type("placeholder=\"(555) 555-5555\"", ann.Phone);
            run.Tap("#next_button");
            Assert.Contains("Please enter a valid health card number.", run.Screen);
            Assert.Contains("Please enter a valid email address.", run.Screen);

            // The email is cleared, and FillStep types the full card over the partial entries. The
            // registry answer arrives later, hence the wait for #ohip_error.
            run.Type("placeholder=\"name@example.com\"", "");
            FillStep(run, ann);
            run.Tap("#next_button");
            WaitUntil(run, screen => screen.Contains("#ohip_error"));
            Assert.Contains("The date of birth does not match this health card.", run.Screen);

            // This Person has only a card set, and this step shows no name or date fields. So the
            // names checked are still Ann's from the first step, and Raj's card fails on the name.
            FillStep(run, new Person { Card = Person.Raj.Card });
            run.Tap("#next_button");
            WaitUntil(run, screen => screen.Contains("The name does not match this health card."));
            Assert.Equal(cardStep, Page(run));

            // Back to the first step to correct the birth date; then Ann's own card passes.
            run.Do("back");
            Assert.Equal(firstStep, Page(run));
            FillStep(run, Person.Ann);
            NextStep(run);
            FillStep(run, Person.Ann);
            NextStep(run);
            Assert.Contains("placeholder=\"Street address\"", run.Screen);
            NextStep(run);
            Assert.StartsWith("=== page: ConsentPage", Page(run));
        }

        [Fact]
        public void UnderEighteenGetsTheUnderAgeNotice()
        {
            var run = new AppRun(_server.Url);
            ToHospitalSelection(run);
            SelectHospital(run, Harbourview);
            WaitForPage(run, "PersonalRegistrationPage");

            // Register keeps filling steps while PersonalRegistrationPage is shown. With a 2010
            // birth date it stops on UnderAgePage instead of consent.
            Register(run, Person.Chloe);

            Assert.StartsWith("=== page: UnderAgePage", Page(run));
            Assert.Contains("This app is only for patients 18 years of age or older.", run.Screen);
        }

        [Fact]
        public void NoHealthCardLinkFollowsOhipOptional()
        {
            var run = new AppRun(_server.Url);
            ToHospitalSelection(run);

            // Bayview has no OhipOptional: the link ends at the no-health-card notice.
            SelectHospital(run, Bayview);
            WaitForPage(run, "PersonalRegistrationPage");
            // The link is only tapped once it is on screen, because the step's content loads after
            // the page header.
            WaitUntil(run, screen => screen.Contains("I don't have a health card"));
            run.Tap("I don't have a health card");
            Assert.StartsWith("=== page: NoHealthCardPage", Page(run));
            Assert.Contains("A valid health card is needed to use this app.", run.Screen);

            // Harbourview has OhipOptional=true: an adult goes on to the consent.
            run.Do("back");
            run.Do("back");
            WaitForPage(run, "HospitalSelectionPage");
            SelectHospital(run, Harbourview);
            WaitForPage(run, "PersonalRegistrationPage");
            FillStep(run, Person.Ann);
            NextStep(run);
            // Ann has filled the first step. Tapping the link on the card step skips the card and
            // goes on to consent.
            run.Tap("I don't have a health card");
            Assert.StartsWith("=== page: ConsentPage", Page(run));
        }

        [Fact]
        public void ConsentShowsTheHospitalsTextAndNextWaitsForAgree()
        {
            var run = new AppRun(_server.Url);
            ToHospitalSelection(run);
            SelectHospital(run, Bayview);
            WaitForPage(run, "PersonalRegistrationPage");
            Register(run, Person.Maria);
            WaitForPage(run, "ConsentPage");

            // These texts come from Bayview's consent configuration, not from fixed app strings.
            Assert.Contains("Bayview Regional Hospital uses your answers to prepare your visit.", run.Screen);
            Assert.Contains("I have read the consent and agree to take part.", run.Screen);
            Assert.Contains("If you come in with chest pain you may be asked extra questions", run.Screen);

            run.Tap("#next_button");
            Assert.StartsWith("=== page: ConsentPage", Page(run));
            run.Tap("tap \"I don't agree\"");
            run.Tap("#next_button");
            Assert.StartsWith("=== page: ConsentPage", Page(run));

            // Bayview has no screening: Agree and Next open the complaint page.
            run.Tap("tap \"I agree\"");
            run.Tap("#next_button");
            WaitForPage(run, "ComplaintPage1");
        }

        [Fact]
        public void ScreeningAsksVaccinationAndEveryQuestionThenOpensTheComplaintPage()
        {
            string[] questions =
            {
                "Have you travelled outside the country in the last 14 days?",
                "Has anyone you live with travelled outside the country in the last 14 days?",
                "Have you been in close contact with someone who has COVID-19?",
                "Have you tested positive for COVID-19 in the last 10 days?",
                "Do you have a fever or chills?",
                "Do you have a new cough or shortness of breath?",
                "Have you lost your sense of taste or smell?",
                "Are you wearing a mask?",
                "Have you been told to self-isolate?"
            };
            var run = new AppRun(_server.Url);
            ToHospitalSelection(run);
            SelectHospital(run, Harbourview);
            WaitForPage(run, "PersonalRegistrationPage");
            Register(run, Person.John);
            Agree(run);

            WaitForPage(run, "VaccinationStatusPage");
            foreach (string option in new[] { "Fully vaccinated", "Partially vaccinated", "Not vaccinated", "Prefer not to say" })
                Assert.Contains($"tap \"{option}\"", run.Screen);
            run.Tap("tap \"Partially vaccinated\"");

            WaitForPage(run, "SymptomsPage");
            foreach (string category in new[] { "Travel risk", "COVID-19 screening", "Symptoms", "Precautions" })
                Assert.Contains($"label \"{category}\"", run.Screen);
            // Every question but the last is answered, so Next stays dimmed and tapping it does
            // not leave SymptomsPage.
            foreach (string question in questions.Take(questions.Length - 1))
                AnswerScreening(run, question, false);
            Assert.Contains("(dimmed) #next_button", run.Screen);
            run.Tap("#next_button");
            Assert.StartsWith("=== page: SymptomsPage", Page(run));

            run.Tap("#no_to_all");
            Assert.DoesNotContain("(dimmed) #next_button", run.Screen);

            // Yes to travel: a country picker, and the picked country can be removed again.
            AnswerScreening(run, questions[0], true);
            // This picks entry 2 of the country picker; the chosen country is then shown as a
            // label and removed again with the minus icon.
            run.Do($"pick {run.Number("picker \"Select a country\"")} 2");
            Assert.Contains("label \"France\"", run.Screen);
            run.Tap("Minus.png");
            Assert.DoesNotContain("label \"France\"", run.Screen);

            run.Tap("#next_button");
            WaitForPage(run, "ComplaintPage1");
        }

        [Fact]
        public void ClientSignsInAgainWhenTheServerDoesNotKnowItsToken()
        {
            // `using var` disposes the second server at the end of the method, after the app has
            // used it.
            using var otherServer = new ApiServer();
            var run = new AppRun(_server.Url);
            ToHospitalSelection(run);
            // The token is read through the running App instance, to be compared after the switch.
            var app = (App)Application.Current;
            string firstToken = app.ApiToken;

            // Back to the first page; seven taps on the circle point the app at the other server,
            // which has never seen the token the app still holds.
            run.Do("back");
            run.Do("back");
            run.Do("back");
            WaitForPage(run, "LanguagePage");
            for (int i = 0; i < 7; i++)
                run.Tap("[mainPageCircle.png]");
            run.Answer(otherServer.Url);

            // The list loads from the other server with no error dialog and a new token. This
            // shows the client signed in again rather than failing with the token the app already
            // held.
            ToHospitalSelection(run);
            Assert.Contains($"\"{Harbourview}\"", run.Screen);
            Assert.DoesNotContain("dialog", run.Screen);
            Assert.NotNull(app.ApiToken);
            Assert.NotEqual(firstToken, app.ApiToken);
        }

        [Fact]
        public void BadRequestBodiesBecomeTheClientsExceptions()
        {
            // The AppRun is only created so that Application.Current holds an App with its
            // Services.
            new AppRun(_server.Url);
            var services = ((App)Application.Current).Services;
            // GetAwaiter().GetResult() rethrows the task's own exception without wrapping it in
            // AggregateException, so Assert.Throws sees ApiBadRequestException itself.
            var badRequest = Assert.Throws<ApiBadRequestException>(
                () => Task.Run(() => services.SaveVisitor(new VisitorModel { HospitalId = 99 })).GetAwaiter().GetResult());
            Assert.Equal("UnknownHospital", badRequest.ErrorCode);
            Assert.Equal("Hospital 99 does not exist.", badRequest.Details);

            // A server that knows another client id refuses the sign-in with an OAuth error body.
            using var otherServer = new ApiServer("--Auth:ClientId=another-client");
            // A new AppRun replaces Application.Current, so Services is read again before the
            // call.
            new AppRun(otherServer.Url);
            services = ((App)Application.Current).Services;
            var signIn = Assert.Throws<ApiAuthenticationException>(
                () => Task.Run(() => services.GetHospitals(0, 0)).GetAwaiter().GetResult());
            Assert.Equal("E-1010", signIn.ErrorCode);
        }

        [Fact]
        public void CardCheckSendsTheNamesOnTheScreenAndOptionalEmergencyContactCanBeLeftEmpty()
        {
            var run = new AppRun(_server.Url);
            ToHospitalSelection(run);
            SelectHospital(run, Bayview);
            WaitForPage(run, "PersonalRegistrationPage");

            // Bayview's first step holds the names and the card: a wrong last name fails the
            // first Next, and once it is corrected a single Next goes on.
            var raj = Person.Raj;
            // One changed letter in the last name is enough for the registry to reject the card on
            // the first Next.
            raj.LastName = "Patil";
            FillStep(run, raj);
            run.Tap("#next_button");
            WaitUntil(run, screen => screen.Contains("The name does not match this health card."));
            FillStep(run, Person.Raj);
            NextStep(run);
            // Only the phone is typed on the second step; leaving the emergency contact empty
            // still lets Next reach consent.
            run.Type("placeholder=\"(555) 555-5555\"", Person.Raj.Phone);
            run.Tap("#next_button");
            WaitForPage(run, "ConsentPage");
        }

        // A hospital row: name, network, then driving time and a wait time in minutes or hours.
        static string Row(string hospital, string drivingTime)
        {
            // Each \n in the pattern must meet a real line break, and .* cannot cross one, so each
            // part is tied to one line. The name is on the first line, and "Driving time" is on
            // the third with its value on the next. Regex.Escape keeps any regex symbols in a name
            // literal.
            return $"\"{Regex.Escape(hospital)}\"\\n.*\\n.*\"Driving time\"\\n.*\"{drivingTime}\"\\n.*\"Expected wait time\"\\n.*\"\\d+ (Hours?|Minutes?)[^\"]*\"";
        }
    }
}
