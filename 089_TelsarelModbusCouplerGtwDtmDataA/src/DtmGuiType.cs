using Fdt.Deployment;

namespace Telsarel.ModbusCouplerGtw.Dtm
{
    /// <summary>The kind of control the coupler's user interface functions provide.</summary>
    public enum DtmGuiType
    {
        WpfControl = UiControlType.Wpf
    }
}
