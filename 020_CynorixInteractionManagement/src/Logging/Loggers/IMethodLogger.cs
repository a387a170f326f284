using Cynorix.InteractionManagement.Logging.LogEntries;
namespace Cynorix.InteractionManagement.Logging.Loggers
{
	/// <summary>
	/// Logs synchronous method calls.
	/// </summary>
	internal interface IMethodLogger
	{
		IMethodEnder BeginMethod(string methodName, params object[] parameters);
	}
}
