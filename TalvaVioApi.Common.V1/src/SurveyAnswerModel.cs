/*
 * A stored survey answer with its question's label, description and type, an optional modifier
 * answer, an adjusted answer and a special field name.
 */
namespace TalvaVioApi.Common.V1
{
    public class SurveyAnswerModel
    {
        public string Answer { get; set; }
        public AnswerType AnswerType { get; set; }
        public int SurveyQuestionId { get; set; }
        public int? ModifierAnswerId { get; set; }
        public string QuestionLabel { get; set; }
        public string QuestionDescription { get; set; }
        public string ModifierAnswer { get; set; }
        public string AdjustedAnswer { get; set; }
        public string SpecialFieldName { get; set; }
    }
}
