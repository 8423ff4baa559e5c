/*
 * One survey answer, keyed either by question Id or by special field name, with its value held as
 * a string.
 */
namespace TalvaVioApi.Common.V1
{
    //  /api/survey POST 
    public class SaveSurveyAnswerModel
    {
        public int QuestionId { get; set; }
        public string SpecialFieldName { get; set; }
        public string Value { get; set; }

        public SaveSurveyAnswerModel() { }

        public SaveSurveyAnswerModel(int questionId, string value) 
        {
            QuestionId = questionId;
            Value = value;
        }

        public SaveSurveyAnswerModel(int questionId, bool value) 
        {
            QuestionId = questionId;
            // Booleans become the strings "Yes" or "No"; for example, true stores "Yes".
            Value = value ? "Yes" : "No";
        }

        /// <summary>
        /// Leaves QuestionId at 0 when only a special field name is given.
        /// </summary>
        public SaveSurveyAnswerModel(string specialField, string value) 
        {
            SpecialFieldName = specialField;
            Value = value;
        }
    }
}
