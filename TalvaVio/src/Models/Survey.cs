/*
 * Holds one visitor's triage questionnaire: complaint answers, survey answers, hospital
 * configuration and timing and risk values. Complaint answers are kept as view models, and
 * ComplaintAnswerModels projects them into API models on demand. SaveComplaintAnswers rebuilds the
 * complaint list from selected complaints, keeping only the reason-for-visit and categories
 * entries, which are written separately through ReplaceComplaintAnswer.
 * IsChestPainSurveyTypeVisible is computed lazily from HospitalConfig and ComplaintAnswers and
 * then cached, so it should be read only after both are filled. ClearSurveyAnswers keeps one
 * carried-over pain answer when IsUpdate is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalvaVio.ViewModels;
using TalvaVioApi.Common.V1;
using Newtonsoft.Json;

namespace TalvaVio.Models
{
    public class Survey
    {
        public Survey()
        {
        }

        public const int ReasonForVisitComplaintId = 233;
        public const int CategoriesComplaintId = 234;

        /// <summary>
        /// Cache for IsChestPainSurveyTypeVisible; null means not computed yet, and assigning null
        /// through the setter forces a recomputation.
        /// </summary>
        private bool? _isChestPainSurveyTypeVisible;

        #region --- Properties ---

        public int Age { get; set; }
        public AllergyModel Allergy { get; set; }

        public HospitalModel Hospital { get; set; }
        public List<KeyValueModel> HospitalConfig { get; set; }
        [JsonIgnore]
        public List<string> ScreeningCountries { get; set; }
        public List<ComplaintAnswerViewModel>ComplaintAnswers { get; set; } = new List<ComplaintAnswerViewModel>();
        public List<SurveyAnswer> SurveyAnswers { get; set; } = new List<SurveyAnswer>();
        public VisitorModel Visitor { get; set; }

        public string VisitorUId { get; set; }

        public bool IsUpdate { get; set; }

        public bool IsTriaged { get; set; }

        public bool InPersonTriag { get; set; }

        /// <summary>
        /// Knows if the UI needs to show the SurveyType option
        /// </summary>
        public bool? IsChestPainSurveyTypeVisible
        {
            get
            {
                if (_isChestPainSurveyTypeVisible == null)
                {
                    // A missing HospitalConfig or a missing "SurveyType" key yields null, which is
                    // not "ChestPain", so the cached result becomes false.
                    var surveyType = HospitalConfig?.FirstOrDefault(x => x.Key == "SurveyType")?.Value;

                    if(surveyType == "ChestPain")
                    {
                        // The trigger list is split on commas without trimming, so "12,45" matches
                        // complaint ids 12 or 45, but in "12, 45" the second item " 45" never
                        // matches.
                        var complaintIds = HospitalConfig?.FirstOrDefault(x => x.Key == "ComplaintsTrigger")?.Value?.Split(',');
                        if(complaintIds != null)
                        {
                            foreach (var item in complaintIds)
                            {
                                // The first trigger id present in any complaint answer caches true
                                // and returns at once.
                                if (ComplaintAnswers.Any(x => x.ComplaintId.ToString() == item))
                                {
                                    _isChestPainSurveyTypeVisible = true;
                                    return _isChestPainSurveyTypeVisible.Value;
                                }
                            }
                        }
                    }

                    // False stays cached even if ComplaintAnswers later gains a trigger complaint;
                    // only an explicit set clears or changes it.
                    _isChestPainSurveyTypeVisible = false;
                }

                return _isChestPainSurveyTypeVisible.Value;
            }
            set
            {
                _isChestPainSurveyTypeVisible = value;
            }
        }

        public DateTime UpdateStart { get; set; }
        public TimeSpan RemainTime { get; set; }
        public DateTime EndDate { get; set; }
        public int WaitTime { get; set; }
        public DateTime ComplaintAnswersSubmittedTime { get; set; }
        public DateTime SubmittedTime { get; set; }
        public int Risk { get; set; }
        #endregion

        #region --- Serializable Properties ---
        [JsonIgnore]
        public List<ComplaintAnswerModel> ComplaintAnswerModels
        {
            get
            {
                // A new list is built on each read, so changes to the returned list do not affect
                // ComplaintAnswers; the follow-up question label is not carried over.
                var rs = new List<ComplaintAnswerModel>();
                foreach (var c in ComplaintAnswers)
                {
                    rs.Add(new ComplaintAnswerModel
                    {
                        ComplaintId = c.ComplaintId,
                        Complaint = c.Complaint,
                        FollowUpQuestionId = c.FollowUpQuestionId,
                        FollowUpAnswer = c.FollowUpAnswer,
                        PainLevel = c.PainLevel,
                        Revised = c.Revised,
                        ComplaintAliasIds = c.ComplaintAliasIds
                    });
                }

                return rs;
            }
        }
        #endregion

        #region --- Complain Answer functions ---

        private static ComplaintAnswerViewModel CreateComplaintAnswerVm(ComplaintViewModel complaintVm)
        {
            return new ComplaintAnswerViewModel()
            {
                ComplaintId = complaintVm.Id,
                Complaint = complaintVm.Name,
                ComplaintAliasIds = complaintVm.ComplaintAliasIds
            };
        }

        /// <summary>
        /// Adds the follow-up question's Label, Id and Answer to the basic answer built from the
        /// complaint's id, name and alias ids.
        /// </summary>
        private static ComplaintAnswerViewModel CreateComplaintAnswerVm(ComplaintViewModel complaintVm, FollowUpQuestionModel followUpQuestion)
        {
            var r = CreateComplaintAnswerVm(complaintVm);
            r.FollowUpQuestion = followUpQuestion.Label;
            r.FollowUpQuestionId = followUpQuestion.Id;
            r.FollowUpAnswer = followUpQuestion.Answer;

            return r;
        }

        public void SaveComplaintAnswers(IEnumerable<ComplaintViewModel> complaintsVm)
        {
            var complaintAnswers = new List<ComplaintAnswerViewModel>();
            // Only complaints with RiskOrder below 4 set Risk, and a lower RiskOrder wins. For
            // RiskOrders 3, 1, 1, Risk comes from the second complaint, because a tie does not
            // replace it. If no complaint is below 4, Risk keeps its earlier value.
            var riskOrder = 4;
            foreach (var complaint in complaintsVm)
            {
                if (riskOrder > complaint.RiskOrder)
                {
                    Risk = complaint.Risk;
                    riskOrder = complaint.RiskOrder;
                }

                // Each existing follow-up adds its own entry, so a complaint with two follow-ups
                // produces two answers sharing one ComplaintId.
                if (complaint.FollowUpQuestion1Exists)
                {
                    complaintAnswers.Add(CreateComplaintAnswerVm(complaint, complaint.FollowUpQuestion1));
                }

                if (complaint.FollowUpQuestion2Exists)
                {
                    complaintAnswers.Add(CreateComplaintAnswerVm(complaint, complaint.FollowUpQuestion2));
                }

                if (complaint.FollowUpQuestion3Exists)
                {
                    complaintAnswers.Add(CreateComplaintAnswerVm(complaint, complaint.FollowUpQuestion3));
                }

                if (complaint.FollowUpQuestion4Exists)
                {
                    complaintAnswers.Add(CreateComplaintAnswerVm(complaint, complaint.FollowUpQuestion4));
                }

                // When FollowUpQuestionsExists is false, a bare answer with no follow-up data
                // records the complaint.
                if (!complaint.FollowUpQuestionsExists)
                {
                    complaintAnswers.Add(CreateComplaintAnswerVm(complaint));
                }
            }

            // All earlier complaint answers except the reason-for-visit and categories entries are
            // dropped, so those two survive repeated saves while the new answers are appended
            // after them.
            ComplaintAnswers.RemoveAll(x => x.ComplaintId != ReasonForVisitComplaintId && x.ComplaintId != CategoriesComplaintId);
            ComplaintAnswers.AddRange(complaintAnswers);
        }

        public void ReplaceComplaintAnswer(ComplaintAnswerViewModel newAnswer)
        {
            // Every entry with the same ComplaintId is removed, so several follow-up entries for a
            // complaint collapse into this single new one.
            ComplaintAnswers.RemoveAll(x => x.ComplaintId == newAnswer.ComplaintId);
            ComplaintAnswers.Add(newAnswer);
        }

        public void SaveReasonForVisitComplaintAnswer(string reasonForVisit)
        {
            // The visit reason text goes into both Complaint and FollowUpAnswer, and Revised
            // records whether this is an update.
            var reasonForVisitComplaintAnswerVm = new ComplaintAnswerViewModel
            {
                ComplaintId = ReasonForVisitComplaintId,
                Complaint = reasonForVisit,
                FollowUpQuestionId = 149,
                FollowUpAnswer = reasonForVisit,
                Revised = IsUpdate
            };
            ReplaceComplaintAnswer(reasonForVisitComplaintAnswerVm);
        }

        public void SaveCategoriesComplaintAnswer(IEnumerable<string> names)
        {
            // Names are joined with ", ", so ["Cough", "Fever"] becomes "Cough, Fever"; an empty
            // sequence gives an empty string.
            var value = string.Join(", ", names);

            var categoriesComplaintAnswer = new ComplaintAnswerViewModel
            {
                ComplaintId = CategoriesComplaintId,
                Complaint = value,
                FollowUpQuestionId = 149,
                FollowUpAnswer = value,
                Revised = IsUpdate
            };
            ReplaceComplaintAnswer(categoriesComplaintAnswer);
        }
        #endregion

        #region --- SurveyAnswer functions ---

        public void RemoveSurveyAnswer(SurveyAnswer surveyAnswer)
        {
            // Answers match only by SurveyQuestionId, so the argument need not be the same object
            // that is stored in the list.
            SurveyAnswers.RemoveAll(x => x.SurveyQuestionId == surveyAnswer.SurveyQuestionId);
        }

        public void ReplaceSurveyAnswer(SurveyAnswer surveyAnswer)
        {
            RemoveSurveyAnswer(surveyAnswer);
            SurveyAnswers.Add(surveyAnswer);
        }

        public void ClearSurveyAnswers()
        {
            if (IsUpdate)
            {
                // During an update, an existing answer to question 34 is preferred; otherwise the
                // PainScale answer supplies the values for a new question-34 answer, which becomes
                // the only answer kept.
                var answer = SurveyAnswers.FirstOrDefault(x => x.SurveyQuestionId == 34) ?? SurveyAnswers.FirstOrDefault(x => x.SurveyQuestionId == SurveyIds.PainScale);
                if (answer != null)
                {
                    var retriagePainAnswer = new SurveyAnswer
                    {
                        Question = "Pain Rating Retriag",
                        IsFollowUp = false,
                        SurveyQuestionId = 34,
                        Answer = answer.Answer,
                        AppUIAnswer = answer.AppUIAnswer,
                        ModifierAnswerId = answer.ModifierAnswerId
                    };

                    SurveyAnswers.Clear();
                    SurveyAnswers.Add(retriagePainAnswer);
                    return;
                }
            }
            // Reached when this is not an update or no pain answer exists, and every survey answer
            // is removed.
            SurveyAnswers.Clear();
        }
        #endregion
    }
}
