using Cynorix.Dtm;

namespace Telsarel.Dtm.Act20pPriveLor.Shared.Messages
{
    /// <summary>
    ///     Response for Act20pPriveLorSpecificFunctionRequest.
    /// </summary>
    public class Act20pPriveLorSpecificFunctionResponse : DtmResponseMessage
    {
        /// <summary>
        ///     Creates a new instance of this class.
        /// </summary>
        public Act20pPriveLorSpecificFunctionResponse()
            : base()
        {
        }
    }
}
