/*
 * A triage note: a numeric Id, a type string and a value string.
 */
namespace TalvaVioApi.Common.V1
{
    public class TriageNoteModel
    {
        public int Id { get; set; }

        public string Type { get; set; }

        public string Value { get; set; }
    }
}
