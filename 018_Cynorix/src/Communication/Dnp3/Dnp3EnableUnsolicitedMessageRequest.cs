using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// The Dnp3EnableUnsolicitedMessageRequest message tells device to send an unsolicited RESPONSE when an event occurs, in which case the DTM application will be notified of such unsolicited RESPONSE messages.
    /// Specific for DNP3 DA Protocol.
    /// </summary>
    /// <remarks>
    /// This Datatype describes an Dnp3EnableUnsolicitedMessageRequest.
    /// </remarks>
    [DataContract]
    public class Dnp3EnableUnsolicitedMessageRequest : Dnp3TransactionRequest
    {
        #region Properties (3)

        /// <summary>
        /// Each flag selects one event class independently, and if all three are false no class is
        /// selected.
        /// </summary>
        [DataMember]
        public Boolean Class1 { get; set; }
        [DataMember]
        public Boolean Class2 { get; set; }
        [DataMember]
        public Boolean Class3 { get; set; }

        #endregion Properties

        #region Constructors (1)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="id">A string representing an identifier for the asynchronous transaction.</param>
        public Dnp3EnableUnsolicitedMessageRequest(String id)
            : base(id)
        {
        }

        #endregion Constructors
    }
}
