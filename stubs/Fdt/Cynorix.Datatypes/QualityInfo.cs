// Stand-in for Cynorix.Datatypes.QualityInfo, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Datatypes
{
    public class QualityInfo
    {
        public QualityInfo(QualityIndicator qualityIndicator)
        {
            QualityIndicator = qualityIndicator;
        }

        public QualityIndicator QualityIndicator { get; private set; }
        public LimitState LimitState { get; set; }

        public QualityIndicator Indicator
        {
            get { return QualityIndicator; }
            set { QualityIndicator = value; }
        }
    }
}
