using Telsarel.Core.Ui.Functions;

namespace Telsarel.HartMasterGtw.Dtm.Gui.Functions
{
    /// <summary>
    /// Uses the general user-interface base, not a page-specific one; passes its own type as
    /// argument.
    /// </summary>
    public class HartMasterDeviceDataMonitorFunction : CoreUserInterfaceFunction<HartMasterDeviceDataMonitorFunction>
    {
        public HartMasterDeviceDataMonitorFunction() : base()
        {
        }
    }
}
