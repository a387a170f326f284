using Cynorix.Communication;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Telsarel.Datatypes.URSystemBus.Communication
{
    /// <summary>
    /// Asks for cyclic data; each group key names a data group and each pair maps a parameter id to
    /// a pair of strings.
    /// </summary>
    [DataContract]
    public class SystemBusCyclicModuleDataReadRequest : SystemBusTransactionRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemBusCyclicModuleDataReadRequest"/> class.
        /// This is required for serialization.
        /// </summary>
        //// Parameterless constructor required, when the class is to be de-/serialized.
        public SystemBusCyclicModuleDataReadRequest()
        {
        }

        /// <summary>
        /// The parameters grouped by data group, each group a type the serializer can handle.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<SystemBusParameterIdGroup> RequestParameterIdGroupValue;

    }
}
