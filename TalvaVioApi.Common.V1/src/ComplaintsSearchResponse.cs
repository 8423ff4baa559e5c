/*
 * Search results that return matching categories and complaints as two separate lists.
 */
using System.Collections.Generic;

namespace TalvaVioApi.Common.V1
{
    public class ComplaintsSearchResponse
    {
        public List<ComplaintCategoryModel> Categories { get; set; }
        public List<ComplaintModel> Complaints { get; set; }
    }
}
