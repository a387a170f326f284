using System;
using Telsarel.CANopen.DataTypes.Communication;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Telsarel.CANopen.DataTypes.Communication
{
    /// <summary>
    /// Represents the <see cref="TransactionResponse"/> for the ProtocolId "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893".
    /// It has been generated at the "XMLGeneratorTool".
    /// </summary>
    public class CanOpenTransactionResponse : TransactionResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenTransactionResponse"/> class.
        ///
        /// This constructor is called during a deserialization.
        /// We need this constructor for binary serialization (i. e. during communication between DTM and FDT Frame).
        ///   To get more Details refer <see cref="ISerializable"/>
        /// </summary>
        public CanOpenTransactionResponse()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenTransactionResponse"/> class.
        ///</summary>
        /// <param name="communicationReference">The communicationReference of the Layer</param>
        public CanOpenTransactionResponse(Guid communicationReference) 
        {
            // The response carries the reference of the request it answers, so both must use the
            // same Guid.
            CommunicationReference = communicationReference;
        }
    }
}
