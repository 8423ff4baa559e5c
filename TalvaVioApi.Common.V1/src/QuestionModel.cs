/*
 * A survey question: display text, answer type and option values, page and order placement,
 * mandatory flag, default value, note, and an optional link to another question's Id.
 */
namespace TalvaVioApi.Common.V1
{
    public class QuestionModel
    {
        public int Id { get; set; }

        public int AnswerTypeId { get; set; }
        public AnswerType AnswerType { get; set; }

        public string Label { get; set; }
        public string Description { get; set; }
        public string QuestionType { get; set; }

        /// <summary>
        /// Page and order are nullable, so a question may have no placement.
        /// </summary>
        public int? MobilePageNumber { get; set; }
        public int? OrderInGroup { get; set; }
        public bool Mandatory { get; set; }
        public string DefaultValue { get; set; }
        public string Note { get; set; }
        public int? EnabledByQuestionId { get; set; }
        public string[] AnswerTypeValues { get; set; } // chocie or range
        public string IMacroMappedId { get; set; }
    }
}
