using System;
using Act20cParameterUI.Controls.TableControl;

namespace Act20cParameterUI.Events
{
    /// <summary>
    /// Raised by a MultiRadioControl when the user picks one of its status columns.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class StatusSelectedEventArgs : EventArgs
    {
        public StatusSelectedEventArgs(DeviceStatus status)
        {
            Status = status;
        }

        public DeviceStatus Status { get; private set; }
    }
}
