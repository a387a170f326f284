using System.Collections.Generic;
using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace Telsarel.CBX200.Dtm.Shared.Messages
{
    /// <summary>
    /// One or more COM ports availability changed.
    /// </summary>
    [DataContract]
    public class CbxComPortAvailabilityChanged : DtmEventMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CbxComPortAvailabilityChanged"/> class.
        /// </summary>
        public CbxComPortAvailabilityChanged()
        {
        }

        /// <summary>
        /// Gets or sets the com ports.
        /// </summary>
        [DataMember]
        public IList<string> ComPorts { get; set; }
    }
}
