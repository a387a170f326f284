using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Telsarel.CANopen.DataTypes.Communication
{
    /// <summary>
    /// Represents the <see cref="TransactionResponse"/> for the ProtocolId "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893".
    /// It has been generated at the "XMLGeneratorTool".
    /// </summary>
    [DataContract]
    public class CanOpenEmergencyMessage : TransactionResponse
    {    
        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenEmergencyMessage"/> class.
        ///
        /// This constructor is called during a deserialization.
        /// We need this constructor for binary serialization (i. e. during communication between DTM and FDT Frame).
        ///   To get more Details refer <see cref="ISerializable"/>
        /// </summary>
        public CanOpenEmergencyMessage()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenEmergencyMessage"/> class.
        /// </summary>
        /// <param name="communicationReference">The communicationReference of the Layer</param>
        public CanOpenEmergencyMessage(Guid communicationReference)
        {
            // This overload leaves every emergency field at zero and EmcyManufacturerSpecificCode
            // null. Because the category is 0, IsEmergencyReset returns true for such a message.
            CommunicationReference = communicationReference;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenEmergencyMessage"/> class.
        /// </summary>
        /// <param name="communicationReference">The communicationReference of the Layer</param>
        /// <param name="emergencyCodeCategory">The emergencyCategory received in the emergency message</param>
        /// <param name="emergencyCodeDetail">The emergencyCodeDetail received in the emergency message</param>
        /// <param name="errorRegister">The errorRegister received in the emergency message</param>
        /// <param name="errorManufacturerSpecific">The errorManufacturerSpecific received in the emergency message</param>
        public CanOpenEmergencyMessage(Guid communicationReference, byte emergencyCodeCategory, byte emergencyCodeDetail, byte errorRegister, byte[] errorManufacturerSpecific)
        {
            // The bytes are stored exactly as received. The array is kept by reference, not
            // copied, so later changes by the caller show through.
            CommunicationReference = communicationReference;
            EmcyCodeCategory = emergencyCodeCategory;
            EmcyCodeDetail = emergencyCodeDetail;
            EmcyRegister = errorRegister;
            EmcyManufacturerSpecificCode = errorManufacturerSpecific;
        }

        /// <summary>
        /// Gets the category of the emergency code.
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte EmcyCodeCategory { get; private set; }

        /// <summary>
        /// Gets the details of the emergency code.
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte EmcyCodeDetail { get; private set; }

        /// <summary>
        /// Gets the emergency register.
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte EmcyRegister { get; private set; }

        /// <summary>
        /// Gets the manufacturer specific code.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "CanOpen Result is a byte array")]
        [DataMember(IsRequired = true)]
        public byte[] EmcyManufacturerSpecificCode { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this emergency message is an emergency reset.
        /// </summary>
        /// <returns>Indicates whether this emergency message is an emergency reset.</returns>
        public bool IsEmergencyReset()
        {
            // Only category 0 counts as a reset, whatever EmcyCodeDetail holds.
            return EmcyCodeCategory == 0;
        }
    }
}
