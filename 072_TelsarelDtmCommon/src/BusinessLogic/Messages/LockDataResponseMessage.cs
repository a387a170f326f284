/*
 * Partial response message derived from DtmResponseMessage that declares no members here.
 */
using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public partial class LockDataResponseMessage : DtmResponseMessage
    {
        public LockDataResponseMessage()
        {
        }
    }
}
