/*
 * A plain record summarising one complaint with up to four follow-up slots, each holding a
 * presence flag, the question text and its answer; nothing links a flag to its texts.
 */
namespace TalvaVio.ViewModels
{
    public class ComplaintConfirmationViewModel
    {
        public string Complaint { get; set; }
        public bool HasFollowUp1 { get; set; }
        public string FollowUp1 { get; set; }
        public string Answer1 { get; set; }
        public bool HasFollowUp2 { get; set; }
        public string FollowUp2 { get; set; }
        public string Answer2 { get; set; }
        public bool HasFollowUp3 { get; set; }
        public string FollowUp3 { get; set; }
        public string Answer3 { get; set; }
        public bool HasFollowUp4 { get; set; }
        public string FollowUp4 { get; set; }
        public string Answer4 { get; set; }
    }
}
