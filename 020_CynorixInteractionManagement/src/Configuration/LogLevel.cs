using System.Runtime.Serialization;

namespace Cynorix.InteractionManagement.Configuration
{
    /// <summary>
    /// How much the interaction manager logs: nothing, loads only, calls as well, or calls with their
    /// parameters and results.
    /// </summary>
    [DataContract]
    public enum LogLevel
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Load = 1,

        [EnumMember]
        Calls = 2,

        [EnumMember]
        Parameters = 3
    }
}
