using System.Runtime.Serialization;

namespace Cynorix.InteractionManagement.Configuration
{
    /// <summary>
    /// How callbacks and events of loaded objects are dispatched.
    /// </summary>
    [DataContract]
    public enum InvocationThreadConfiguration
    {
        /// <summary>Each loaded object gets its own dispatch thread.</summary>
        [EnumMember]
        OneThreadPerDtmObject,

        /// <summary>All loaded objects share one dispatch thread.</summary>
        [EnumMember]
        SharedThread
    }
}
