/*
 * Response message derived from DtmResponseMessage that reports a Success flag and an
 * ErrorMessage, both set once by the constructor; DataContract deserialization rejects a payload
 * without Success but accepts one without ErrorMessage.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System.Runtime.Serialization;
    using Cynorix.Dtm;

    [DataContract]
    public class GeneralResponse : DtmResponseMessage
    {
        public GeneralResponse(bool success, string errorMessage)
        {
            Success = success;
            ErrorMessage = errorMessage;
        }

        [DataMember(IsRequired = true)]
        public bool Success { get; private set; }

        [DataMember(IsRequired = false)]
        public string ErrorMessage { get; private set; }
    }
}
