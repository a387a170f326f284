/*
 * Raises an event by calling each delegate of a captured invocation list in order with the same
 * arguments. It reports handler failures and, at the end, the successfully invoked methods to an
 * optional event logger.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Cynorix.InteractionManagement.Logging.Loggers;

namespace Cynorix.InteractionManagement.InvocationThreads
{
	internal class EventRaiseJob : IInvokeJob
	{
		private readonly Delegate[] _invocationList;
		private readonly object[] _arguments;
		private readonly IEventLogger _eventLogger;

		public EventRaiseJob(IEventLogger eventLogger, Delegate[] invocationList, object[] arguments)
		{
			_eventLogger = eventLogger;
			_invocationList = invocationList;
			_arguments = arguments;
		}

		public void DoExecute()
		{
			List<MethodInfo> invokedMethods = null;

			if (_eventLogger != null)
			{
				invokedMethods = new List<MethodInfo>();
			}

			foreach (Delegate clientEvent in _invocationList)
			{
				try
				{
					// DynamicInvoke wraps a handler's own exception in TargetInvocationException,
					// which is caught below so the remaining handlers still run; any other
					// exception leaves DoExecute. For example, with three handlers where the
					// second throws, the second is reported and EventForwarded receives the first
					// and third.
					clientEvent.DynamicInvoke(_arguments);

                    if (invokedMethods != null)
                    {
                        invokedMethods.Add(clientEvent.Method);
                    }
				}
                catch(TargetInvocationException ex)
				{
					if (_eventLogger != null)
					{
						_eventLogger.ReportException(ex, clientEvent.Method);
					}
				}
			}

			if (_eventLogger != null && invokedMethods != null)
			{
				_eventLogger.EventForwarded(invokedMethods.ToArray());
			}
		}
	}
}
