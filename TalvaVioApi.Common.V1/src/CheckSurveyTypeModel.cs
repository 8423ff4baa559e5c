/*
 * A hospital and a list of complaint identifiers go in; a single SurveyType value comes back.
 */
using System.Collections.Generic;

namespace TalvaVioApi.Common.V1
{
    public class CheckSurveyTypeRequest
    {
        public int HospitalId { get; set; }

        public List<int> ComplaintIds { get; set; }
    }

    public class CheckSurveyTypeResponse
    {
        public SurveyType SurveyType { get; set; }
    }
}
