// Stand-in for DevExpress.Xpf.Charts.Range (WPF charts, compile only): an axis range, automatic or
// bounded by MinValue/MaxValue.
namespace DevExpress.Xpf.Charts
{
    public class Range : System.Windows.DependencyObject
    {
        public object MinValue { get; set; }

        public object MaxValue { get; set; }

        /// <summary>The bounds in use; for an automatic range, those the chart computed.</summary>
        public object ActualMinValue => MinValue;

        public object ActualMaxValue => MaxValue;

        /// <summary>Lets the chart choose the bounds again.</summary>
        public void SetAuto()
        {
            MinValue = null;
            MaxValue = null;
        }

        public void SetMinMaxValues(object minValue, object maxValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }
    }
}
