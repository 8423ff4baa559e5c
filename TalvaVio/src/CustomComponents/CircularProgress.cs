/*
 * Counts down to EndDate on a repeating Xamarin.Forms timer and publishes the remaining time
 * through the change-notifying RemainTime property. Each tick raises Ticked while more than one
 * second remains and Completed otherwise.
 */
using System;
using Xamarin.Forms;

namespace TalvaVio.CustomComponents
{
    class CircularProgress : BindableObject
    {
        public DateTime EndDate { get; set; }
        private TimeSpan _remainTime;
        public TimeSpan RemainTime
        {
            get => _remainTime;
            set
            {
                _remainTime = value;
                OnPropertyChanged("RemainTime");
            }
        }

        public event Action Completed;
        public event Action Ticked;

        /// <summary>
        /// The argument is the tick interval in seconds, and each call starts another timer.
        /// </summary>
        public void Start(int seconds = 1)
        {
            Device.StartTimer(TimeSpan.FromSeconds(seconds), () =>
            {
                RemainTime = EndDate - DateTime.Now;

                bool hasTimeLeft = RemainTime.TotalSeconds > 1;
                if (hasTimeLeft)
                    Ticked?.Invoke();
                else
                    Completed?.Invoke();

                // Returning false on the completing tick makes Device.StartTimer stop repeating.
                return hasTimeLeft;
            });
        }
    }
}
