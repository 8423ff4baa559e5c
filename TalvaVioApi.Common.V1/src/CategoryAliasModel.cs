/*
 * An alternate name for a complaint category, with its identifier.
 */
namespace TalvaVioApi.Common.V1
{
    public class CategoryAliasModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
