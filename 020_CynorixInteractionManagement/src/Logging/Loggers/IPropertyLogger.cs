using Cynorix.InteractionManagement.Logging.LogEntries;
namespace Cynorix.InteractionManagement.Logging.Loggers
{
	/// <summary>
	/// Logs property reads and writes.
	/// </summary>
	internal interface IPropertyLogger
	{
		IMethodEnder BeginGet(string propertyName);

		IMethodEnder BeginSet(string propertyName, object value);
	}
}
