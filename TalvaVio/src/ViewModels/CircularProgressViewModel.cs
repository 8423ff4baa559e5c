/*
 * Drives a countdown display. LoadAsync subscribes to a CircularProgress timer and starts it. Each
 * tick copies the remaining hours, minutes and time into bindable properties and recomputes
 * Progress against WaitTime. Completion zeroes the readout and raises Completed. UnloadAsync
 * detaches both handlers, so later ticks no longer change this object.
 */
using Xamarin.Forms;
using TalvaVio.CustomComponents;
using TalvaVio.ViewModels.Base;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace TalvaVio.ViewModels
{
	public class CircularProgressViewModel : BaseViewModel
    {
        private CircularProgress _circularProgress;
		private int _hours;
		private int _minutes;
		private double _progress;
		private TimeSpan _waitTime;
		private TimeSpan _progressTime;

		public CircularProgressViewModel()
        {
			_circularProgress = new CircularProgress();

		}

		public int Hours
        {
            get { return _hours; }
            set { SetProperty(ref _hours, value); }
        }

		public TimeSpan WaitTime
		{
			get => _waitTime;
			set => SetProperty(ref _waitTime, value);
		}

		public TimeSpan ProgressTime
		{
			get => _progressTime;
			set => SetProperty(ref _progressTime, value);
		}

		public int Minutes
        {
            get { return _minutes; }
            set { SetProperty(ref _minutes, value); }
        }

		public double Progress
		{
			get => _progress;
			set => SetProperty(ref _progress, value);
		}

        public ICommand RestartCommand => new Command(Restart);

		public event Action Completed;

        public override Task LoadAsync()
        {
            _circularProgress.Ticked += OnCountdownTicked;
			_circularProgress.Completed += OnCountdownCompleted;
			_circularProgress.Start(1);

			return base.LoadAsync();
		}

        public override Task UnloadAsync()
        {
			_circularProgress.Ticked -= OnCountdownTicked;
			_circularProgress.Completed -= OnCountdownCompleted;

            return base.UnloadAsync();
		}

		private void OnCountdownTicked()
		{
			Hours = _circularProgress.RemainTime.Hours;
			Minutes = _circularProgress.RemainTime.Minutes;

			// Progress is the fraction elapsed: with WaitTime 10 min and 4 min remaining, elapsed
			// is 360 s and Progress is 0.6. A zero WaitTime gives NaN or infinity from the double
			// division, not an exception.
			double elapsed = (WaitTime - _circularProgress.RemainTime).TotalSeconds;
			Progress = elapsed / WaitTime.TotalSeconds;
			ProgressTime = _circularProgress.RemainTime;
		}

        private void OnCountdownCompleted()
        {
            Hours = 0;
            Minutes = 0;
            Progress = 0;
	
			Completed?.Invoke();
		}

        /// <summary>
        /// Sets the timer's end date relative to the current local clock, so remainTime counts from
        /// the moment of this call.
        /// </summary>
        public void LoadState(TimeSpan remainTime)
        {
            _circularProgress.EndDate = DateTime.Now + remainTime;
        }

        private void Restart()
		{
		}
    }
}
