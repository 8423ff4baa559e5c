/*
 * An answer type identified by number, with its option strings.
 */
namespace TalvaVioApi.Common.V1
{
    public class AnswerTypeModel
    {
        public int Id { get; set; }
        public string[] Values { get; set; } // chocie or range
    }
}
