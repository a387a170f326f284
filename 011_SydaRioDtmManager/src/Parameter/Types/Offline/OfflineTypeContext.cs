/*
 * Registers one template for each offline parameter type with the type context when the context is
 * constructed, so that each type, from bit arrays to unsigned longs, has a template that defines
 * its stored properties.
 */
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
	/// <summary>
	/// Register the Offline types and its parameter templates.
	/// </summary>
	public class OfflineTypeContext : TypeContextBase
	{
		public OfflineTypeContext()
		{
			// The Int, Long, String and TimeSpan templates are each built with their parameter's
			// ParameterTypeId as id.
			AddTemplate(new BinaryBitArrayOfflineParameterTemplate());
			AddTemplate(new BinaryByteArrayOfflineParameterTemplate());
			AddTemplate(new BoolOfflineParameterTemplate());
			AddTemplate(new ByteOfflineParameterTemplate());
			AddTemplate(new DateTimeOfflineParameterTemplate());
			AddTemplate(new DoubleOfflineParameterTemplate());
			AddTemplate(new EnumerationOfflineParameterTemplate());
			AddTemplate(new FloatOfflineParameterTemplate());
			AddTemplate(new IntOfflineParameterTemplate());
			AddTemplate(new LongOfflineParameterTemplate());
			AddTemplate(new StringOfflineParameterTemplate());
			AddTemplate(new TimeSpanOfflineParameterTemplate());
			AddTemplate(new UIntOfflineParameterTemplate());
			AddTemplate(new ULongOfflineParameterTemplate());
		}
	}
}
