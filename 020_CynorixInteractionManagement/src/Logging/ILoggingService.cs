using System;
using Cynorix.InteractionManagement.Logging.Loggers;

namespace Cynorix.InteractionManagement.Logging
{
	internal interface ILoggingService : IDisposable
	{
		bool IsLoggingEnabled { get; }

		void LogLoadDtm(uint interactorId, string assemblyName, string className);

		void LogLoadDtmInformation(uint interactorId, string assemblyName, string className);

		void LogLoadStaticFunction(uint interactorId, string assemblyName, string className);

		/// <summary>Returns null when calls are not logged.</summary>
		IAsyncMethodLogger CreateAsyncMethodLogger(uint interactorId, string interfaceName);

		/// <summary>Returns null when calls are not logged.</summary>
		IMethodLogger CreateMethodLogger(uint interactorId, string interfaceName);

		/// <summary>Returns null when calls are not logged.</summary>
		IPropertyLogger CreatePropertyLogger(uint interactorId, string interfaceName);

		/// <summary>Logs the raised event; returns null when calls are not logged.</summary>
		IEventLogger CreateEventLogger(uint interactorId, string interfaceName, string eventName, object[] arguments);
	}
}
