/*
 * A response listing complaint answers, each described by a ComplaintAnswerModel.
 */
using System.Collections.Generic;

namespace TalvaVioApi.Common.V1
{
    public class GetComplaintAnswersResponse
    {
        public List<ComplaintAnswerModel> Answers { get; set; }

    }
}
