/*
 * Response to the cyclic update registration, carrying no data of its own.
 */
using System.Runtime.Serialization;

using Cynorix.Dtm;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class RegisterCyclicUpdateResponseMessage : DtmResponseMessage
    {
    }
}
