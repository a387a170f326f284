using System.IO;

namespace Cynorix.InteractionManagement.Logging.ParameterInfos
{
	/// <summary>
	/// A logged parameter or return value: its type and text, or null. Log sinks store it with
	/// <see cref="WriteTo"/> and read it back with <see cref="ParameterInfoFactory.CreateParameterInfoFromStream"/>.
	/// </summary>
	public interface IParameterInfo
	{
		bool IsNull { get; }

		string TypeName { get; }

		string Value { get; }

		void WriteTo(Stream stream);
	}
}
