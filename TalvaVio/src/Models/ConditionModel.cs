/*
 * Holds a patient identifier paired with a condition name and an integer code.
 */
namespace TalvaVio.Models
{
    public class ConditionModel
    {
        public string patientId { get; set; }
        public string condition { get; set; }
        public int code { get; set; }
    }
}
