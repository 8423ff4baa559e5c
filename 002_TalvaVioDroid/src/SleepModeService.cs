using System;
using TalvaVio.Interfaces;

namespace TalvaVio.Droid
{
    /// <summary>
    /// Keeps the screen on while enabled; on the stand-in phone the screen says so.
    /// </summary>
    public class SleepModeService : ISleepModeService
    {
        public void Enable()
        {
            Console.WriteLine("!!! screen: kept awake");
        }

        public void Disable()
        {
            Console.WriteLine("!!! screen: may sleep again");
        }
    }
}
