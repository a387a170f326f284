using System;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
	/// <summary>
	/// Closes a logged call that a logger's Begin method opened.
	/// </summary>
	internal interface IMethodEnder
	{
		void EndMethod();

		void EndMethod(object returnValue);

		void ReportException(Exception exception);
	}
}
