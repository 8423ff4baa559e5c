/*
 * A plain record of one visitor's answer to a complaint, with an optional follow-up question and
 * answer, session, pain level and linked alias ids; it raises no change events.
 */
using System.Collections.Generic;

namespace TalvaVio.ViewModels
{
    public class ComplaintAnswerViewModel
    {
        public string VisitorUId { get; set; }
        public string Complaint { get; set; }
        public int ComplaintId { get; set; }
        public int? FollowUpQuestionId { get; set; }
        public string FollowUpQuestion { get; set; }
        public string FollowUpAnswer { get; set; }
        public int SessionId { get; set; }
        public int PainLevel { get; set; }
        public bool Revised { get; set; }

        public List<int> ComplaintAliasIds { get; set; }
    }
}
