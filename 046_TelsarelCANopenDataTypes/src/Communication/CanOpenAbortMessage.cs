using Fdt;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Telsarel.CANopen.DataTypes.Communication
{
    /// <summary>
    /// Represents the <see cref="AbortMessage"/> for ProtocolIdString "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893".
    /// It has been generated at the "XMLGeneratorTool".
    /// </summary>
    [DataContract]
    public class CanOpenAbortMessage : AbortMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenAbortMessage"/> class.
        /// </summary>
        /// <param name="communicationRef"> Communication Reference</param>
        /// <param name="abortCode"> Sdo Error Code</param>
        /// <param name="details">Abort Details</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Details are FDT List")]
        public CanOpenAbortMessage(Guid communicationRef, uint abortCode, FdtList<AbortDetails> details)
        {
            // This type has no parameterless constructor, unlike the other messages in this
            // namespace.
            CommunicationReference = communicationRef;
            // The abort code is kept as the raw 32-bit value and is not decoded here.
            AbortCode = abortCode;
            // Details is stored as given, and may be null.
            Details = details;
        }

        /// <summary>
        /// Gets or sets the AbortCode
        /// </summary>
        [DataMember(IsRequired = true)]
        protected uint AbortCode { get; set; }
    }
}
