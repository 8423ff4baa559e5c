namespace TalvaVio.Interfaces
{
    /// <summary>
    /// Implemented by the platform head and resolved through DependencyService: Enable keeps the
    /// screen awake, Disable lets it sleep again.
    /// </summary>
    public interface ISleepModeService
    {
        void Enable();
        void Disable();
    }
}
