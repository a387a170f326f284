using System;
using System.Collections.Generic;
using System.Threading;

namespace Cynorix.FrameComponent.Utilities
{
    /// <summary>
    /// Manage processor number of worker threads (maxThreadCount) in the thread pool
    /// </summary>
    public class ThreadGroup : IDisposable
    {
        #region Constructors
        /// <summary>
        /// Create a new instance of thread group.<br />
        /// This function does not occur out of memory and user not handle invalid arguments.<br />
        /// </summary>
        /// <param name="groupName">Thread group name, it is used as prefix of thread name.</param>
        /// <param name="maxWorkerThreadCount">The maximum thread count to be allowed.<br />
        /// If this parameter is 0, this function set to the number of logical processors.<br /></param>
        public ThreadGroup(string groupName, int maxWorkerThreadCount = 0)
        {
            // Check the number of logical processors
            var workerThreadCount = maxWorkerThreadCount != 0 ?
                maxWorkerThreadCount : Environment.ProcessorCount;
            // 4 is a magic number. (to show maximum performance when proccesss is quad core CPU)
            if (maxWorkerThreadCount == 0)
                workerThreadCount = Math.Max(workerThreadCount, 4);

            // Create a coordinator thread to manage work items
            _workItemsLock = new object();
            _workitems = new Queue<WorkItem>();
            _newItemEvent = new AutoResetEvent(false);
            _threadEvents = new EventArray(workerThreadCount);
            // Must be set before the coordinator starts, or the loop would exit at once.
            _run = true;

            _coordinatorThread = new Thread(CoordinatorThread)
            {
                Name = string.Format("Coordinator Thread for [ThreadGroup-{0}]", groupName),
                IsBackground = false,  // this is must-to thread
            };

            _coordinatorThread.Start();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Release the managed/unmanaged resources
        /// </summary>
        public void Dispose()
        {
            if (!_run)
                return;

            // Set shutdown flag of the coordinator thread
            _run = false;
            // Wakes the coordinator if it is blocked on an empty queue so it can see the cleared
            // flag.
            _newItemEvent.Set();  // if the coordinator thread is waiting atomic instance.

            // The work queue should be emptied when all work items should be completed.
            _coordinatorThread.Join();
            _coordinatorThread = null;

            // Release all resources
            _threadEvents.Dispose();

            lock (_workItemsLock)
                _workitems.Clear();

            _newItemEvent.Close();
        }

        /// <summary>
        /// <para>Queue user-work item.</para>
        /// This function may be wait when all worker threads are busy.
        /// </summary>
        /// <param name="callback">A process of work instance.<br />
        /// This function cannot use for the interruption and sending task.<br />
        /// The callback function should only do work and finish as soon as possible.
        /// </param>
        /// <param name="state">A caller-defined structure that is passed as a parameter<br />
        /// of the callback process in the background thread.
        /// </param>
        /// <returns></returns>
        public bool QueueUserWorkItem(WaitCallback callback, object state)
        {
            var workitem = new WorkItem(callback, state);

            QueueWorkItem(workitem);

            return true;
        }

        #endregion

        #region Private Methods

        // Continue while the run variable is true
        private void CoordinatorThread()
        {
            while (_run)
            {
                WorkItem workitem = null;
                lock (_workItemsLock)
                {
                    // Retrieve a user work-item
                    if (_workitems.Count > 0)
                        workitem = _workitems.Dequeue();
                }

                if (workitem == null)
                {
                    // Wait the incomming atomic instance
                    // This is to reduce context-switching.
                    _newItemEvent.WaitOne();
                }
                else
                {
                    // Serialize the call of the QueueUserWorkItem method in the thread-pool 
                    workitem.ExecuterIndex = _threadEvents.RequestEvent();
                    ThreadPool.QueueUserWorkItem(WorkItemWrapper, workitem);
                }
            }

            // Wait releasing all working threads
            _threadEvents.WaitAll();
        }

        private void QueueWorkItem(WorkItem workitem)
        {
            // This block may be delayed when processing the CoordinatorThread
            lock (_workItemsLock)
            {
                _workitems.Enqueue(workitem);
                // Signaling under the lock ensures the coordinator cannot miss an item added after
                // its empty check.
                _newItemEvent.Set();  // Notify data to CoordinatorThread
            }
        }

        // Call the original callback method and release allocated workitem
        // Work in app thread-pool
        private void WorkItemWrapper(object state)
        {
            var work = (WorkItem)state;
            // A throwing callback must not take down the pool thread or keep its worker slot.
            try
            {
                work.Execute();
            }
            catch (Exception)
            {
            }
            finally
            {
                // Signal the event indicating the thread is free.
                _threadEvents.ReleaseEvent(work.ExecuterIndex);
            }
        }

        #endregion

        #region Nested types

        // Work item
        private class WorkItem
        {
            public WorkItem(WaitCallback callback, object state)
            {
                _callback = callback;
                _state = state;
                _executerIndex = -1;
            }

            private readonly WaitCallback _callback;
            private readonly object _state;

            public int ExecuterIndex
            {
                get { return _executerIndex; }

                set
                {
                    // The index may be assigned only once, so an item cannot claim two slots.
                    if (_executerIndex != -1)
                        throw new InvalidOperationException("The ExecuterIndex has already been initialized.");
                    _executerIndex = value;
                }
            }
            private int _executerIndex;

            public void Execute()
            {
                _callback.Invoke(_state);
            }
        }

        #endregion

        #region Members

        private readonly object _workItemsLock;
        private readonly Queue<WorkItem> _workitems;  // class type
        private readonly AutoResetEvent _newItemEvent;
        private readonly EventArray _threadEvents;
        private bool _run;
        private Thread _coordinatorThread;

        #endregion
    }
}
