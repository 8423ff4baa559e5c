/*
 * A visitor's batch of survey answers, with an optional nullable updater id.
 */
using System.Collections.Generic;

namespace TalvaVioApi.Common.V1
{
    //  /api/answer/survey/save POST
    public class SaveSurveyModel
    {
        public string VisitorUId { get; set; }
        public int? UpdatedBy { get; set; }
        public List<SaveSurveyAnswerModel> Answers { get; set; }
    }
}
