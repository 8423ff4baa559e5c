/*
 * Groups key-value entries for one visitor and records who saved them by integer id.
 */
using System.Collections.Generic;

namespace TalvaVioApi.Common.V1
{
    //  /api/answer/selected/save POST 
    public class SaveSelectedDataModel
    {
        public string VisitorUId { get; set; }
        public int SavedBy { get; set; }
        public List<SaveSelectedDataEntryModel> Entries { get; set; }
    }
}
