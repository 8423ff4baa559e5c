/*
 * One recorded answer about a complaint, optionally tied to a follow-up question whose label,
 * description and answer type travel with it.
 */
namespace TalvaVioApi.Common.V1
{
    using System.Collections.Generic;

    public class ComplaintAnswerModel
    {
        public int ComplaintAnswerId { get; set; }
        public int ComplaintId { get; set; }
        public string Complaint { get; set; }
        /// <summary>
        /// Nullable, so an answer can exist without any follow-up question.
        /// </summary>
        public int? FollowUpQuestionId { get; set; }
        public string FollowUpAnswer { get; set; }
        public AnswerType FollowUpAnswerType { get; set; }
        public string FollowUpQuestionDescription { get; set; }
        public string FollowUpQuestionLabel { get; set; }
        public List<int> ComplaintAliasIds { get; set; }
        public int PainLevel { get; set; }
        public bool Revised { get; set; }
    }
}
