/*
 * Empty data contract response to an unregister page request.
 */
using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class UnregisterPageResponse
        : DtmResponseMessage
    {
    }
}
