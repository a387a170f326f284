using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Ui.ViewModels;

namespace VoltageMonitor.Dtm.Gui.ViewModels
{
    /// <summary>
    /// The observe page of the voltage monitor: the core's observe page over the monitor's process data.
    /// </summary>
    public class VoltageMonitorObservePageViewModel : ObservePageViewModel
    {
        public VoltageMonitorObservePageViewModel(ICoreParameterData data)
            : base(data)
        {
        }
    }
}
