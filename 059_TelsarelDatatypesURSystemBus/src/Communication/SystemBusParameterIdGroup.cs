using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Telsarel.Datatypes.URSystemBus.Communication
{
    /// <summary>
    /// One data group of a <see cref="SystemBusCyclicModuleDataReadRequest"/>: the group key and its
    /// parameters, kept in members the data contract serializer can write.
    /// </summary>
    [DataContract]
    public class SystemBusParameterIdGroup : IGrouping<String, KeyValuePair<String, (String, String)>>
    {
        public SystemBusParameterIdGroup(String key, IEnumerable<KeyValuePair<String, (String, String)>> parameters)
        {
            Key = key;
            Parameters = parameters.ToList();
        }

        [DataMember(IsRequired = true)]
        public String Key { get; private set; }

        [DataMember(IsRequired = true)]
        public List<KeyValuePair<String, (String, String)>> Parameters { get; private set; }

        public IEnumerator<KeyValuePair<String, (String, String)>> GetEnumerator() => Parameters.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
