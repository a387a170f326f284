using SydaRio.DtmManager.DtmUiMessages;

using System;
using System.Runtime.Serialization;

namespace Telsarel.Dtm.Act20pPriveLor.Shared.Messages
{
    /// <summary>
    ///     Sends a request from the DTM UI to the device DTM to perform a specific function.
    /// </summary>
    [DataContract]
    public class Act20pPriveLorSpecificFunctionRequest : RequestBase
    {
        /// <summary>
        ///     Creates a new instance of this class.
        /// </summary>
        /// <param name="invokeId">
        ///     ID of the invocation.
        /// </param>
        public Act20pPriveLorSpecificFunctionRequest( Guid invokeId )
            : base( invokeId )
        {
        }

        /// <summary>
        ///     Data that is sent with the request.
        /// </summary>
        [DataMember]
        public byte[] Data
        {
            // Data crosses the UI-to-driver boundary as a serialized data member; the layout of
            // these bytes is agreed by both sides, so changing it requires changing the sender and
            // the receiver together.
            get;
            set;
        }
    }
}
