/*
 * A complaint alias reduced to its identifier and name only.
 */
namespace TalvaVioApi.Common.V1
{
    public class ComplaintAliasNameModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
