using System.Runtime.Serialization;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3AnalogPointRange message and its description.
    /// Specific for DNP3 DA Protocol.
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3AntalogPointRange.
    /// </remarks>
    [DataContract]
    public class Dnp3AnalogPointRange : Dnp3PointRange
    {
        #region Properties (1)

        /// <summary>
        /// Optional, and it falls back to the enum default when omitted.
        /// </summary>
        [DataMember]
        public Dnp3AnalogType AnalogType { get; set; }

        #endregion Properties
    }
}
