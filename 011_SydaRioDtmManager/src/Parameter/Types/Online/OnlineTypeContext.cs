/*
 * Builds the online type context by registering one template for each supported online value type,
 * from bit and byte arrays through the numeric, date, enumeration, string and time-span types.
 */
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
    public class OnlineTypeContext : TypeContextBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineTypeContext"/> class.
        /// </summary>
        public OnlineTypeContext()
        {
            // Fourteen templates are registered here. A type without a template in this list has
            // no online template in this context.
            AddTemplate(new BinaryBitArrayOnlineParameterTemplate());
            AddTemplate(new BinaryByteArrayOnlineParameterTemplate());
            AddTemplate(new BoolOnlineParameterTemplate());
            AddTemplate(new ByteOnlineParameterTemplate());
            AddTemplate(new DateTimeOnlineParameterTemplate());
            AddTemplate(new DoubleOnlineParameterTemplate());
            AddTemplate(new EnumerationOnlineParameterTemplate());
            AddTemplate(new FloatOnlineParameterTemplate());
            AddTemplate(new IntOnlineParameterTemplate());
            AddTemplate(new LongOnlineParameterTemplate());
            AddTemplate(new StringOnlineParameterTemplate());
            AddTemplate(new TimeSpanOnlineParameterTemplate());
            AddTemplate(new UIntOnlineParameterTemplate());
            AddTemplate(new ULongOnlineParameterTemplate());
        }
    }
}
