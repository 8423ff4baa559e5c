using System;
using TalvaVio.Interfaces;

namespace TalvaVio.Droid
{
    /// <summary>
    /// Sleep mode: while it is disabled the screen is kept on; on the stand-in phone the screen
    /// says so.
    /// </summary>
    public class SleepModeService : ISleepModeService
    {
        public void Enable()
        {
            Console.WriteLine("!!! screen: may sleep again");
        }

        public void Disable()
        {
            Console.WriteLine("!!! screen: kept awake");
        }
    }
}
