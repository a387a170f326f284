using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;
using Cynorix.Dtm.Network.Dnp3;
using Cynorix.Dnp3;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3ConnectRequest message and its description.
    /// Specific for DNP3 DA Protocol.
    /// </summary>
    [DataContract]
    public class Dnp3ConnectRequest : ConnectRequest
    {
        #region Properties (3)

        /// <summary>
        /// Indicates the secure authentication settings to be used for the connection.
        /// If the value is null, no secure authentication will be used for the connection initialization.
        /// </summary>

        [DataMember(IsRequired = true)]
        public Dnp3AuthenticationSettings AuthenticationSettings { get; set; }

        /// <summary>
        /// The device address to be used for the connection.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Dnp3DeviceAddress Address { get; set; }

        /// <summary>
        /// Returns the bus protocol id given to the constructor, not Dnp3Constants.ProtocolId.
        /// </summary>
        public override Guid ProtocolId
        {
            get { return BusProtocolId; }
        }

        #endregion Properties

        #region Constructors (1)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="busProtocolId">a Guid representing the ID of the protocol.</param>
        /// <param name="dtmSystemTag">A Guid identifying the device this DTM is associated with on a dynamic protocol system.</param>
        /// <param name="address">The device address to be used for the connection.</param>
        public Dnp3ConnectRequest(Guid busProtocolId, Guid dtmSystemTag, Dnp3DeviceAddress address)
        {
            // AuthenticationSettings is not set here and stays null unless it is assigned.
            this.DtmSystemTag = dtmSystemTag;
            this.BusProtocolId = busProtocolId;
            this.Address = address;
        }
        #endregion Constructors

        #region Private Methods (1)

        /// <summary>
        /// Used to check the Dnp3ConnectRequest if it contains valid values for properties.
        /// Properties should be also verified by FDT framework using metadata like TypeConverters and AttributeUsage.
        /// </summary>
        public override void Verify()
        {
            // Base service call
            base.Verify();
        }

        #endregion Private Methods

        /// <summary>
        /// This member is still serialized even though it is private, because DataMember applies to
        /// private members.
        /// </summary>
        [DataMember(IsRequired = true)]
        private Guid BusProtocolId { get; set; }
    }
}
