/*
 * End-to-end tests that drive the app through an AppRun connected to one shared API server and
 * read back a text dump of the screen. Each test starts its own AppRun, walks to a page with the
 * Journey helpers and the steps below, acts on elements by their printed numbers, then checks both
 * the screen text and the Survey held by the running App. In that dump, lines read "N. text",
 * "(dimmed)" marks a disabled element, "(o)" a selected radio and "!!! dialog:" an open alert or
 * prompt, which run.Answer closes. The internal static steps call each other (ToSummary uses
 * ToNotes, which uses ToSeverity and FromSeverityToNotes), so a test can start its checks from any
 * point on the way.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using TalvaVio.Models;
using Xamarin.Forms;
using Xunit;
using static TalvaVio.Tests.Journey;

namespace TalvaVio.Tests
{
    /// <summary>
    /// The jobs from the complaint page to the summary: complaints, the chest-pain survey, pain,
    /// sex and gender, the triage questions, the condition/allergy/medication lists and the notes.
    /// </summary>
    public class TriageJobsTests : IClassFixture<ApiServerFixture>
    {
        /// <summary>
        /// One server serves every test in this class through xUnit's class fixture and is handed
        /// in by the constructor.
        /// </summary>
        readonly ApiServerFixture _server;

        public TriageJobsTests(ApiServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void ComplaintSearchCategoryReasonsAndASharedFollowUpAnsweredOnce()
        {
            var run = new AppRun(_server.Url);
            ToComplaintPage(run, LeslieValley, Person.Raj);

            // A search of punctuation only leaves Next dimmed, and tapping it keeps the app on
            // ComplaintPage1.
            run.Type("#complaint_search", "!!!");
            Assert.Contains("(dimmed) #next_button", run.Screen);
            run.Tap("#next_button");
            WaitForPage(run, "ComplaintPage1");
            run.Type("#complaint_search", "chest pain");
            run.Tap("#next_button");

            WaitForPage(run, "ComplaintPage2");
            Assert.Contains("label \"Chest pain or pressure\"", run.Screen);
            Assert.Contains("label \"Heart racing or pounding\"", run.Screen);
            // Categories take one tick; the second tick raises the alert and still stays ticked,
            // so Next repeats the alert until the test unticks it.
            Tick(run, "Chest pain or pressure");
            Tick(run, "Heart racing or pounding");
            Assert.Contains("!!! dialog: ALERT \"\": Please select only one option.", run.Screen);
            run.Answer("OK");
            run.Tap("#next_button");
            Assert.Contains("Please select only one option.", run.Screen);
            run.Answer("OK");
            Tick(run, "Heart racing or pounding");
            run.Tap("#next_button");

            WaitForPage(run, "ComplaintPage3");
            // The third reason raises the limit alert; unticking one of the earlier ones leaves
            // two reasons, which become complaints 1 and 3 below.
            Tick(run, "Chest pain");
            Tick(run, "Chest pressure or tightness");
            Tick(run, "Heart racing or skipping");
            Assert.Contains("!!! dialog: ALERT \"\": Reasons for visit are limited to 2 selections.", run.Screen);
            run.Answer("OK");
            Tick(run, "Chest pressure or tightness");
            run.Tap("#next_button");

            // "Do you feel short of breath?" belongs to both complaints: one answer fills both.
            WaitForPage(run, "ComplaintPage4");
            FollowUp(run, "Is the pain there right now?", true);
            // skip 1 reaches the question's second appearance, and the Matches below checks that
            // the first appearance now also shows Yes selected.
            FollowUp(run, "Do you feel short of breath?", true, 1);
            Assert.Matches(@"Do you feel short of breath\?""\n.*\n.*\n.*\(o\) radio", Flat(run));
            // Next is still dimmed while "Have you fainted?" is unanswered, so the tap leaves the
            // app on ComplaintPage4.
            Assert.Contains("(dimmed) #next_button", run.Screen);
            run.Tap("#next_button");
            WaitForPage(run, "ComplaintPage4");
            FollowUp(run, "Have you fainted?", false);
            run.Tap("#next_button");

            WaitForPage(run, "SeverityPage");
            var answers = Survey().ComplaintAnswers;
            // The reason entry stores the search text exactly as typed, and the categories entry
            // stores the category label.
            Assert.Equal("chest pain", answers.Single(a => a.ComplaintId == Models.Survey.ReasonForVisitComplaintId).FollowUpAnswer);
            Assert.Equal("Chest pain or pressure", answers.Single(a => a.ComplaintId == Models.Survey.CategoriesComplaintId).FollowUpAnswer);
            // Entries read complaint:question:answer, with Yes as "1" and No as "0"; the shared
            // question 302 is stored once for each complaint.
            Assert.Equal(new[] { "1:301:1", "1:302:1", "3:302:1", "3:304:0" },
                answers.Where(a => a.ComplaintId < 100).Select(a => $"{a.ComplaintId}:{a.FollowUpQuestionId}:{a.FollowUpAnswer}"));
        }

        [Fact]
        public void NoReasonLinkGoesOnWithNoComplaint()
        {
            var run = new AppRun(_server.Url);
            ToComplaintPage(run, LeslieValley, Person.Raj);
            Complaint(run, "cough", "Cough or cold");

            // The link ends complaint choice with no reason ticked; Complaint was called without
            // reasons, so it stopped on ComplaintPage3.
            run.Tap("I don't see my reason for visit");

            WaitForPage(run, "SeverityPage");
            // Only the two special entries remain; they are sorted because their stored order is
            // not part of the check.
            Assert.Equal(new[] { Models.Survey.ReasonForVisitComplaintId, Models.Survey.CategoriesComplaintId },
                Survey().ComplaintAnswers.Select(a => a.ComplaintId).OrderBy(id => id));
        }

        [Fact]
        public void ChestPainSurveyPagesStoreEachAnswerTypeWithItsPageGroup()
        {
            var run = new AppRun(_server.Url);
            ToComplaintPage(run, Bayview, Person.Raj);
            // At this hospital, this reason leads to the chest-pain survey pages after its text
            // follow-up.
            Complaint(run, "chest", "Chest pain or pressure", "Sore chest muscles or ribs");

            // A text follow-up: Next waits for it.
            WaitForPage(run, "ComplaintPage4");
            Assert.Contains("(dimmed) #next_button", run.Screen);
            TypeAfter(run, "What were you doing when the pain started?", "entry", "lifting boxes");
            run.Tap("#next_button");

            // Page 1: body map, single choice with its sub-questions, yes/no with a body map under Yes.
            WaitForPage(run, "SurveyPage");
            Assert.Contains("Where is your pain? Tap the areas on the body.", run.Screen);
            // An Episodic sub-question is not shown until Episodic is chosen.
            Assert.DoesNotContain("How many episodes", run.Screen);
            run.Tap("[chest_c.png]");
            Assert.Contains("tap \"\" [chest_c.png]\n", Flat(run));
            run.Tap("radio \"Episodic\"");
            TypeAfter(run, "How long does each episode last?", "placeholder=\"Hours\"", "2");
            TypeAfter(run, "How long does each episode last?", "placeholder=\"Minutes\"", "30");
            TypeAfter(run, "How many episodes have you had today?", "entry", "3");
            // Durations are stored in ISO 8601 form: 2 hours and 30 minutes give PT2H30M.
            Assert.Equal("PT2H30M", Answer(81).Answer);
            Assert.Equal("3", Answer(82).Answer);
            // Switching to Constant removes the stored Episodic sub-answers, 81 and 82.
            run.Tap("radio \"Constant\"");
            Assert.Null(Answer(81));
            Assert.Null(Answer(82));
            TypeAfter(run, "When did the constant pain start?", "date", "2024-05-06");
            TypeAfter(run, "When did the constant pain start?", "time", "08:15");
            // Date and time are filled, but Next waits for the spread question to be answered.
            Assert.Contains("(dimmed) #next_button", run.Screen);
            TapAfter(run, "Does the pain spread", "radio \"Yes\"");
            TapAfter(run, "Where does the pain spread to?", "[stomack_2.png]");
            TapAfter(run, "Where does the pain spread to?", "[arm_l.png]");
            // Yes reveals the second body map, and ticking two areas there enables Next.
            Assert.DoesNotContain("(dimmed) #next_button", run.Screen);
            run.Tap("#next_button");

            // Page 2: durations, single choices with sub-questions, a number.
            WaitUntil(run, screen => screen.Contains("How long have you had chest pain problems?"));
            TypeAfter(run, "How long have you had chest pain problems?", "placeholder=\"Months\"", "3");
            TypeAfter(run, "How long ago did this pain start?", "placeholder=\"Hours\"", "2");
            run.Tap("radio \"Centre\"");
            TapAfter(run, "Is the pain worse when you press", "radio \"Yes\"");
            // Next stays dimmed until a choice is made for the heart question below and its year
            // is filled.
            Assert.Contains("(dimmed) #next_button", run.Screen);
            run.Tap("radio \"Heart attack\"");
            TypeAfter(run, "In which year was your last heart procedure?", "entry", "2019");
            run.Tap("#next_button");

            // Page 3: multiple choice with "Other", a text with a yes/no shown once it is filled.
            WaitUntil(run, screen => screen.Contains("Which symptoms come with the pain?"));
            // The description entry appears only after "Other" is ticked.
            Assert.DoesNotContain("Other symptoms, please describe", run.Screen);
            Tick(run, "Sweating");
            Tick(run, "Other");
            TypeAfter(run, "Other symptoms, please describe", "entry", "tingling");
            TapAfter(run, "Did these symptoms start together", "radio \"Yes\"");
            // The nurse question appears only once the free-text answer above it is filled.
            Assert.DoesNotContain("Have you already told a nurse", run.Screen);
            TypeAfter(run, "anything else the doctor should know", "entry", "had it before");
            TapAfter(run, "Have you already told a nurse", "radio \"No\"");
            run.Tap("#next_button");

            WaitForPage(run, "SeverityPage");
            // Each entry is id=stored value and page group; multiple choices are joined with "_"
            // and yes/no is stored as "true" or "false". The 81 and 82 entries are absent because
            // Constant replaced Episodic.
            Assert.Equal(new[]
                {
                    "91=799 ChestPain_1", "80=Constant ChestPain_1", "83=2024-05-06 08:15 ChestPain_1", "84=true ChestPain_1",
                    "93=830_810 ChestPain_1", "85=P3M ChestPain_2", "86=PT2H ChestPain_2", "87=Centre ChestPain_2", "88=true ChestPain_2",
                    "89=Heart attack ChestPain_2", "90=2019 ChestPain_2", "92=Sweating_Other ChestPain_3", "94=tingling ChestPain_3",
                    "95=true ChestPain_3", "96=had it before ChestPain_3", "97=false ChestPain_3"
                },
                Survey().SurveyAnswers.Where(a => a.AppUIGroup != null).OrderBy(a => a.AppUIGroup).ThenBy(a => Order(a.SurveyQuestionId))
                    .Select(a => $"{a.SurveyQuestionId}={a.Answer} {a.AppUIGroup}"));
            // The display text joins choices with "," and shows yes/no as words.
            Assert.Equal("830,810", Answer(93).AppUIAnswer);
            Assert.Equal("Sweating,Other", Answer(92).AppUIAnswer);
            Assert.Equal("Yes", Answer(84).AppUIAnswer);
        }

        // The slip mended in SurveyPage (Children[1]): a yes/no sub-question answered No is replayed
        // when its parent's choice is checked again, so its answer is kept.
        [Fact]
        public void ChestPainSubQuestionAnsweredNoIsKeptWhenItsParentIsCheckedAgain()
        {
            var run = new AppRun(_server.Url);
            ToComplaintPage(run, Bayview, Person.Raj);
            Complaint(run, "chest", "Chest pain or pressure", "Chest pain");
            WaitForPage(run, "ComplaintPage4");
            FollowUp(run, "Is the pain there right now?", true);
            FollowUp(run, "Do you feel short of breath?", false);
            run.Tap("#next_button");
            WaitForPage(run, "SurveyPage");
            run.Tap("[chest_c.png]");
            run.Tap("radio \"Constant\"");
            TapAfter(run, "Does the pain spread", "radio \"No\"");
            run.Tap("#next_button");
            WaitUntil(run, screen => screen.Contains("Where is the pain strongest?"));

            // Centre's sub-question is answered No, and the choice then moves to Left side, which
            // is expected to keep that answer.
            run.Tap("radio \"Centre\"");
            TapAfter(run, "Is the pain worse when you press", "radio \"No\"");
            Assert.Equal("false", Answer(88).Answer);
            run.Tap("radio \"Left side\"");

            // The radio just after Yes must still be marked "(o)" for No.
            Assert.Matches(@"Is the pain worse when you press on that spot\?""\n.*radio ""Yes""\n.*\(o\) radio ""No""", Flat(run));
            Assert.Equal("Left side", Answer(87).Answer);
            Assert.Equal("false", Answer(88).Answer);
            Assert.Equal("No", Answer(88).AppUIAnswer);
        }

        [Fact]
        public void PainZeroSkipsTheDescriptionAndAnotherRatingAsksAcuteOrChronicAndWhere()
        {
            var run = new AppRun(_server.Url);
            ToComplaintPage(run, LeslieValley, Person.Raj);
            ToSeverity(run);

            // Next is dimmed until a rating is chosen.
            Assert.Contains("(dimmed) #next_button", run.Screen);
            run.Tap("radio \"0\"");
            run.Tap("#next_button");
            WaitForPage(run, "GenderPage");
            // Rating 0 goes straight to GenderPage, skipping the description and location pages,
            // and is stored with ModifierAnswerId 1.
            Assert.Equal("0 1", $"{Answer(42).Answer} {Answer(42).ModifierAnswerId}");
            // No gender identity question follows at this hospital: the plain wording.
            Assert.Contains("label \"Select your sex\" #title", run.Screen);

            // Going back and choosing 8 overwrites answer 42 rather than adding a second one,
            // since Answer uses SingleOrDefault.
            run.Do("back");
            WaitForPage(run, "SeverityPage");
            run.Tap("radio \"8\"");
            run.Tap("#next_button");
            WaitForPage(run, "PainDescriptionPage");
            run.Tap("#no_button");
            WaitForPage(run, "PainLocationPage");
            // The element name is spelled "unkown" in the app and must be used as it stands.
            run.Tap("#unkown_button");
            WaitForPage(run, "GenderPage");

            // Rating 8, the description No and the location Unknown store the shown answer and
            // modifier pairs.
            Assert.Equal("8 3", $"{Answer(42).Answer} {Answer(42).ModifierAnswerId}");
            Assert.Equal("Chronic 5", $"{Answer(41).Answer} {Answer(41).ModifierAnswerId}");
            Assert.Equal("Unknown 20", $"{Answer(67).Answer} {Answer(67).ModifierAnswerId}");
        }

        [Fact]
        public void SexWithGenderIdentityOtherNeedsTextAndFemaleIsAskedAboutPregnancy()
        {
            var run = new AppRun(_server.Url);
            ToComplaintPage(run, Bayview, Person.Raj);
            ToSeverity(run);
            run.Tap("radio \"0\"");
            run.Tap("#next_button");

            WaitForPage(run, "GenderPage");
            // This hospital asks gender identity, which changes the title wording.
            Assert.Contains("label \"Select your sex assigned at birth\" #title", run.Screen);
            // No on this page stores Female, which leads to the pregnancy question after the
            // gender identity pages.
            run.Tap("#no_button");
            WaitForPage(run, "IDGenderQuestionPage");
            run.Tap("#yes_button");
            WaitForPage(run, "IDGenderPage");
            Assert.Contains("(dimmed) #submit", run.Screen);
            run.Tap("radio \"Other\"");
            // Text of symbols only is refused: Submit stays on the page and is dimmed again.
            TypeAfter(run, "radio \"Other\"", "entry", "$$$");
            run.Tap("#submit");
            Assert.Contains("=== page: IDGenderPage", run.Screen);
            Assert.Contains("(dimmed) #submit", run.Screen);
            TypeAfter(run, "radio \"Other\"", "entry", "demigirl");
            run.Tap("#submit");

            WaitForPage(run, "PregnancyPage");
            run.Tap("#yes_button");
            WaitForPage(run, "FeverPage");

            var survey = Survey();
            Assert.Equal("Female", Answer(3).Answer);
            // The visitor record gets the sex in lower case and the gender identity text as typed.
            Assert.Equal("female", survey.Visitor.Gender);
            Assert.Equal("demigirl", Answer(36).Answer);
            Assert.Equal("demigirl", survey.Visitor.IDGender);
            Assert.Equal("true", Answer(4).Answer);
        }

        [Fact]
        public void TriageYesNoQuestionsStoreTheirAnswers()
        {
            var run = new AppRun(_server.Url);
            ToComplaintPage(run, LeslieValley, Person.Raj);
            ToFever(run);

            // Without GenderVisible, Male goes straight to the fever question.
            Assert.Equal("Male", Answer(3).Answer);
            Assert.Equal("male", Survey().Visitor.Gender);
            Assert.Null(Answer(4));
            run.Tap("#unkown_button");
            WaitForPage(run, "ChronicIllnessPage");
            // Unknown is stored as both the answer and its display text; going back and tapping No
            // replaces it, as the later check of answer 9 shows.
            Assert.Equal("Unknown Unknown", $"{Answer(9).Answer} {Answer(9).AppUIAnswer}");
            run.Do("back");
            WaitForPage(run, "FeverPage");
            run.Tap("#no_button");
            WaitForPage(run, "ChronicIllnessPage");
            run.Tap("#yes_button");
            WaitForPage(run, "ImmunoPage");
            run.Tap("#unkown_button");
            WaitForPage(run, "BleedingDisorderPage");
            run.Tap("#no_button");
            WaitForPage(run, "BloodThinnersPage");
            // The No on BleedingDisorderPage stores two answers, 38 and 19, with the same value
            // and modifier.
            Assert.Equal("No 13", $"{Answer(38).Answer} {Answer(38).ModifierAnswerId}");
            Assert.Equal("No 13", $"{Answer(19).Answer} {Answer(19).ModifierAnswerId}");
            run.Tap("#yes_button");
            WaitForPage(run, "ChronicIllnessDescPageV2");

            Assert.Equal("No", Answer(9).Answer);
            Assert.Equal("true", Answer(17).Answer);
            Assert.Null(Answer(37));
            // The later Yes on BloodThinnersPage replaces answer 38 with its own value.
            Assert.Equal("Blood Thinners", Answer(38).Answer);
        }

        [Fact]
        public void ConditionAllergyAndMedicationListsSearchAddUndoAndCustomEntryThenShowOnTheSummary()
        {
            var run = new AppRun(_server.Url);
            ToComplaintPage(run, LeslieValley, Person.Raj);
            ToFever(run);
            run.Tap("#yes_button");
            WaitForPage(run, "ChronicIllnessPage");
            run.Tap("#yes_button");
            WaitForPage(run, "ImmunoPage");
            run.Tap("#no_button");
            WaitForPage(run, "BleedingDisorderPage");
            run.Tap("#no_button");
            WaitForPage(run, "BloodThinnersPage");
            run.Tap("#no_button");

            WaitForPage(run, "ChronicIllnessDescPageV2");
            // Each row gives the served list, a search text, the custom entry link, a custom entry
            // and the item to add.
            UseList(run, new[] { "Asthma", "COPD", "Diabetes", "Epilepsy", "Heart disease", "High blood pressure", "Kidney disease" },
                "BLOOD", "I don't see my condition", "gout; mild", "Asthma");
            WaitForPage(run, "AllergyPage");
            run.Tap("#yes_button");

            WaitForPage(run, "AllergiesDescPageV2");
            UseList(run, new[] { "Codeine", "Latex", "Peanuts", "Penicillin", "Shellfish", "Sulfa drugs" },
                "pen", "I don't see my allergy", "cats", "Latex");
            WaitForPage(run, "MedicationPage");
            run.Tap("#yes_button");

            WaitForPage(run, "MedicationDescPageV2");
            UseList(run, new[] { "Aspirin", "Atorvastatin", "Metformin", "Ramipril", "Salbutamol inhaler", "Warfarin" },
                "in", "I don't see my medication", "fish oil:", "Warfarin");
            WaitForPage(run, "HospitalNotePage");

            // A custom entry's ";" and ":" become ","; the stored answer joins entries with "_"
            // and the display text joins them with ",".
            Assert.Equal("gout, mild_Asthma", Answer(18).Answer);
            Assert.Equal("cats_Latex", Answer(27).Answer);
            Assert.Equal("cats,Latex", Answer(27).AppUIAnswer);
            Assert.Equal("fish oil,_Warfarin", Answer(29).Answer);

            run.Tap("#next_button");
            WaitForPage(run, "SummaryPage");
            // The trailing "\n" checks that the heading is the whole label.
            Assert.Contains("label \"Medical history\"\n", Flat(run));
            Assert.Contains("Asthma\"", Flat(run));
            Assert.Contains("label \"Allergies\"\n", Flat(run));
            Assert.Contains("label \"cats, Latex\"", Flat(run));
            Assert.Contains("label \"Medications\"\n", Flat(run));
            Assert.Contains("Warfarin\"", Flat(run));
        }

        // Also guards the mended ChronicIllnessPage "No", which now stores its answer.
        [Fact]
        public void ShortestWayToSummaryStoresTheNotesAndTheNoAnswers()
        {
            var run = new AppRun(_server.Url);
            ToComplaintPage(run, Bayview, Person.Ann);
            ToNotes(run);

            // These notes carry punctuation that the app is expected to strip.
            run.Type("#hospital_note", "Pain since lunch!");
            run.Type("#injury_note", "no");
            run.Type("#concerns_note", "(work) & family");
            run.Tap("#next_button");

            WaitForPage(run, "SummaryPage");
            // "!" is dropped from the note, and "(work) & family" loses "(", ")" and "&", leaving
            // two spaces.
            Assert.Equal("Pain since lunch", Answer(46).Answer);
            Assert.Equal("no", Answer(66).Answer);
            Assert.Equal("work  family", Answer(65).Answer);
            // Each No on the condition, allergy and medication questions is stored as "false".
            Assert.Equal("false", Answer(17).Answer);
            Assert.Equal("false", Answer(26).Answer);
            Assert.Equal("false", Answer(28).Answer);
            // The summary shows "No" under each heading.
            Assert.Matches("label \"Medical history\"\n.*label \"No\"", Flat(run));
            Assert.Matches("label \"Allergies\"\n.*label \"No\"", Flat(run));
            Assert.Matches("label \"Medications\"\n.*label \"No\"", Flat(run));
        }

        // ---- steps, reused by later tests ----

        /// <summary>
        /// From the complaint page to the summary page, the shortest way: reason "cough" (no
        /// follow-up questions), pain 0, male (no gender identity), then No to every question and
        /// no notes.
        /// </summary>
        internal static void ToSummary(AppRun run)
        {
            ToNotes(run);
            run.Tap("#next_button");
            WaitForPage(run, "SummaryPage");
        }

        /// <summary>From the complaint page to the notes page (see <see cref="ToSummary"/>).</summary>
        internal static void ToNotes(AppRun run)
        {
            ToSeverity(run);
            FromSeverityToNotes(run);
        }

        /// <summary>From the pain page to the notes page: pain 0, male, no gender identity, No to every question.</summary>
        internal static void FromSeverityToNotes(AppRun run)
        {
            FromSeverityToFever(run);
            // Each page is awaited before its No is tapped, so a tap never lands on the page
            // before.
            foreach (string page in new[] { "FeverPage", "ChronicIllnessPage", "AllergyPage", "MedicationPage" })
            {
                WaitForPage(run, page);
                run.Tap("#no_button");
            }
            WaitForPage(run, "HospitalNotePage");
        }

        /// <summary>From the complaint page to the fever question: "cough", pain 0, male, no gender identity.</summary>
        internal static void ToFever(AppRun run)
        {
            ToSeverity(run);
            FromSeverityToFever(run);
        }

        /// <summary>
        /// Pain 0 skips the pain description pages; GenderPage's Yes stores Male.
        /// </summary>
        static void FromSeverityToFever(AppRun run)
        {
            run.Tap("radio \"0\"");
            run.Tap("#next_button");
            WaitForPage(run, "GenderPage");
            run.Tap("#yes_button");
            // The page after GenderPage depends on the hospital, so the wait is only for leaving
            // it; the trailing space makes the name match whole, not as the start of a longer
            // name.
            WaitUntil(run, screen => !Page(run).StartsWith("=== page: GenderPage "));
            // Only hospitals that ask gender identity show this page, where No skips its question.
            if (Page(run).StartsWith("=== page: IDGenderQuestionPage "))
                run.Tap("#no_button");
            WaitForPage(run, "FeverPage");
        }

        /// <summary>From the complaint page to the pain page: "cough", its category, its reason (no follow-ups).</summary>
        internal static void ToSeverity(AppRun run)
        {
            Complaint(run, "cough", "Cough or cold", "Cough");
            WaitForPage(run, "SeverityPage");
        }

        /// <summary>Types the reason for the visit, ticks the category and the reasons, and taps Next on each page.</summary>
        internal static void Complaint(AppRun run, string text, string category, params string[] reasons)
        {
            WaitForPage(run, "ComplaintPage1");
            run.Type("#complaint_search", text);
            run.Tap("#next_button");
            WaitForPage(run, "ComplaintPage2");
            Tick(run, category);
            run.Tap("#next_button");
            WaitForPage(run, "ComplaintPage3");
            // With no reasons the step stops on ComplaintPage3, so the caller can use the page
            // itself, as the no-reason link test does.
            if (reasons.Length == 0)
                return;
            foreach (string reason in reasons)
                Tick(run, reason);
            run.Tap("#next_button");
            // The next page depends on the reasons (ComplaintPage4, SurveyPage or SeverityPage),
            // so the wait is only for leaving page 3.
            WaitUntil(run, screen => !Page(run).StartsWith("=== page: ComplaintPage3 "));
        }

        /// <summary>Taps the check box printed just before the label.</summary>
        internal static void Tick(AppRun run, string label)
        {
            // The check box is printed one number before its label: a label at 12 means tapping 12
            // - 1 = 11.
            run.Do($"tap {run.Number($"label \"{label}\"") - 1}");
        }

        /// <summary>A follow-up on the complaint page: the Yes and No radios come 3 and 4 lines after the question.</summary>
        internal static void FollowUp(AppRun run, string question, bool yes, int skip = 0)
        {
            // skip is passed to run.Number to reach a question printed more than once, as with a
            // follow-up shared by two complaints.
            run.Do($"tap {run.Number(question, skip) + (yes ? 3 : 4)}");
        }

        /// <summary>Taps the first element after the anchor whose line holds the text.</summary>
        internal static void TapAfter(AppRun run, string anchor, string text)
        {
            run.Do($"tap {NumberAfter(run, anchor, text)}");
        }

        /// <summary>Types into the first element after the anchor whose line holds the text.</summary>
        internal static void TypeAfter(AppRun run, string anchor, string text, string value)
        {
            run.Do($"type {NumberAfter(run, anchor, text)} {value}");
        }

        /// <summary>The number of the first element after the anchor whose line holds the text.</summary>
        internal static int NumberAfter(AppRun run, string anchor, string text)
        {
            // Numbers found are compared with the anchor's: with the anchor at 12, an "entry" line
            // at 15 is chosen over one at 9.
            int start = run.Number(anchor);
            // Only lines of the form "N. text" count; the number must be above the anchor's and
            // the text part must contain the search text.
            var match = run.Screen.Split('\n')
                .Select(line => Regex.Match(line, @"^\s*(\d+)\. (.*)$"))
                .FirstOrDefault(m => m.Success && int.Parse(m.Groups[1].Value) > start && m.Groups[2].Value.Contains(text));
            // If nothing matches, the exception carries the whole screen, so a failing test shows
            // what was on view.
            if (match == null)
                throw new InvalidOperationException($"'{text}' is not on the screen after '{anchor}':\n{run.Screen}");
            return int.Parse(match.Groups[1].Value);
        }

        internal static Survey Survey()
        {
            // Reads the survey that the running App holds, so tests see the answers stored by the
            // screens.
            return ((App)Application.Current).Survey;
        }

        /// <summary>The stored answer to the question, or null.</summary>
        internal static SurveyAnswer Answer(int questionId)
        {
            // SingleOrDefault throws if two answers share the id, so every use also checks that a
            // question was stored only once.
            return Survey().SurveyAnswers.SingleOrDefault(a => a.SurveyQuestionId == questionId);
        }

        // The condition, allergy and medication pages share one design. The list shows the
        // server's notes; search narrows it and clearing restores it; a tick adds with an alert and
        // "–" undoes it; a custom entry is asked by a prompt (separators only are refused); Next
        // waits for at least one. Leaves the custom entry and "pick" added, then taps Next.
        static void UseList(AppRun run, string[] served, string search, string link, string custom, string pick)
        {
            // The list comes from the server, so this waits until every served item is shown; then
            // Next must be dimmed, and tapping it opens no dialog.
            WaitUntil(run, screen => served.All(item => screen.Contains($"tap \"{item}\"")));
            Assert.Contains("(dimmed) #next_button", run.Screen);
            run.Tap("#next_button");
            Assert.DoesNotContain("!!! dialog", run.Screen);

            run.Type("search bar", search);
            // The search only narrows the list once submitted; for example "pen" in the allergy
            // list leaves only Penicillin.
            run.Do($"submit {run.Number("search bar")}");
            var found = served.Where(item => item.ToLowerInvariant().Contains(search.ToLowerInvariant())).ToList();
            Assert.NotEmpty(found);
            // The shown items must be exactly the case-insensitive matches, in served order, and
            // clearing the search must bring them all back.
            Assert.Equal(found, served.Where(item => run.Screen.Contains($"tap \"{item}\"")));
            run.Type("search bar", "");
            Assert.All(served, item => Assert.Contains($"tap \"{item}\"", run.Screen));

            // A tick raises the added alert, shows the item's label and enables Next.
            run.Tap($"tap \"{pick}\"");
            Assert.Matches(@"!!! dialog: ALERT """": The \w+ was added\.", run.Screen);
            run.Answer("OK");
            Assert.Contains($"label \"{pick}\"", run.Screen);
            Assert.DoesNotContain("(dimmed) #next_button", run.Screen);
            // The element just after the added label is its undo mark; undoing brings back the
            // dimmed Next.
            run.Do($"tap {run.Number($"label \"{pick}\"") + 1}");
            Assert.Matches(@"!!! dialog: ALERT """": The \w+ was removed\.", run.Screen);
            run.Answer("OK");
            Assert.DoesNotContain($"label \"{pick}\"", run.Screen);
            Assert.Contains("(dimmed) #next_button", run.Screen);

            // Undone while a search hides its row (and its check box is gone): removed all the same.
            run.Tap($"tap \"{pick}\"");
            run.Answer("OK");
            // The search "zzz" hides every served row while the added item stays listed with its
            // undo mark.
            run.Type("search bar", "zzz");
            run.Do($"submit {run.Number("search bar")}");
            // The collector is run so the undo is checked after objects no longer referenced, such
            // as hidden rows, may be collected.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            run.Do($"tap {run.Number($"label \"{pick}\"") + 1}");
            Assert.Matches(@"!!! dialog: ALERT """": The \w+ was removed\.", run.Screen);
            run.Answer("OK");
            Assert.DoesNotContain($"label \"{pick}\"", run.Screen);
            run.Type("search bar", "");

            run.Tap(link);
            Assert.Contains("!!! dialog: PROMPT", run.Screen);
            // An entry of separators only is refused, so nothing is added and Next stays dimmed.
            run.Answer(";;");
            Assert.Contains("(dimmed) #next_button", run.Screen);
            run.Tap(link);
            run.Answer(custom);
            // The label is expected to show the entry with ";" and ":" replaced by ",".
            string shown = custom.Replace(";", ",").Replace(":", ",");
            Assert.Contains($"label \"{shown}\"", run.Screen);
            // The item is added again with the custom entry, so the page is left with both and the
            // stored answers can be checked later.
            run.Tap($"tap \"{pick}\"");
            run.Answer("OK");
            run.Tap("#next_button");
            // The next page has no served items, so the wait ends once the first served item is
            // gone.
            WaitUntil(run, screen => !screen.Contains($"tap \"{served[0]}\""));
        }

        static string Flat(AppRun run)
        {
            // Carriage returns are removed so patterns with "\n" match whatever line endings the
            // dump has.
            return run.Screen.Replace("\r", "");
        }

        // The order in which the survey's questions stand on their page (by id, 91/93 first on page 1).
        static int Order(int id)
        {
            // An id not in the array gets -1 and sorts before every listed id in its group.
            return Array.IndexOf(new[] { 91, 80, 81, 82, 83, 84, 93, 85, 86, 87, 88, 89, 90, 92, 94, 95, 96, 97 }, id);
        }
    }
}
