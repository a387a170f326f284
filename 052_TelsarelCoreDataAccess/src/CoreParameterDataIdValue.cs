/*
 * Serializable wrapper around a string-to-string map of parameter details; ParameterDetails is its
 * only data member.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Telsarel.Core.DataAccess.Interfaces;

namespace Telsarel.Core.DataAccess
{
    [DataContract]
    public class CoreParameterDataIdValue : ICoreParameterDataIdValue
    {
        public CoreParameterDataIdValue(IDictionary<string, string> parameterDetails)
        {
            ParameterDetails = parameterDetails;
        }

        [DataMember]
        public IDictionary<string, string> ParameterDetails { get; set; }
    }
}
