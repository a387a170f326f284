using System.Threading;

namespace SydaRio.DtmManager.Gui.ViewModel
{
    /// <summary>
    /// Runs a counter to represent number of running tasks.
    /// </summary>
    public class RunningOperationsCounter
    {
        // This event/counter helps us to present detailed info about
        // current running operations to the user, for actions that may have long period of wait
        // all actions are able to register/deregister itself before and after a call of operation
        // that is being performed under accotiation of that action.
        private ManualResetEvent _signal = null;
        private int _counter = 0;
        readonly object _syncRoot = new object();

        /// <summary>
        /// Initializes the <see cref="RunningOperationsCounter"/> class.
        /// </summary>
        public RunningOperationsCounter()
        {
            // Starts signalled, so Wait returns at once while nothing is running.
            _signal = new ManualResetEvent(true);
        }

        /// <summary>
        /// Increments the value of the internal counter.
        /// </summary>
        public void Increment()
        {
            lock (_syncRoot)
            {
                _counter++;
                // Only the transition from 0 to 1 resets the signal. Nested increments leave it as
                // it is.
                if (_counter == 1)
                {
                    _signal.Reset();
                }
            }
        }

        /// <summary>
        /// Decrements the value of the internal counter.
        /// </summary>
        public void Decrement()
        {
            lock (_syncRoot)
            {
                _counter--;

                // The signal is set once the count drops to zero or below, which releases every
                // waiter.
                if (_counter <= 0)
                {
                    _signal.Set();
                }
            }
        }

        /// <summary>
        /// Waits for internal counter in zero value.
        /// </summary>
        public void Wait()
        {
            // Blocks without timeout until the counter is back at zero.
            _signal.WaitOne();
        }
    }
}
