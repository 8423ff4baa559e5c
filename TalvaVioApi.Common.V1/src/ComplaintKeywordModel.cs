/*
 * A weighted keyword string linked to one complaint by ComplaintId.
 */
namespace TalvaVioApi.Common.V1
{
    public class ComplaintKeywordModel
    {
        public string Value { get; set; }

        public int Weight { get; set; }

        public int ComplaintId { get; set; }
    }
}
