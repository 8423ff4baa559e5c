/*
 * Pairs a patient identifier string with one allergy as text.
 */
namespace TalvaVioApi.Common.V1
{
    public class AllergyModel
    {
        public string PatientId { get; set; }
        public string Allergy { get; set; }
    }
}
