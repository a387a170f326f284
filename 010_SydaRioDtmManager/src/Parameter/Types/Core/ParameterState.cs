using System.Runtime.Serialization;

namespace SydaRio.DtmManager.Parameter.Types.Core
{
    /// <summary>
    /// Represents the changing state of a parameter.
    /// </summary>
    /// <remarks>
    /// Used on the presentation layer to determine if an element of the UI should be visible or not.
    /// </remarks>
    [DataContract]
    public enum ParameterState
    {
        /// <summary>
        /// Default state of a parameter.
        /// </summary>
        [EnumMember]
        Normal = 0,

        /// <summary>
        /// A parameter is refreshing its state.
        /// </summary>
        [EnumMember]
        Refreshing,

        /// <summary>
        /// The value of a parameter is not available.
        /// </summary>
        [EnumMember]
        Unavailable,

        /// <summary>
        /// The value of a parameter has changed.
        /// </summary>
        [EnumMember]
        Modified,

        /// <summary>
        /// The value of a parameter is invalid.
        /// </summary>
        [EnumMember]
        Invalid
    }
}
