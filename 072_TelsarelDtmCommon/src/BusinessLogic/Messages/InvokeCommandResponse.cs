/*
 * Response message derived from DtmResponseMessage that has no members of its own.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System.Runtime.Serialization;
    using Cynorix.Dtm;

    [DataContract]
    public class InvokeCommandResponse : DtmResponseMessage
    {
        public InvokeCommandResponse()
        {
        }
    }
}
