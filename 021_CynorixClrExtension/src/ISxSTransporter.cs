using System.Runtime.InteropServices;

namespace Cynorix.ClrExtension
{
    /// <summary>
    /// A COM interface that is shared between two processes for othe purposes of performing COM callbacks via a communication link that is neither
    /// a COM RPC server or a remoting or WCF channel.
    /// </summary>
    /// <remarks>
    /// This interface must be present as a COM interface on both the client and the server processes. This allows to create a transport channel between
    /// the server and the client using simple communication links such as named pipes.
    /// </remarks>
    [ComVisible(true)]
    public interface ISxSTransporter {

        /// <summary>
        /// Handles a request.
        /// </summary>
        /// <param name="request">A string representing the request to be handled.</param>
        /// <param name="type">A string representing the type of request to be handled. 
        /// The types of requests that are to be handled by any SxS server is implementation-specific.</param>
        /// <returns>A string representing the response to the request being handled.</returns>
        string HandleRequest(string request, string type);
    }
}
