using System.Runtime.Serialization;

namespace Cynorix.InteractionManagement.Configuration
{
    /// <summary>
    /// A log sink to create: its assembly-qualified type name (a class implementing
    /// <see cref="Logging.ILogSink"/>) and the text handed to its Initialize method.
    /// </summary>
    [DataContract]
    public class LogSinkConfiguration
    {
        [DataMember(IsRequired = true)]
        public string TypeName { get; set; }

        [DataMember]
        public string Settings { get; set; }
    }
}
