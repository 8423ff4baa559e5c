/*
 * A list of survey answers, and a general-purpose string key-value pair type.
 */
using System.Collections.Generic;

namespace TalvaVioApi.Common.V1
{
    public class GetVisitorAnswersResponse
    {
        public List<SurveyAnswerModel> Answers { get; set; }

    }

    public class KeyValueModel
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
