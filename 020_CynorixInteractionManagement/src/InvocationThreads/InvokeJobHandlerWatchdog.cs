using System;
using System.Collections.Generic;
using System.Threading;
using Cynorix.FrameComponent.Utilities;

namespace Cynorix.InteractionManagement.InvocationThreads
{
	/// <summary>
	/// Polls registered job handlers and runs the next queued job of any handler whose worker looks
	/// blocked on a separate thread group.
	/// </summary>
	internal class InvokeJobHandlerWatchdog : IDisposable
	{
		private readonly List<InvokeJobHandler> _invokeJobHandlers;
		private readonly object _jobHandlersLock;
		private readonly ThreadGroup _threadGroup;
		private readonly ManualResetEvent _activeWatchdogEvent;
		private readonly ManualResetEvent _stopEvent;
		private readonly Thread _watchdogThread;
		private bool _alive;



		/// <summary>
		/// Initializes a new instance of the <see cref="InvokeJobHandlerWatchdog"/> class.
		/// </summary>
		public InvokeJobHandlerWatchdog()
		{
			_invokeJobHandlers = new List<InvokeJobHandler>();
			_jobHandlersLock = new object();
			_activeWatchdogEvent = new ManualResetEvent(false);
			_stopEvent = new ManualResetEvent(false);
			_alive = true;

			// Jobs taken over from a blocked worker run on this group, not on the blocked thread.
			_threadGroup = new ThreadGroup(typeof(InvokeJobHandlerWatchdog).Name, 0);

			_watchdogThread = new Thread(ExecuteWatchdog)
			{
				Name = "Interaction Manager Invoke Job Watchdog",
				IsBackground = false
			};
			_watchdogThread.Start();
		}

		/// <summary>
		/// Releases all native resources the watchdog is using.
		/// </summary>
		public void Dispose()
		{
			lock (_jobHandlersLock)
			{
				// Makes Dispose idempotent; the flag is flipped under the lock so only one caller
				// does the teardown.
				if (_alive == false)
					return;

				_alive = false;
			}

			// Both events must be set: one wakes the idle wait, the other cuts the 100 ms sleep
			// short, so Join returns promptly.
			_activeWatchdogEvent.Set();
			_stopEvent.Set();
			_watchdogThread.Join();
			_threadGroup.Dispose();
			_invokeJobHandlers.Clear();

			// The events are closed only after Join, because the watchdog thread still waits on
			// them until it exits.
			_activeWatchdogEvent.Close();
			_stopEvent.Close();
		}

		/// <summary>
		/// Registers an job handler in the watchdog.
		/// </summary>
		/// <param name="invokeJobHandler">The invoke job handler to register.</param>
		public void RegisterJobHandler(InvokeJobHandler invokeJobHandler)
		{
			lock (_jobHandlersLock)
			{
				_invokeJobHandlers.Add(invokeJobHandler);
				// Wakes the watchdog when it was idle because no handlers were registered.
				_activeWatchdogEvent.Set();
			}
		}

		/// <summary>
		/// Unregisters an job handler in the watchdog.
		/// </summary>
		/// <param name="invokeJobHandler">The invoke job handler to unregister.</param>
		public void UnregisterJobHandler(InvokeJobHandler invokeJobHandler)
		{
			lock (_jobHandlersLock)
			{
				_invokeJobHandlers.Remove(invokeJobHandler);

				if (_invokeJobHandlers.Count == 0)
				{
					// There are no active job handlers, so sleep the watchdog to save CPU 
					_activeWatchdogEvent.Reset();
				}
			}
		}

		/// <summary>
		/// Watches all registered job handler threads listening if they are stuck in an infinite WaitXyz. Since infinite
		/// WaitXyzs will block the complete job handling (and deadlock an application since the event forward will not
		/// be performed then), the watchdog checks if all job handlers are active and if not it will queue the event
		/// directly on another thread than the worker thread.
		/// </summary>
		private void ExecuteWatchdog()
		{
			while (_alive)
			{
				// Blocks with no timeout while no handlers are registered.
				_activeWatchdogEvent.WaitOne();

				if (_alive == false)
					break;

				List<InvokeJobHandler> invokeJobHandlers;

				lock (_jobHandlersLock)
				{
					// A snapshot is taken so handlers can register or unregister while the loop
					// checks them.
					invokeJobHandlers = new List<InvokeJobHandler>(_invokeJobHandlers);
				}

				foreach (InvokeJobHandler invokeJobHandler in invokeJobHandlers)
				{
					if (invokeJobHandler.IsWorkerThreadBlocked)
					{
						BreakPotentialDeaklock(invokeJobHandler);
					}
				}

				// Let the watchdog sleep a while to safe CPU time
				if (_alive)
					_stopEvent.WaitOne(100);
			}
		}

		/// <summary>
		/// Check for an potential deadlock of the job handler and break this.
		/// </summary>
		/// <param name="jobHandler">The job handler.</param>
		private void BreakPotentialDeaklock(InvokeJobHandler jobHandler)
		{
			// Takes only one job per poll, so a worker that stays blocked is drained at about one
			// job every 100 ms.
			IInvokeJob job = jobHandler.DequeueJob();

			if (job != null)
			{
				// The job runs outside the handler's own ordering, so it may run at the same time
				// as, or before, jobs the worker still holds.
				_threadGroup.QueueUserWorkItem(delegate { job.DoExecute(); }, null);
			}
		}
	}
}
