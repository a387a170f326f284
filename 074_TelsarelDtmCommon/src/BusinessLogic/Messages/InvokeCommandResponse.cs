/*
 * Response to InvokeCommandRequest, with no payload of its own.
 */
using System.Runtime.Serialization;

using Cynorix.Dtm;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class InvokeCommandResponse : DtmResponseMessage
    {
    }
}
