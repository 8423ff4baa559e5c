/*
 * A response that carries the question list, each entry a QuestionModel.
 */
using System.Collections.Generic;

namespace TalvaVioApi.Common.V1
{
    public class GetQuestionListResponse
    {
        public List<QuestionModel> Questions { get; set; }
    }
}
