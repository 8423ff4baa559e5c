/*
 * Full description of one complaint: its category, risk type and order, up to four follow-up
 * questions, and the keywords and aliases that refer to it.
 */
namespace TalvaVioApi.Common.V1
{
    using System.Collections.Generic;

    public class ComplaintModel
    {
        public int Id { get; set; }
        public int CategoryId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string CategoryName { get; set; }
        public int CedisRiskTypeId { get; set; }
        public int CedisRiskOrder { get; set; }
        /// <summary>
        /// These are fixed slots rather than a list, so each is read by name and any of them may be
        /// null.
        /// </summary>
        public FollowUpQuestionModel FollowUpQuestion1 { get; set; }
        public FollowUpQuestionModel FollowUpQuestion2 { get; set; }
        public FollowUpQuestionModel FollowUpQuestion3 { get; set; }
        public FollowUpQuestionModel FollowUpQuestion4 { get; set; }
        public List<ComplaintKeywordModel> Keywords { get; set; }
        public List<ComplaintAliasNameModel> Aliases { get; set; }
    }
}
