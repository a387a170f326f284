/*
 * Serializable response that reports a failure as a text description instead of a result.
 */
using Cynorix.Dtm;
using SydaRio.DtmManager.DtmUiMessages;
using System.Runtime.Serialization;


namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class ErrorResponse : DtmResponseMessage
    {
        // ------------------------------------------------------------------------------------

        public ErrorResponse()
        {
        }

        // ------------------------------------------------------------------------------------

        public ErrorResponse(string errorDescription)
        {
            // The parameterless constructor leaves ErrorDescription null, so readers must allow
            // for a missing text. The public setter also lets the text be filled in after
            // construction.
            ErrorDescription = errorDescription;
        }

        // ------------------------------------------------------------------------------------

        [DataMember]
        public string ErrorDescription { get; set; }
    }
}
