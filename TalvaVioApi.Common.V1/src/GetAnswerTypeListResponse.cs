/*
 * A response that carries the list of answer types with their values.
 */
using System.Collections.Generic;

namespace TalvaVioApi.Common.V1
{
    public class GetAnswerTypeListResponse
    {
        public List<AnswerTypeModel> AnswerTypes { get; set; }
    }
}
