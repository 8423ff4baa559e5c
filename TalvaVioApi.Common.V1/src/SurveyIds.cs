/*
 * Named integer Ids for specific survey questions, grouped in pairs such as AnyAllergy with
 * Allergies.
 */
namespace TalvaVioApi.Common.V1
{
    public static class SurveyIds
    {
        /// <summary>
        /// These are compile-time constants, so callers have the numbers built in directly.
        /// </summary>
        public const int PainScale = 42;
        public const int PainLocation = 67;
        public const int PainType = 41;

        public const int Immunocompromised = 37;
        public const int BloodDisorder = 38;

        public const int AnyChronicIllness = 17;
        public const int MedHistory = 18; //Q19 DHDS Medical history 

        public const int AnyMedication = 28;
        public const int Medications = 29; // Q30

        public const int AnyAllergy = 26;
        public const int Allergies = 27; // Q28
    }
}
