namespace TalvaVio.Types
{
    /// <summary>
    /// 0 means no section is done yet; the sections run from 1 in the order the progress bar
    /// shows them, and the bar's column is the value minus one.
    /// </summary>
    public enum ProgressBarSection
    {
        None,
        HospitalSelection,
        Registration,
        Consent,
        Screening,
        Complaint,
        AdditionalInformation,
        MedicalHistory,
        Allergies,
        Medications
    }
}
