/*
 * Gathers the offline parameter templates into one type context. The constructor passes one new
 * template per value kind to AddTemplate, so every template is registered once the constructor
 * returns. The string, TimeSpan and uint templates each register under the ParameterTypeId of
 * their parameter class, which is the id they hand to their base constructor.
 */
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
    /// <summary>
    /// This is the component internal type context with all offline types for the offline off DTM.
    /// </summary>
    public class OfflineTypeContext : TypeContextBase
    {
        /// <summary>
        /// Each call below gets its own fresh template instance. Fourteen templates are added, one
        /// per value kind.
        /// </summary>
        public OfflineTypeContext()
        {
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
