/*
 * A complaint category with its alternate names and the complaint aliases listed under it.
 */
namespace TalvaVioApi.Common.V1
{
    using System.Collections.Generic;

    public class ComplaintCategoryModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public List<CategoryAliasModel> CategoryAliases { get; set; }
        public List<ComplaintAliasModel> ComplaintAliases { get; set; }
    }
}
