using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace TalvaVio.Tests
{
    /// <summary>
    /// A visitor as the registration pages ask for them. The cards are those of the stand-in
    /// server's health-card registry (data.json), so each person passes the card check.
    /// </summary>
    public sealed class Person
    {
        public string FirstName;
        public string LastName;
        public int Year;
        public int Month;
        public int Day;
        public string Card;
        public string Phone = "4165550100";
        public string EmergencyPhone = "4165550199";

        public static Person Ann => new Person { FirstName = "Ann", LastName = "Lee", Year = 1980, Month = 3, Day = 4, Card = "1234567897AB" };
        public static Person Raj => new Person { FirstName = "Raj", LastName = "Patel", Year = 1975, Month = 11, Day = 23, Card = "4829103755CD" };
        public static Person Maria => new Person { FirstName = "Maria", LastName = "Santos", Year = 1992, Month = 7, Day = 15, Card = "9064172381EF" };
        public static Person John => new Person { FirstName = "John", LastName = "Smith", Year = 1960, Month = 1, Day = 30, Card = "7351028464GH" };
        /// <summary>Born in 2010: under 18.</summary>
        public static Person Chloe => new Person { FirstName = "Chloe", LastName = "Martin", Year = 2010, Month = 5, Day = 2, Card = "5618390248JK" };
    }

    /// <summary>
    /// The stand-in server with its default settings, as an xunit class fixture (ApiServer itself
    /// has two public constructors, which xunit does not accept for a fixture).
    /// </summary>
    public sealed class ApiServerFixture : IDisposable
    {
        readonly ApiServer _server = new ApiServer();

        public string Url => _server.Url;

        public void Dispose()
        {
            _server.Dispose();
        }
    }

    /// <summary>
    /// Steps a visitor takes through the app, from the first page to the complaint page.
    /// </summary>
    public static class Journey
    {
        /// <summary>Nearest to the phone's position; EMRTypeId 2 (asks about the patient portal); no screening.</summary>
        public const string QueenStreet = "Queen Street Community Hospital";
        /// <summary>Three registration steps, OhipOptional, ScreeningVisible.</summary>
        public const string Harbourview = "Harbourview General Hospital";
        /// <summary>Two registration steps, chest-pain survey, GenderVisible, no screening.</summary>
        public const string Bayview = "Bayview Regional Hospital";
        /// <summary>Two registration steps, the health card on the second.</summary>
        public const string LeslieValley = "Leslie Valley Hospital";

        /// <summary>The page header line, e.g. "=== page: ConsentPage "" depth=8 modal=0".</summary>
        public static string Page(AppRun run)
        {
            return run.Screen.Split('\n').First(line => line.StartsWith("=== page:"));
        }

        /// <summary>Lets the phone run (50 ms at a time) until the screen passes the check.</summary>
        public static void WaitUntil(AppRun run, Func<string, bool> check, int milliseconds = 10000)
        {
            for (int waited = 0; !check(run.Screen); waited += 50)
            {
                if (waited >= milliseconds)
                    throw new TimeoutException($"The screen did not change as expected:\n{run.Screen}");
                run.Do("wait 50");
            }
        }

        public static void WaitForPage(AppRun run, string pageName)
        {
            WaitUntil(run, screen => Page(run).StartsWith($"=== page: {pageName} "));
        }

        /// <summary>First page → Get started → agree to the terms → "at the emergency department": Yes.</summary>
        public static void ToHospitalSelection(AppRun run)
        {
            run.Tap("Get started");
            run.Tap("#agree_to_all");
            run.Tap("#next_button");
            run.Tap("#yes_button");
            WaitForPage(run, "HospitalSelectionPage");
            WaitUntil(run, screen => screen.Contains("#select_button"));
        }

        /// <summary>Taps Select on the row of the named hospital.</summary>
        public static void SelectHospital(AppRun run, string hospital)
        {
            var lines = run.Screen.Split('\n');
            int row = Array.FindIndex(lines, line => line.Contains($"\"{hospital}\""));
            if (row < 0)
                throw new InvalidOperationException($"'{hospital}' is not on the screen:\n{run.Screen}");
            string select = lines.Skip(row).First(line => line.Contains("#select_button"));
            run.Do("tap " + Regex.Match(select, @"^\s*(\d+)\.").Groups[1].Value);
        }

        /// <summary>Waits for the step's fields, then fills those the step shows.</summary>
        public static void FillStep(AppRun run, Person person)
        {
            WaitUntil(run, screen => screen.Contains("#next_button") && !screen.Contains("(dimmed) #next_button"));
            TypeIfShown(run, "placeholder=\"Enter your first name\"", person.FirstName);
            TypeIfShown(run, "placeholder=\"Enter your last name\"", person.LastName);
            TypeIfShown(run, "#dob_year_entry", person.Year.ToString());
            TypeIfShown(run, "#dob_month_entry", person.Month.ToString());
            TypeIfShown(run, "#dob_day_entry", person.Day.ToString());
            if (person.Card != null)
            {
                TypeIfShown(run, "#card_entry_1", person.Card.Substring(0, 4));
                TypeIfShown(run, "#card_entry_2", person.Card.Substring(4, 3));
                TypeIfShown(run, "#card_entry_3", person.Card.Substring(7, 3));
                TypeIfShown(run, "#card_entry_4", person.Card.Substring(10));
            }
            if (run.Screen.Contains("label \"Phone\""))
                run.Type("placeholder=\"(555) 555-5555\"", person.Phone);
            if (run.Screen.Contains("label \"Emergency contact phone\""))
                run.Type("placeholder=\"(555) 555-5555\"", person.EmergencyPhone, 1);
        }

        /// <summary>
        /// Taps Next on a registration step and waits until another page (or step) is shown. A
        /// warning about the health-card check (service down or turned off) is acknowledged.
        /// </summary>
        public static void NextStep(AppRun run)
        {
            const string warning = "!!! dialog: ALERT \"Warning\"";
            string page = Page(run);
            run.Tap("#next_button");
            WaitUntil(run, screen => Page(run) != page || screen.Contains(warning));
            if (run.Screen.Contains(warning))
            {
                run.Answer("OK");
                WaitUntil(run, screen => Page(run) != page);
            }
        }

        /// <summary>Fills every registration step the hospital's config has, until the steps end.</summary>
        public static void Register(AppRun run, Person person)
        {
            while (Page(run).StartsWith("=== page: PersonalRegistrationPage "))
            {
                FillStep(run, person);
                NextStep(run);
            }
        }

        /// <summary>On the consent page: "I agree", then Next.</summary>
        public static void Agree(AppRun run)
        {
            WaitForPage(run, "ConsentPage");
            run.Tap("tap \"I agree\"");
            run.Tap("#next_button");
            WaitUntil(run, screen => !Page(run).StartsWith("=== page: ConsentPage "));
        }

        /// <summary>The radio of one screening question (the Yes/No pair stands just before its text).</summary>
        public static void AnswerScreening(AppRun run, string question, bool yes)
        {
            run.Do($"check {run.Number(question) - (yes ? 2 : 1)}");
        }

        /// <summary>Vaccination status (the first option), then "No to all" and Next.</summary>
        public static void Screening(AppRun run)
        {
            WaitForPage(run, "VaccinationStatusPage");
            run.Do($"tap {run.Number("#description") + 1}");
            WaitForPage(run, "SymptomsPage");
            run.Tap("#no_to_all");
            run.Tap("#next_button");
        }

        /// <summary>From the first page to the complaint page, for a new visitor at the named hospital.</summary>
        public static void ToComplaintPage(AppRun run, string hospital, Person person)
        {
            ToHospitalSelection(run);
            SelectHospital(run, hospital);
            WaitUntil(run, screen => !Page(run).StartsWith("=== page: HospitalSelectionPage "));
            if (Page(run).StartsWith("=== page: EpicRegistrationPage "))
                run.Tap("#no_button");
            WaitForPage(run, "PersonalRegistrationPage");
            Register(run, person);
            Agree(run);
            if (Page(run).StartsWith("=== page: VaccinationStatusPage "))
                Screening(run);
            WaitForPage(run, "ComplaintPage1");
        }

        static void TypeIfShown(AppRun run, string text, string value)
        {
            if (run.Screen.Contains(text))
                run.Type(text, value);
        }
    }
}
