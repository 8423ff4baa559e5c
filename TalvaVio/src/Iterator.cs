using System;
using System.Threading;
using System.Threading.Tasks;

namespace TalvaVio
{
    /// <summary>
    /// Repeatedly runs a method or an action.
    /// </summary>
    public class Iterator : IDisposable
    {
        /// <summary>
        /// The action that is run at each step.
        /// </summary>
        private Action _action;

        /// <summary>
        /// The method that is run at each step.
        /// </summary>
        private Func<Task> _function;

        /// <summary>
        /// Allows an iteration to be cancelled on purpose.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Indicates whether all required resources have already been released.
        /// </summary>
        private bool _disposedValue = false;

        /// <summary>
        /// Indicates whether the method that is run at each iteration should be run afterwards,
        /// or whether the method is run first and then waited for.
        /// </summary>
        public bool After { get; set; }

        /// <summary>
        /// Indicates after what time the iteration is repeated.
        /// The time passes or is interrupted depending on the <see cref="After" /> parameter.
        /// </summary>
        public TimeSpan Interval { get; set; }

        /// <summary>
        /// Indicates whether the iteration is currently running.
        /// </summary>
        public bool IsRunning => _cancellationTokenSource != null;


        /// <summary>
        /// Creates a new instance of the <see cref="Iterator" /> object.
        /// </summary>
        /// <param name="function">The method that is run at each step.</param>
        /// <param name="interval">The time between two steps.</param>
        public Iterator(Func<Task> function, TimeSpan interval) : this(function, interval, true)
        {

        }

        /// <summary>
        /// Creates a new instance of the <see cref="Iterator" /> object.
        /// </summary>
        /// <param name="action">The action that is run at each step.</param>
        /// <param name="interval">The time between two steps.</param>
        public Iterator(Action action, TimeSpan interval) : this(action, interval, true)
        {

        }

        /// <summary>
        /// Creates a new instance of the <see cref="Iterator" /> object.
        /// </summary>
        /// <param name="function">The method that is run at each step.</param>
        /// <param name="interval">The time between two steps.</param>
        /// <param name="after">Indicates whether the method should be run after the interval.</param>
        public Iterator(Func<Task> function, TimeSpan interval, bool after)
        {
            // Each constructor sets only one of the action or the function. If the one given is
            // null, the loop only waits.
            this._function = function;
            this.After = after;
            this.Interval = interval;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="Iterator" /> object.
        /// </summary>
        /// <param name="action">The action that is run at each step.</param>
        /// <param name="interval">The time between two steps.</param>
        /// <param name="after">Indicates whether the method should be run after the interval.</param>
        public Iterator(Action action, TimeSpan interval, bool after)
        {
            this._action = action;
            this.After = after;
            this.Interval = interval;
        }

        /// <summary>
        /// Invokes the methods contained in <see cref="_action" /> and/or <see cref="_function" />
        /// either at the start or at the end of an interval until
        ///  the iteration is stopped.
        /// </summary>
        private async Task InvokeAndWaitAsync(CancellationToken token)
        {
            // Only a cancelled or failed wait ends the loop. The token is the one of the Start
            // that began this loop, so after Stop and a new Start the old loop still ends. An
            // exception from the action or function is logged and the loop goes on.
            while (true)
            {
                // With After false the wait comes first, so the first call happens one Interval
                // after Start. With After true the first call is immediate.
                if (!After)
                {
                    try
                    {
                        // Stop cancels the token, which ends the loop here.
                        if (token.IsCancellationRequested)
                        {
                            break;
                        }

                        await Task.Delay(Interval, token).ConfigureAwait(false);
                    }
                    catch
                    {
                        // Stop's Cancel makes the delay throw, which ends the loop.
                        break;
                    }
                }

                try
                {
                    // The action wins if both were set.
                    if (_action != null)
                    {
                        _action();
                    }
                    else if (_function != null)
                    {
                        // The next wait starts only after the function completes. With an
                        // Interval of 5 s and a run of 2 s, calls are 7 s apart.
                        await _function().ConfigureAwait(false);
                    }
                }
                catch (Exception ex)
                {
                    LogService.Log(ex, nameof(InvokeAndWaitAsync));
                }

                if (After)
                {
                    try
                    {
                        if (token.IsCancellationRequested)
                        {
                            break;
                        }

                        await Task.Delay(Interval, token).ConfigureAwait(false);
                    }
                    catch
                    {
                        break;
                    }
                }
            }
        }

        #region IDisposable Support
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    // Stop comes before the semaphore is disposed because Stop itself needs the
                    // semaphore. A later Start throws ObjectDisposedException at Wait.
                    Stop();
                    _semaphore?.Dispose();
                }

                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Starts the current iteration.
        /// </summary>
        public void Start()
        {
            // This is a quick check without the lock. It is repeated inside the lock so that
            // concurrent calls create only one source and one loop.
            if (_cancellationTokenSource != null)
            {
                return;
            }

            CancellationToken token;
            _semaphore.Wait();
            try
            {
                if (_cancellationTokenSource != null)
                {
                    return;
                }

                _cancellationTokenSource = new CancellationTokenSource();
                token = _cancellationTokenSource.Token;
            }
            finally
            {
                _semaphore.Release();
            }

            // The task is not awaited. The loop and the action run on a thread-pool thread, not on
            // the UI thread.
            Task.Run(() => InvokeAndWaitAsync(token));
        }

        /// <summary>
        /// Stops the current iteration.
        /// </summary>
        public void Stop()
        {
            if (_cancellationTokenSource == null)
            {
                return;
            }

            _semaphore.Wait();
            try
            {
                if (_cancellationTokenSource == null)
                {
                    return;
                }

                // Cancel comes before Dispose so that a pending delay wakes and the loop exits.
                _cancellationTokenSource.Cancel();

                _cancellationTokenSource.Dispose();
            }
            catch (ObjectDisposedException)
            {

            }
            finally
            {
                // The source is cleared even if Cancel or Dispose threw, so IsRunning turns false
                // and Start can begin again.
                _cancellationTokenSource = null;
                _semaphore.Release();
            }
        }
    }
}
