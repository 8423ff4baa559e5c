/*
 * Unit tests that build Survey and ComplaintViewModel objects directly, with no screens, and check
 * the survey model's rules by calling its methods and reading its state. The three factories give
 * every object predictable text made from its id ("Q" + id, "C" + id, "ui " + text), so assertions
 * can tell which source value ended up in which stored answer. Theories trace several input cases
 * through one rule each, such as risk choice, answer replacement, the update reset, the chest-pain
 * switch and the answered check.
 */
using System.Collections.Generic;
using System.Linq;
using TalvaVio.Models;
using TalvaVio.ViewModels;
using TalvaVioApi.Common.V1;
using Xunit;

namespace TalvaVio.Tests
{
    /// <summary>
    /// Complaint answers and risk (J10), the chest-pain switch (J11), triage answers and the
    /// update reset, and the follow-up answered check that enables Next on ComplaintPage4.
    /// </summary>
    public class SurveyModelTests
    {
        /// <summary>
        /// Defaults to an optional Text question with no answer; the "Q" + id label lets a test
        /// check that the label was copied into the complaint answer.
        /// </summary>
        private static FollowUpQuestionModel Question(int id, bool mandatory = false, AnswerType type = AnswerType.Text, string answer = null)
        {
            return new FollowUpQuestionModel { Id = id, Label = "Q" + id, Mandatory = mandatory, AnswerType = type, Answer = answer };
        }

        /// <summary>
        /// The default RiskOrder of 5 is not below 4, so complaints made with defaults never change
        /// the survey's Risk.
        /// </summary>
        private static ComplaintViewModel Complaint(int id, int risk = 0, int riskOrder = 5)
        {
            return new ComplaintViewModel { Id = id, Name = "C" + id, Risk = risk, RiskOrder = riskOrder };
        }

        /// <summary>
        /// ModifierAnswerId is set to the question id and AppUIAnswer to "ui " + text, so a copied
        /// answer shows which original it came from.
        /// </summary>
        private static SurveyAnswer Answer(int questionId, string text = "x")
        {
            return new SurveyAnswer { SurveyQuestionId = questionId, Answer = text, AppUIAnswer = "ui " + text, ModifierAnswerId = questionId };
        }

        [Theory]
        [InlineData(new[] { 5, 3, 2, 1, 4, 2 }, 2)]
        [InlineData(new[] { 5, 2, 3, 2 }, 5)]
        [InlineData(new[] { 1, 4, 2, 6 }, 9)]
        public void SaveComplaintAnswers_RiskComesFromLowestRiskOrderBelowFour(int[] riskAndOrder, int expectedRisk)
        {
            // Pairs of (Risk, RiskOrder); a tie keeps the first, nothing below 4 keeps the old Risk.
            var survey = new Survey { Risk = 9 };
            var complaints = new List<ComplaintViewModel>();
            // Steps by two over (Risk, RiskOrder) pairs, so every data row must have an even
            // length; the complaint id is just the index and plays no part.
            for (var i = 0; i < riskAndOrder.Length; i += 2)
            {
                complaints.Add(Complaint(i, riskAndOrder[i], riskAndOrder[i + 1]));
            }

            survey.SaveComplaintAnswers(complaints);

            Assert.Equal(expectedRisk, survey.Risk);
        }

        [Fact]
        public void SaveComplaintAnswers_OneAnswerPerFollowUpOrOneBareAnswer()
        {
            var survey = new Survey();
            // Slots 1 and 3 stay empty, so only the filled slots 2 and 4 should give answers, in
            // slot order, each carrying the alias ids.
            var withFollowUps = Complaint(10);
            withFollowUps.ComplaintAliasIds.Add(100);
            withFollowUps.FollowUpQuestion2 = Question(21, answer: "1");
            withFollowUps.FollowUpQuestion4 = Question(41, answer: "2 days");

            // Complaint 11 has no follow-ups and is expected to give one bare answer with a null
            // FollowUpQuestionId.
            survey.SaveComplaintAnswers(new[] { withFollowUps, Complaint(11) });

            Assert.Collection(survey.ComplaintAnswers,
                a => { Assert.Equal(10, a.ComplaintId); Assert.Equal(21, a.FollowUpQuestionId); Assert.Equal("Q21", a.FollowUpQuestion); Assert.Equal("1", a.FollowUpAnswer); Assert.Equal(new[] { 100 }, a.ComplaintAliasIds); },
                a => { Assert.Equal(10, a.ComplaintId); Assert.Equal(41, a.FollowUpQuestionId); Assert.Equal("2 days", a.FollowUpAnswer); },
                a => { Assert.Equal(11, a.ComplaintId); Assert.Equal("C11", a.Complaint); Assert.Null(a.FollowUpQuestionId); });
        }

        [Fact]
        public void SaveComplaintAnswers_AgainReplacesComplaintsButKeepsReasonAndCategories()
        {
            var survey = new Survey();
            // The reason and category entries are saved before the first complaints, and the
            // second save must drop complaint 10 while keeping them ahead of 11.
            survey.SaveReasonForVisitComplaintAnswer("chest pain");
            survey.SaveCategoriesComplaintAnswer(new[] { "Cardiac" });
            survey.SaveComplaintAnswers(new[] { Complaint(10) });

            survey.SaveComplaintAnswers(new[] { Complaint(11) });

            Assert.Equal(new[] { Survey.ReasonForVisitComplaintId, Survey.CategoriesComplaintId, 11 },
                survey.ComplaintAnswers.Select(x => x.ComplaintId));
        }

        [Fact]
        public void ReplaceSurveyAnswer_ReplacesEveryAnswerWithTheSameQuestionId()
        {
            var survey = new Survey();
            // Two answers share question 38, and both must go: the result keeps 17 in place and
            // appends the single new 38 at the end.
            survey.SurveyAnswers.AddRange(new[] { Answer(38, "Blood Dyscrasia"), Answer(17), Answer(38, "No") });

            survey.ReplaceSurveyAnswer(Answer(38, "Blood Thinners"));

            Assert.Equal(new[] { "17:x", "38:Blood Thinners" }, survey.SurveyAnswers.Select(x => x.SurveyQuestionId + ":" + x.Answer));
        }

        [Theory]
        [InlineData(false, new[] { 34, 42, 17 }, null)]
        [InlineData(true, new[] { 17, 42, 34 }, 34)]
        [InlineData(true, new[] { 17, 42 }, 42)]
        [InlineData(true, new[] { 17 }, null)]
        public void ClearSurveyAnswers_OnUpdateKeepsOnlyThePainRatingAs34(bool isUpdate, int[] questionIds, int? keptFrom)
        {
            var survey = new Survey { IsUpdate = isUpdate };
            survey.SurveyAnswers.AddRange(questionIds.Select(id => Answer(id, "a" + id)));

            survey.ClearSurveyAnswers();

            if (keptFrom == null)
            {
                Assert.Empty(survey.SurveyAnswers);
                return;
            }

            // The kept answer takes every field from its source, ModifierAnswerId included, but is
            // never marked as a follow-up.
            var kept = Assert.Single(survey.SurveyAnswers);
            Assert.Equal(34, kept.SurveyQuestionId);
            Assert.Equal("a" + keptFrom, kept.Answer);
            Assert.Equal("ui a" + keptFrom, kept.AppUIAnswer);
            Assert.Equal(keptFrom.Value, kept.ModifierAnswerId);
            Assert.False(kept.IsFollowUp);
        }

        [Theory]
        [InlineData("ChestPain", "12,45", 45, true)]
        [InlineData("ChestPain", "12,45", 7, false)]
        [InlineData("ChestPain", "12, 45", 45, false)]
        [InlineData("ChestPain", null, 45, false)]
        [InlineData("chestpain", "45", 45, false)]
        [InlineData(null, "45", 45, false)]
        public void IsChestPainSurveyTypeVisible_NeedsChestPainTypeAndATriggerComplaint(string surveyType, string trigger, int complaintId, bool expected)
        {
            var config = new List<KeyValueModel>();
            // Only non-null parameters become config entries, so the null cases test a missing key
            // rather than an empty value.
            if (surveyType != null)
            {
                config.Add(new KeyValueModel { Key = "SurveyType", Value = surveyType });
            }

            if (trigger != null)
            {
                config.Add(new KeyValueModel { Key = "ComplaintsTrigger", Value = trigger });
            }

            var survey = new Survey { HospitalConfig = config };
            // The complaint is saved before the first read, because the flag is worked out on
            // first read and then kept.
            survey.SaveComplaintAnswers(new[] { Complaint(complaintId) });

            Assert.Equal(expected, survey.IsChestPainSurveyTypeVisible);
        }

        [Fact]
        public void IsChestPainSurveyTypeVisible_IsCachedUntilResetToNull()
        {
            var survey = new Survey
            {
                HospitalConfig = new List<KeyValueModel>
                {
                    new KeyValueModel { Key = "SurveyType", Value = "ChestPain" },
                    new KeyValueModel { Key = "ComplaintsTrigger", Value = "45" }
                }
            };
            // This first read happens with no complaints and caches false; saving complaint 45
            // afterwards does not change what is read back.
            Assert.False(survey.IsChestPainSurveyTypeVisible);

            survey.SaveComplaintAnswers(new[] { Complaint(45) });
            Assert.False(survey.IsChestPainSurveyTypeVisible);

            // ComplaintPage3/4 reset the cache before reading it.
            survey.IsChestPainSurveyTypeVisible = null;
            Assert.True(survey.IsChestPainSurveyTypeVisible);
        }

        [Theory]
        [InlineData(false, null, null, true)]
        [InlineData(true, AnswerType.Text, null, false)]
        [InlineData(true, AnswerType.Text, "  ", false)]
        [InlineData(true, AnswerType.Text, "3 days", true)]
        [InlineData(false, AnswerType.Text, null, true)]
        [InlineData(false, AnswerType.Bit, null, false)]
        [InlineData(false, AnswerType.Bit, "0", true)]
        public void IsMandatoryFollowUpQuestionsAnswered_MandatoryAndYesNoNeedAnAnswer(bool mandatory, AnswerType? type, string answer, bool expected)
        {
            var complaint = Complaint(1);
            // A null type leaves FollowUpQuestion1 unset, which is the no-question case.
            if (type != null)
            {
                complaint.FollowUpQuestion1 = Question(11, mandatory, type.Value, answer);
            }

            Assert.Equal(expected, complaint.IsMandatoryFollowUpQuestionsAnswered);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        public void IsMandatoryFollowUpQuestionsAnswered_ChecksEachOfTheFourSlots(int unansweredSlot)
        {
            var complaint = Complaint(1);
            complaint.FollowUpQuestion1 = Question(11, true, answer: unansweredSlot == 1 ? null : "a");
            complaint.FollowUpQuestion2 = Question(12, true, answer: unansweredSlot == 2 ? null : "a");
            complaint.FollowUpQuestion3 = Question(13, true, answer: unansweredSlot == 3 ? null : "a");
            complaint.FollowUpQuestion4 = Question(14, true, answer: unansweredSlot == 4 ? null : "a");

            Assert.Equal(unansweredSlot == 0, complaint.IsMandatoryFollowUpQuestionsAnswered);
        }

        [Fact]
        public void ResetFollowUpQuestionsAnswers_MakesAnsweredQuestionsUnansweredAgain()
        {
            // ComplaintPage3 resets a re-picked complaint so old answers do not enable Next.
            var complaint = Complaint(1);
            // Both the stored answer and the radio selection flags are set, so the test shows the
            // reset clears both kinds of state.
            complaint.FollowUpQuestion1 = Question(11, type: AnswerType.Bit, answer: "1");
            complaint.FollowUpQuestion1YesSelected = true;
            complaint.FollowUpQuestion3NoSelected = true;

            complaint.ResetFollowUpQuestionsAnswers();

            // The Bit question would count as answered before the reset, so false here proves its
            // answer was removed.
            Assert.False(complaint.IsMandatoryFollowUpQuestionsAnswered);
            Assert.False(complaint.FollowUpQuestion1YesSelected);
            Assert.False(complaint.FollowUpQuestion3NoSelected);
        }
    }
}
