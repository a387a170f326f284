/*
 * Wraps a string-to-string dictionary of parameter details in a data contract so it can be
 * serialized; the constructor stores the given dictionary reference as is.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Telsarel.Core.DataAccess.Interfaces;

namespace Telsarel.Core.DataAccess
{
    [DataContract]
    public class CoreParameterDataIdValue :  ICoreParameterDataIdValue
    {
        public CoreParameterDataIdValue(  IDictionary<string,string> parameterDetails)
        {
            ParameterDetails = parameterDetails;
        }

        [DataMember]
        public IDictionary<string,string> ParameterDetails { get; set; }
    }
}
