using Telsarel.CANopen.DataTypes.Communication;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Telsarel.CANopen.DataTypes.Communication
{
    /// <summary>
    /// Represents the <see cref="TransactionRequest"/> for devices with ProtocolIdString "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893".
    /// It has been generated at the "XMLGeneratorTool".
    /// </summary>
    public class CanOpenTransactionRequest : TransactionRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenTransactionRequest"/> class.
        ///
        /// This constructor is called during a deserialization.
        /// We need this constructor for binary serialization (i. e. during communication between DTM and FDT Frame).
        ///   To get more Details refer <see cref="ISerializable"/>
        /// </summary>
        public CanOpenTransactionRequest()
        {
        }
    }
}
