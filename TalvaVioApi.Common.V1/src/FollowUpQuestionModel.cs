/*
 * A follow-up question's display text, answer type and mandatory flag, plus the answer given to
 * it.
 */
namespace TalvaVioApi.Common.V1
{
    public class FollowUpQuestionModel
    {
        public int Id { get; set; }

        public int AnswerTypeId { get; set; }
        public AnswerType AnswerType { get; set; }

        public string Label { get; set; }

        public string Description { get; set; }

        public bool Mandatory { get; set; }

        /// <summary>
        /// Derived from AnswerType on each read; true only for Bit.
        /// </summary>
        public bool IsBool => AnswerType == AnswerType.Bit;

        public string Answer { get; set; }
    }
}
