/*
 * An enum with a single value, Page1, numbered 1.
 */
namespace TalvaVio.Types
{
    public enum ProgressBarPage
    {
        Page1 = 1
    }
}
