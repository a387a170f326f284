using System;
using System.Runtime.Serialization;

namespace Telsarel.Datatypes.URSystemBus.Communication
{
    /// <summary>
    /// Writes values to one cyclic data group, keyed by parameter id.
    /// </summary>
    [DataContract]
    public class SystemBusCyclicModuleDataWriteRequest : SystemBusTransactionRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemBusCyclicModuleDataWriteRequest"/> class.
        /// This is required for serialization.
        /// </summary>
        //// Parameterless constructor required, when the class is to be de-/serialized.
        public SystemBusCyclicModuleDataWriteRequest()
        {
        }

        [DataMember(IsRequired = true)]
        public String Group;

        [DataMember(IsRequired = true)]
        public System.Collections.Generic.Dictionary<String, String> parameterIds;

    }
}
