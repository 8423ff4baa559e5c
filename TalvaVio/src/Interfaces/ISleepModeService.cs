namespace TalvaVio.Interfaces
{
    /// <summary>
    /// Implemented by the platform head and resolved through DependencyService: Disable turns the
    /// screen's sleep mode off (the screen stays awake), Enable turns it on again.
    /// </summary>
    public interface ISleepModeService
    {
        void Enable();
        void Disable();
    }
}
