using System.Collections.Generic;
using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace Telsarel.CBX200.Dtm.Shared.Messages
{
    /// <summary>
    /// Holds the list of available COM ports. 
    /// </summary>
    public class GetAvailableComPortsResponse : DtmResponseMessage
    {
        /// <summary>
        /// Gets or sets the com port entries.
        /// </summary>
        [DataMember]
        public List<string> ComPortEntries { get; set; }

        /// <summary>
        /// Gets or sets the selected com port.
        /// </summary>
        [DataMember]
        public string SelectedComPort { get; set; }
    }
}
