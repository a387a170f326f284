using System;
using System.Collections.Generic;
using System.Threading;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Cynorix.InteractionManagement.Logging.Loggers;
using Cynorix.Communication;

namespace Cynorix.InteractionManagement.InvocationThreads
{
	/// <summary>
	/// The class to handle the forwarding job for managed ECs to the client code.
	/// </summary>
	internal class InvokeJobHandler : IInvokeJobHandler, IDisposable
	{
		/// <summary>
		/// An idle worker thread exits after 5 s without jobs and is recreated by the next enqueue.
		/// </summary>
		private const int JobArriveTimeOut = 5000;
		private const long TicksPerMillisecond = 10000;
		private const long ThreadBlockedThresholdMs = 250;
		/// <summary>
		/// 250 ms times 10000 ticks per ms gives 2500000 ticks.
		/// </summary>
		private const long ThreadBlockedThresholdTicks = ThreadBlockedThresholdMs * TicksPerMillisecond;

		private readonly InvokeJobHandlerWatchdog _watchdog;
		private readonly bool _autoDispose;
		private readonly Queue<IInvokeJob> _jobQueue;
		private readonly object _referenceCounterLock;
		private readonly object _aliveLock;
		private ManualResetEvent _jobArrivedEvent;
		private Thread _thread;
		private bool _running;
		private bool _alive;
		private int _referenceCounter;
		private bool _executingJob;
		private bool _isWaitingInLastCheck;
		private long _lastWaitingTick;

		#region Constructor, Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="InvokeJobHandler"/> class.
		/// </summary>
		/// <param name="watchdog">The invoke job handler watchdog.</param>
		/// <param name="autoDispose">if set to <see langword="true"/> the job handler auto disposes itself when all references are removed.</param>
		public InvokeJobHandler(InvokeJobHandlerWatchdog watchdog, bool autoDispose)
		{
			_watchdog = watchdog;
			_autoDispose = autoDispose;
			_referenceCounterLock = new object();
			_jobQueue = new Queue<IInvokeJob>();
			_running = true;
			_alive = false;
			_aliveLock = new object();
			_executingJob = false;
			_referenceCounter = 0;
			_jobArrivedEvent = new ManualResetEvent(false);

			// Registered at construction and unregistered only when the reference count drops back
			// to 0.
			_watchdog.RegisterJobHandler(this);
		}

		#endregion Constructor, Destructors

		#region Properties

		internal bool IsWorkerThreadBlocked
		{
			get
			{
				// Reached only while a job runs; an idle wait for new jobs is never counted as
				// blocked.
				if (_executingJob == false)
				{
					_isWaitingInLastCheck = false;
					return false;
				}

				if ((_thread.ThreadState & ThreadState.WaitSleepJoin) == 0)
				{
					_isWaitingInLastCheck = false;
					return false;
				}

				long nowTicks = DateTime.UtcNow.Ticks;

				// The first check that sees a waiting state only records the time; the state must
				// persist past the threshold to count as blocked.
				if (_isWaitingInLastCheck == false)
				{
					_lastWaitingTick = nowTicks;
					_isWaitingInLastCheck = true;
					return false;
				}

				// Read from the watchdog thread without locks, so the result is a best estimate.
				return (nowTicks - _lastWaitingTick) > ThreadBlockedThresholdTicks;
			}
		}

		#endregion Properties

		#region Methods

		#region IInvokeJobHandler methods

		/// <summary>
		/// Adds the performing of an event raise.
		/// </summary>
		/// <param name="eventLogger">The event logger. If specified this logger will be used to report exceptions about invalid event callbacks.</param>
		/// <param name="invocationList">The invocation list.</param>
		/// <param name="objects">The objects.</param>
		public void AddEventRaiseJob(IEventLogger eventLogger, Delegate[] invocationList, params object[] objects)
		{
			lock (_jobQueue)
			{
				EventRaiseJob job = new EventRaiseJob(eventLogger, invocationList, objects);
				_jobQueue.Enqueue(job);
			}

			// Called outside the queue lock so that starting the worker never happens while the
			// queue is held.
			StartHandleJobs();
		}

		/// <summary>
		/// Adds the performing of an asynchronous method interactor callback.
		/// </summary>
		/// <param name="asyncCallInteractor">The async call interactor.</param>
		public void AddAsyncCallbackJob(IAsyncCallInteractor asyncCallInteractor)
		{
			lock (_jobQueue)
			{
				AsyncCallbackInvokeJob job = new AsyncCallbackInvokeJob(asyncCallInteractor);
				_jobQueue.Enqueue(job);
			}

			StartHandleJobs();
		}

		/// <summary>
		/// Adds the performing of an asynchronous method interactor progress callback.
		/// </summary>
		/// <param name="asyncCallInteractor">The async call interactor.</param>
		/// <param name="progressInfo">The progress info.</param>
		public void AddAsyncProgressJob(IAsyncCallInteractor asyncCallInteractor, ProgressInfo progressInfo)
		{
			lock (_jobQueue)
			{
				AsyncProgressCallbackInvokeJob job = new AsyncProgressCallbackInvokeJob(asyncCallInteractor, progressInfo);
				_jobQueue.Enqueue(job);
			}

			StartHandleJobs();
		}

		/// <summary>
		/// Adds the performing of an asynchronous method interactor progress callback.
		/// </summary>
		/// <typeparam name="T">The concrete type of payload.</typeparam>
		/// <param name="asyncCallInteractor">The async call interactor.</param>
		/// <param name="progressInfo">The progress info.</param>
		public void AddAsyncProgressJob<T>(IAsyncCallInteractor asyncCallInteractor, ProgressInfo<T> progressInfo)
		{
			lock (_jobQueue)
			{
				AsyncProgressCallbackInvokeJob<T> job = new AsyncProgressCallbackInvokeJob<T>(asyncCallInteractor, progressInfo);
				_jobQueue.Enqueue(job);
			}

			StartHandleJobs();
		}

		/// <summary>
		/// Adds the performing of an asynchronous method interactor abort callback.
		/// </summary>
		/// <param name="abortCallbackInteractor">The abort callback interactor.</param>
		/// <param name="abortMessage">The abort message.</param>
		public void AddAsyncAbortJob(IAbortCallbackInteractor abortCallbackInteractor, AbortMessage abortMessage)
		{
			lock (_jobQueue)
			{
				AsyncAbortCallbackInvokeJob job = new AsyncAbortCallbackInvokeJob(abortCallbackInteractor, abortMessage);
				_jobQueue.Enqueue(job);
			}

			StartHandleJobs();
		}

		/// <summary>
		/// Adds the performing of an asynchronous method interactor method interactor callback.
		/// </summary>
		/// <param name="subscriptionCallbackInteractor">The subscription callback interactor.</param>
		/// <param name="transcationInfo">The transcation info.</param>
		public void AddAsyncSubscriptionJob(ISubscriptionCallbackInteractor subscriptionCallbackInteractor, TransactionResponse transcationInfo)
		{
			lock (_jobQueue)
			{
				AsyncSubscriptionCallbackInvokeJob job = new AsyncSubscriptionCallbackInvokeJob(subscriptionCallbackInteractor, transcationInfo);
				_jobQueue.Enqueue(job);
			}

			StartHandleJobs();
		}

		/// <summary>
		/// Decrements the reference counter.
		/// </summary>
		public void DecrementReferenceCounter()
		{
			// Checked outside the lock, so two concurrent decrements from 1 can both pass this
			// check.
			if (_referenceCounter <= 0)
			{
				throw new InvalidOperationException(InteractionManagerResource.InvalidOperationExceptionReferenceCounterIsAlready0);
			}

			int referenceCounter;

			lock (_referenceCounterLock)
			{
				_referenceCounter--;
				referenceCounter = _referenceCounter;
			}

			if (referenceCounter == 0)
			{
				// Reaching zero references stops the worker loop and removes the handler from the
				// watchdog.
				_running = false;

				// Wakes a worker that is waiting on the event so it sees _running is false.
				_jobArrivedEvent.Set();
				_watchdog.UnregisterJobHandler(this);

				if (_autoDispose)
				{
					// Dispose joins the worker thread, so it runs on the thread pool to avoid a
					// deadlock when this is called from that worker.
					ThreadPool.QueueUserWorkItem(delegate { Dispose(); });
				}
			}
		}

		/// <summary>
		/// Removes all references to this job handler and disposes it.
		/// </summary>
		public void Dispose()
		{
			lock (_referenceCounterLock)
			{
				if (_referenceCounter != 0)
				{
					throw new InvalidOperationException("Dispose the Invoke Job Handler while reference count is not zero.");
				}
			}

			// A null event marks the handler as already disposed; a repeat call does nothing.
			if (_jobArrivedEvent == null)
				return;

			Thread thread;

			lock (_aliveLock)
			{
				thread = _thread;
			}

			if (thread != null)
			{
				if (_running)
				{
					_running = false;
					_jobArrivedEvent.Set();
				}

				// Waits for the current job to finish; a job that never returns blocks Dispose
				// forever.
				thread.Join();
			}

			_jobArrivedEvent.Close();
			// Setting it to null makes StartHandleJobs ignore later enqueues, so no new thread
			// starts.
			_jobArrivedEvent = null;
		}

		/// <summary>
		/// Increments the reference counter.
		/// </summary>
		public void IncrementReferenceCounter()
		{
			lock (_referenceCounterLock)
			{
				_referenceCounter++;
			}
		}

		#endregion IInvokeJobHandler methods

		/// <summary>
		/// Used by the watchdog to take work away from a worker thread that appears blocked.
		/// </summary>
		internal IInvokeJob DequeueJob()
		{
			IInvokeJob job = null;

			lock (_jobQueue)
			{
				if (_jobQueue.Count > 0)
				{
					job = _jobQueue.Dequeue();
				}
			}

			return job;
		}

		/// <summary>
		/// Starts the forwarding of events handling all enqued events to this class.
		///
		/// This methods creates a new worker thread and runs the loop for forwarding
		/// all enqued events if no worker thread currently exists. If a worker thread
		/// already exists this thread is set to alive again.
		/// </summary>
		private void StartHandleJobs()
		{
			lock (_aliveLock)
			{
				if (_jobArrivedEvent == null)
					return;

				// _alive is cleared only by the worker under this same lock, so an enqueue either
				// reuses the running thread or starts exactly one new one.
				if (_alive == false)
				{
					_thread = new Thread(ExecuteJobLoop)
					{
						Name = "Interaction Manager Event Invoker",
						IsBackground = true
					};
					_thread.Start();

					// The new thread needs no signal: it checks the queue before it first waits.
					_alive = true;
				}
				else
				{
					_jobArrivedEvent.Set();
				}
			}
		}

		/// <summary>
		/// Executes a loop to forward all enqued events.
		/// 
		/// This method contains the infinite loop which handles the event queue and is run
		/// in an own worker thread.
		/// </summary>
		private void ExecuteJobLoop()
		{
			while (_running)
			{
				IInvokeJob job = null;
				bool eventSetNonSignaled = false;

				lock (_jobQueue)
				{
					if (_jobQueue.Count != 0)
					{
						job = _jobQueue.Dequeue();
					}

					// The event is reset under the queue lock only when the queue is empty, so an
					// enqueue made after this point sets it again and is not lost.
					if (_jobQueue.Count == 0)
					{
						_jobArrivedEvent.Reset();
						eventSetNonSignaled = true;
					}
				}

				// Important that the job may not be executed inside the lock to avoid threads deadlocks
				if (job != null)
				{
					// Setting the current thread that the client code may be called from within current method
					// stack
					_executingJob = true;

					// An exception from a job is caught here so the worker loop keeps running;
					// EventRaiseJob catches only TargetInvocationException.
					try
					{
						job.DoExecute();
					}
					catch (Exception)
					{
					}

					// Clearing this before _executingJob keeps the blocked timer from carrying
					// over into the next job.
					_isWaitingInLastCheck = false;
					_executingJob = false;
					job = null;
				}

				// While jobs remain queued the loop goes straight to the next one without waiting.
				if (_running && eventSetNonSignaled)
				{
					if (_jobArrivedEvent.WaitOne(JobArriveTimeOut, false) == false)
					{
						// Performing a double-lock check to avoid race conditions of between dequeueing a new event and
						// stopping the thread. Furthermore an internal thread flag may not be used since it is also possible
						// that during the time frame of the dequeuing while loop the internal thread flag may have changed.
						// Hence the ManualResetEvent must be used as only reliable check.
						lock (_aliveLock)
						{
							// Checking the event again under _aliveLock closes the gap in which
							// StartHandleJobs could set it just after the timeout.
							if (_jobArrivedEvent.WaitOne(0, false) == false)
							{
								_alive = false;
								_thread = null;
								break;
							}
						}
					}
				}
			}
		}
		#endregion Methods
	}
}
