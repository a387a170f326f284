/*
 * Observable collection type for a gauge's qualitative ranges.
 */
using System.Collections.ObjectModel;

namespace WpfGaugeControl
{
    public class QualitativeRanges : ObservableCollection<QualitativeRange>
    {
    }
}
