using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Telsarel.Datatypes.URSystemBus.Communication
{
    /// <summary>
    /// Carries the values read for one group, keyed by parameter id.
    /// </summary>
    [DataContract]
    public class SystemBusCyclicModuleDataReadResponse : SystemBusTransactionResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemBusCyclicModuleDataReadResponse"/> class.
        /// This is required for serialization.
        /// </summary>
        //// Parameterless constructor required, when the class is to be de-/serialized.
        public SystemBusCyclicModuleDataReadResponse()
        {
        }

        [DataMember(IsRequired = true)]
        public Dictionary<String, String> parameterIdValues;

        [DataMember(IsRequired = true)]
        public String Group;

    }
}
