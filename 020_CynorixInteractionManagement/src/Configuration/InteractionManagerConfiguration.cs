using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Cynorix.InteractionManagement.Configuration
{
    /// <summary>
    /// Configuration of the interaction manager, read from Cynorix.InteractionManagement.config next to the
    /// assembly or handed in serialized by the host.
    /// </summary>
    [DataContract]
    public class InteractionManagerConfiguration
    {
        public InteractionManagerConfiguration()
        {
            InvocationThreadConfiguration = InvocationThreadConfiguration.OneThreadPerDtmObject;
            LogLevel = LogLevel.None;
        }

        [DataMember]
        public InvocationThreadConfiguration InvocationThreadConfiguration { get; set; }

        [DataMember]
        public LogLevel LogLevel { get; set; }

        [DataMember]
        public List<LogSinkConfiguration> LogSinks { get; set; }
    }
}
