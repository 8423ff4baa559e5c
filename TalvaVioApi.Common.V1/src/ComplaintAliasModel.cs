/*
 * Another name for a complaint, linked by ComplaintId and carrying an integer weight.
 */
namespace TalvaVioApi.Common.V1
{
    public class ComplaintAliasModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int ComplaintId { get; set; }

        public int Weight { get; set; }
    }
}
