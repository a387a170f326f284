/*
 * Every entry passes through Write, which stamps it with the interactor id and level and then
 * hands it to each sink under one lock, so each sink receives entries one at a time. Load entries
 * are written at any level. Call, property and event loggers exist only when calls are logged;
 * otherwise the factory methods return null. A logger's Begin method writes the begin entry at
 * once and returns a MethodEnder, which later writes the matching end entry or exception entry for
 * the same interactor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Cynorix.InteractionManagement.Configuration;
using Cynorix.InteractionManagement.Logging.Exceptions;
using Cynorix.InteractionManagement.Logging.LogEntries;
using Cynorix.InteractionManagement.Logging.Loggers;
using Cynorix.InteractionManagement.Logging.ParameterInfos;

namespace Cynorix.InteractionManagement.Logging
{
	/// <summary>
	/// Creates the log sinks named in the configuration and hands them the entries of loads, calls,
	/// property accesses and events, as far as the configured level asks for.
	/// </summary>
	internal sealed class LoggingService : ILoggingService
	{
		/// <summary>
		/// Copied once from the configuration, so later changes to the configuration object do not
		/// reach this service.
		/// </summary>
		private readonly LogLevel _level;
		/// <summary>
		/// Stays empty when the level is None or no sinks are configured. In that case Write saves
		/// nothing and IsLoggingEnabled is false.
		/// </summary>
		private readonly List<ILogSink> _sinks = new List<ILogSink>();
		private readonly object _sinksLock = new object();
		/// <summary>
		/// Static, so async entry ids are counted across all services. The first id handed out is
		/// 1; synchronous loggers pass 0 instead.
		/// </summary>
		private static uint _asyncEntryId;

		public LoggingService(InteractionManagerConfiguration configuration)
		{
			_level = configuration.LogLevel;
			if (_level == LogLevel.None || configuration.LogSinks == null)
			{
				return;
			}

			foreach (LogSinkConfiguration sinkConfiguration in configuration.LogSinks)
			{
				// With throwOnError false, a type that cannot be found comes back as null, and
				// that null is turned into a LogSinkInitializeException naming the type.
				Type sinkType = Type.GetType(sinkConfiguration.TypeName, false);
				if (sinkType == null)
				{
					throw new LogSinkInitializeException("Log sink type not found: " + sinkConfiguration.TypeName);
				}

				// The type needs a parameterless constructor and must implement ILogSink. The sink
				// is initialized before it is added, so a sink whose Initialize throws is never
				// stored.
				var sink = (ILogSink)Activator.CreateInstance(sinkType);
				sink.Initialize(sinkConfiguration.Settings);
				_sinks.Add(sink);
			}
		}

		public bool IsLoggingEnabled
		{
			get { return _level != LogLevel.None && _sinks.Count > 0; }
		}

		private bool AreCallsLogged
		{
			get { return IsLoggingEnabled && _level >= LogLevel.Calls; }
		}

		public void Dispose()
		{
			// Takes the same lock as Write, so no entry is saved to a sink while it is being
			// disposed. After this, IsLoggingEnabled is false and writes reach no sink.
			lock (_sinksLock)
			{
				foreach (ILogSink sink in _sinks)
				{
					sink.Dispose();
				}

				_sinks.Clear();
			}
		}

		/// <summary>
		/// Load entries skip the AreCallsLogged check. They reach the sinks at every level except
		/// None, because at None there are no sinks.
		/// </summary>
		public void LogLoadDtm(uint interactorId, string assemblyName, string className)
		{
			Write(new LoadDtmLogEntry { AssemblyName = assemblyName, ClassName = className }, interactorId);
		}

		public void LogLoadDtmInformation(uint interactorId, string assemblyName, string className)
		{
			Write(new LoadDtmInformationLogEntry { AssemblyName = assemblyName, ClassName = className }, interactorId);
		}

		public void LogLoadStaticFunction(uint interactorId, string assemblyName, string className)
		{
			Write(new LoadStaticFunctionLogEntry { AssemblyName = assemblyName, ClassName = className }, interactorId);
		}

		public IAsyncMethodLogger CreateAsyncMethodLogger(uint interactorId, string interfaceName)
		{
			if (!AreCallsLogged)
			{
				return null;
			}

			uint asyncEntryId;
			lock (_sinksLock)
			{
				// Incremented under the lock so that two concurrent async calls get different ids;
				// the first call yields 1.
				asyncEntryId = ++_asyncEntryId;
			}

			return new CallLogger(this, interactorId, asyncEntryId);
		}

		public IMethodLogger CreateMethodLogger(uint interactorId, string interfaceName)
		{
			// Synchronous calls and property accesses all use async entry id 0.
			return AreCallsLogged ? new CallLogger(this, interactorId, 0) : null;
		}

		public IPropertyLogger CreatePropertyLogger(uint interactorId, string interfaceName)
		{
			return AreCallsLogged ? new CallLogger(this, interactorId, 0) : null;
		}

		public IEventLogger CreateEventLogger(uint interactorId, string interfaceName, string eventName, object[] arguments)
		{
			if (!AreCallsLogged)
			{
				return null;
			}

			// The invoked entry is written before the logger is returned, so the EventLogger's
			// exception and forwarded entries always come after it.
			var entry = new EventInvokedLogEntry { EventName = eventName };
			entry.SetParameters(CreateParameters(arguments));
			Write(entry, interactorId);
			return new EventLogger(this, entry);
		}

		internal ReadOnlyCollection<IParameterInfo> CreateParameters(object[] values)
		{
			// Returns null, meaning no parameters are recorded, when the level is below
			// Parameters; the values are then not turned into text at all.
			if (_level < LogLevel.Parameters || values == null)
			{
				return null;
			}

			// Produces one info per value, in order, and a null element becomes a null info. For
			// example, {5, null} prints as "System.Int32: 5" and "null".
			return values.Select(ParameterInfoFactory.Create).ToList().AsReadOnly();
		}

		internal IParameterInfo CreateParameter(object value)
		{
			return _level < LogLevel.Parameters ? null : ParameterInfoFactory.Create(value);
		}

		internal void Write(LogEntry entry, uint interactorId)
		{
			// Overwrites whatever the entry held, so MethodEnder can later take the interactor id
			// from the begin entry.
			entry.InteractorId = interactorId;
			entry.Level = _level;
			entry.InitializeContext();

			lock (_sinksLock)
			{
				foreach (ILogSink sink in _sinks)
				{
					// Only these two exception types are caught. Any other exception from a sink
					// escapes to the caller and skips the sinks after it.
					try
					{
						sink.Save(entry);
					}
					catch (LogEntrySaveException)
					{
						// A sink that fails to store an entry must not break the logged call.
					}
					catch (LogEntryNotSupportedException)
					{
					}
				}
			}
		}

		/// <summary>
		/// Logs calls and property accesses of one interactor. For asynchronous calls one logger serves
		/// all steps of the call, so they share its async entry id.
		/// </summary>
		private sealed class CallLogger : IAsyncMethodLogger, IMethodLogger, IPropertyLogger
		{
			private readonly LoggingService _service;
			private readonly uint _interactorId;
			private readonly uint _asyncEntryId;

			public CallLogger(LoggingService service, uint interactorId, uint asyncEntryId)
			{
				_service = service;
				_interactorId = interactorId;
				_asyncEntryId = asyncEntryId;
			}

			public IMethodEnder BeginMethod(AsyncLogEntryType entryType, string methodName, params object[] parameters)
			{
				var entry = new BeginAsyncLogEntry(_asyncEntryId) { AsyncEntryType = entryType, MethodName = methodName };
				entry.SetParameters(_service.CreateParameters(parameters));
				_service.Write(entry, _interactorId);
				// The lambda delays building the end entry until the call finishes and reuses the
				// begin's async entry type, so both steps of one call agree.
				return new MethodEnder(_service, entry, () => new EndAsyncLogEntry(entry) { AsyncEntryType = entryType });
			}

			public IMethodEnder BeginMethod(string methodName, params object[] parameters)
			{
				var entry = new BeginMethodLogEntry { MethodName = methodName };
				entry.SetParameters(_service.CreateParameters(parameters));
				_service.Write(entry, _interactorId);
				return new MethodEnder(_service, entry, () => new EndMethodLogEntry(entry));
			}

			public IMethodEnder BeginGet(string propertyName)
			{
				var entry = new BeginGetLogEntry { PropertyName = propertyName };
				_service.Write(entry, _interactorId);
				return new MethodEnder(_service, entry, () => new EndGetLogEntry(entry));
			}

			public IMethodEnder BeginSet(string propertyName, object value)
			{
				var entry = new BeginSetLogEntry { PropertyName = propertyName, Parameter = _service.CreateParameter(value) };
				_service.Write(entry, _interactorId);
				return new MethodEnder(_service, entry, () => new EndSetLogEntry(entry));
			}
		}

		private sealed class MethodEnder : IMethodEnder
		{
			private readonly LoggingService _service;
			private readonly LogEntry _beginEntry;
			private readonly Func<LogEntry> _createEndEntry;

			public MethodEnder(LoggingService service, LogEntry beginEntry, Func<LogEntry> createEndEntry)
			{
				_service = service;
				_beginEntry = beginEntry;
				_createEndEntry = createEndEntry;
			}

			public void EndMethod()
			{
				_service.Write(_createEndEntry(), _beginEntry.InteractorId);
			}

			public void EndMethod(object returnValue)
			{
				LogEntry entry = _createEndEntry();
				IParameterInfo value = _service.CreateParameter(returnValue);
				// Only end entries of methods, async calls and property reads take a value. For
				// any other end entry the value is dropped and the entry is written without it.
				if (entry is EndMethodLogEntry)
				{
					((EndMethodLogEntry)entry).ReturnValue = value;
				}
				else if (entry is EndAsyncLogEntry)
				{
					((EndAsyncLogEntry)entry).ReturnValue = value;
				}
				else if (entry is EndGetLogEntry)
				{
					((EndGetLogEntry)entry).Parameter = value;
				}

				_service.Write(entry, _beginEntry.InteractorId);
			}

			public void ReportException(Exception exception)
			{
				// Writes an exception entry linked to the begin entry; this method writes no end
				// entry.
				_service.Write(new ExceptionLogEntry(_beginEntry) { Exception = exception }, _beginEntry.InteractorId);
			}
		}

		private sealed class EventLogger : IEventLogger
		{
			private readonly LoggingService _service;
			private readonly LogEntry _invokedEntry;

			public EventLogger(LoggingService service, LogEntry invokedEntry)
			{
				_service = service;
				_invokedEntry = invokedEntry;
			}

			public void ReportException(Exception exception, MethodInfo method)
			{
				_service.Write(new ExceptionLogEntry(_invokedEntry) { Exception = exception, InvokedMethod = method }, _invokedEntry.InteractorId);
			}

			public void EventForwarded(MethodInfo[] methods)
			{
				var entry = new EventForwardedLogEntry(_invokedEntry);
				// Each handler is stored as the text of MethodInfo.ToString, in the order of the
				// array.
				entry.SetEventHandlers(methods.Select(m => m.ToString()).ToList().AsReadOnly());
				_service.Write(entry, _invokedEntry.InteractorId);
			}
		}
	}
}
