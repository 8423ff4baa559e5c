namespace TalvaVio.Models.Ranges
{
    /// <summary>
    /// Pain bands stored as the pain answer's ModifierAnswerId: 1-3 green, 4-7 yellow, 8-10 red.
    /// </summary>
    public enum SeverityRange
    {
        GREEN = 1,
        YELLOW = 2,
        RED = 3
    }
}
