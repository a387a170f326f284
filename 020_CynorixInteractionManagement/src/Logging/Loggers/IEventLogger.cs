using System;
using System.Reflection;

namespace Cynorix.InteractionManagement.Logging.Loggers
{
	/// <summary>
	/// Logs what became of one raised event: the handlers it reached and those that threw.
	/// </summary>
	internal interface IEventLogger
	{
		void ReportException(Exception exception, MethodInfo method);

		void EventForwarded(MethodInfo[] methods);
	}
}
