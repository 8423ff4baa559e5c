namespace TalvaVio.Types
{
    /// <summary>
    /// Stored as SurveyAnswer.ModifierAnswerId: None for a plain answer, Don for "don't know".
    /// </summary>
    public enum AvailableModifier
    {
        None = 20,
        Don = 21
    }
}
