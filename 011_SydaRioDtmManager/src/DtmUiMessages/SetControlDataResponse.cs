/*
 * Response to a set-control-data request, returning the Id of the control it refers to.
 */
using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class SetControlDataResponse
        : DtmResponseMessage
    {
        [DataMember]
        public string Id
        {
            get;
            set;
        }
    }
}
