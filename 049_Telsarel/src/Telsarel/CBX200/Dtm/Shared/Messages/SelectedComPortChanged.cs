using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace Telsarel.CBX200.Dtm.Shared.Messages
{
    /// <summary>
    /// The selected com port changed.
    /// </summary>
    public class SelectedComPortChanged : DtmEventMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedComPortChanged"/> class.
        /// </summary>
        public SelectedComPortChanged()
        {
        }

        /// <summary>
        /// Gets or sets the selected port.
        /// </summary>
        [DataMember]
        public string SelectedPort { get; set; }
    }
}
