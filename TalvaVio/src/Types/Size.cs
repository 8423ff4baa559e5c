/*
 * Two values, SMALL and MEDIUM, numbered 0 and 1.
 */
namespace TalvaVio.Types
{
    public enum Size
    {
        SMALL,
        MEDIUM
    }
}
