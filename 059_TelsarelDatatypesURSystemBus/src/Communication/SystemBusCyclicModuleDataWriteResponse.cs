using Cynorix.Communication;
using System;
using System.Runtime.Serialization;

namespace Telsarel.Datatypes.URSystemBus.Communication
{
    /// <summary>
    /// Only names the group written; it carries no values back.
    /// </summary>
    [DataContract]
    public class SystemBusCyclicModuleDataWriteResponse : SystemBusTransactionResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemBusCyclicModuleDataWriteResponse"/> class.
        /// This is required for serialization.
        /// </summary>
        //// Parameterless constructor required, when the class is to be de-/serialized.
        public SystemBusCyclicModuleDataWriteResponse()
        {
        }

        [DataMember(IsRequired = true)]
        public String Group;

    }
}
