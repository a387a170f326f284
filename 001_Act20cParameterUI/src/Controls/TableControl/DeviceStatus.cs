/*
 * Device status levels with explicit numbers 0 to 5, separate from the three-member DeviceStatus
 * in FdtStateControl's namespace.
 */
using Act20cParameterUI.Controls.CustomControls;
using Act20cParameterUI.Events;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using System.Windows.Forms;

namespace Act20cParameterUI.Controls.TableControl
{
    public enum DeviceStatus
    {
        None = 0,
        Good = 1,
        MaintenanceRequired = 2,
        OutOfSpecification = 3,
        CheckFunction = 4,
        Failure = 5
    }
}
