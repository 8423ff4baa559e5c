/*
 * A contract of two parameterless calls, Start and Stop.
 */
namespace TalvaVio.Interfaces
{
    public interface IPage
    {
        void Start();
        void Stop();
    }
}
