/*
 * Carries a single integer Ctas value for a patient.
 */
namespace TalvaVioApi.Common.V1
{
    public class PatientCtasModel
    {
        public int Ctas { get; set; }
    }
}
