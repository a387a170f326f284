// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.DataAccess
{

    /// <summary>The quality of a value.</summary>
    [DataContract]
    public class QualityInfo
    {
        public QualityInfo(QualityIndicator indicator)
        {
            Indicator = indicator;
        }

        [DataMember]
        public QualityIndicator Indicator { get; set; }
    }
}
