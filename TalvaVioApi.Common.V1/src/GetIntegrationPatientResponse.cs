/*
 * A patient bundled with lists of survey answers and complaint answers.
 */
using System.Collections.Generic;

namespace TalvaVioApi.Common.V1
{
    public class GetIntegrationPatientResponse
    {
        public PatientModel Patient { get; set; }
        public List<SurveyAnswerModel> SurveyAnswers { get; set; }
        public List<ComplaintAnswerModel> ComplaintAnswers { get; set; }
    }
}
