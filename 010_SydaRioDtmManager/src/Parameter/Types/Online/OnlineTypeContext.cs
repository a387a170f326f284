/*
 * Builds the set of online parameter templates: the constructor adds one template instance per
 * supported value type, fourteen in all. Each template carries the type id of the parameter it
 * creates, such as "IntOnlineType" or "StringOnlineType".
 */
namespace SydaRio.DtmManager.Parameter.Types.Online
{
    using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

    /// <summary>
    /// The type context containing all templates for the online parameter types shipped with the framework.
    /// </summary>
    public class OnlineTypeContext : TypeContextBase
    {
        /// <summary>
        /// Creates an instance of the <see cref="OnlineTypeContext"/>.
        /// </summary>
        public OnlineTypeContext()
        {
            this.AddTemplate(new BinaryBitArrayOnlineParameterTemplate());
            this.AddTemplate(new BinaryByteArrayOnlineParameterTemplate());
            this.AddTemplate(new BoolOnlineParameterTemplate());
            this.AddTemplate(new ByteOnlineParameterTemplate());
            this.AddTemplate(new DateTimeOnlineParameterTemplate());
            this.AddTemplate(new DoubleOnlineParameterTemplate());
            this.AddTemplate(new EnumerationOnlineParameterTemplate());
            this.AddTemplate(new FloatOnlineParameterTemplate());
            this.AddTemplate(new IntOnlineParameterTemplate());
            this.AddTemplate(new LongOnlineParameterTemplate());
            this.AddTemplate(new StringOnlineParameterTemplate());
            // Unlike the numeric templates, this one registers its own nested TimeSpanType and has
            // no DefaultValue, DisplayFormat or EditFormat entries.
            this.AddTemplate(new TimeSpanOnlineParameterTemplate());
            this.AddTemplate(new UIntOnlineParameterTemplate());
            this.AddTemplate(new ULongOnlineParameterTemplate());
        }
    }
}
