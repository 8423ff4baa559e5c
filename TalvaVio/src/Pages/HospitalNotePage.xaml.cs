/*
 * Collects three free-text follow-up notes for a survey, then opens a summary page with that
 * survey. The constructor keeps the survey and builds one answer per note with a fixed question
 * id. The Next handler copies each text box into its answer, puts the answer into the survey, then
 * navigates.
 */
using TalvaVio.CustomComponents;
using TalvaVio.Extensions;
using TalvaVio.Models;
using TalvaVio.Types;

using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HospitalNotePage : BasePages.BasePage
    {
        Survey _survey;
        SurveyAnswer _hospitalNote, _injuryNote, _concernsNote;

        public HospitalNotePage(Survey data)
        {
            //Generate Response for These Questions
            _survey = data;

            InitializeComponent();

            // Each answer is built once per page, so repeated Next taps overwrite and resubmit the
            // same three objects.
            _hospitalNote = new SurveyAnswer { Question = "Hospital Note", SurveyQuestionId = 46, IsFollowUp = true };
            _injuryNote = new SurveyAnswer { Question = "Injury Note", SurveyQuestionId = 66, IsFollowUp = true };
            _concernsNote = new SurveyAnswer { Question = "Concerns Note", SurveyQuestionId = 65, IsFollowUp = true };
        }

        public async void OnNextButtonClickedEvent(object sender, System.EventArgs e)
        {
            // Ignores taps that arrive while a previous push is still awaited.
            if (IsBusy)
                return;
            IsBusy = true;
            try
            {
                // The filtered text goes into both Answer and AppUIAnswer.
                _hospitalNote.Answer = _hospitalNote.AppUIAnswer = hospital_note.Text.RemoveSpecialsChars();
                _hospitalNote.ModifierAnswerId = (int)AvailableModifier.None;
                _survey.ReplaceSurveyAnswer(_hospitalNote);
                _injuryNote.Answer = _injuryNote.AppUIAnswer = injury_note.Text.RemoveSpecialsChars();
                _injuryNote.ModifierAnswerId = (int)AvailableModifier.None;
                _survey.ReplaceSurveyAnswer(_injuryNote);
                _concernsNote.Answer = _concernsNote.AppUIAnswer = concerns_note.Text.RemoveSpecialsChars();
                _concernsNote.ModifierAnswerId = (int)AvailableModifier.None;
                _survey.ReplaceSurveyAnswer(_concernsNote);
                await Navigation.PushAsync(new SummaryPage(_survey));
            }
            finally
            {
                // Runs even if navigation throws, so the button never stays locked.
                IsBusy = false;
            }
        }
    }
}
