// Stand-in for DevExpress.Xpf.Charts.CustomAxisLabel (WPF charts, compile only): a label shown at a value of an axis.
namespace DevExpress.Xpf.Charts
{
    public class CustomAxisLabel
    {
        public object Content { get; set; }

        public object Value { get; set; }
    }
}
