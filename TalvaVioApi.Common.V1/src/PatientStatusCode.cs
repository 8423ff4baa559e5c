/*
 * A status holder and the numbered patient status codes it carries; Unknown is zero, so an unset
 * status reads as Unknown.
 */
namespace TalvaVioApi.Common.V1
{
    public class PatientStatusModel
    {
        public PatientStatusCode PatientStatus { get; set; }
    }

    public enum PatientStatusCode
    {
        Unknown = 0,
        Waiting = 1,
        WaitingNotConfirmed = 2,
        FinalizedByCancellation = 3,
        External = 4,
        ScreeningComplete = 5,
        PreTriageComplete = 6,
        TriageComplete = 7,
        TriagedNoEc = 8,
        WaitingReassessment = 9,
        RegistrationComplete = 10,
        Finalized = 11,
        FinalizedWithoutReassessment = 12,
        FinalizedNotProcessed = 13,
        PainAssessmentComplete = 14,
        /// <summary>
        /// This is the highest code; values 0 through 15 run without gaps.
        /// </summary>
        InCurrentTriaging = 15
        
        
    }
}
