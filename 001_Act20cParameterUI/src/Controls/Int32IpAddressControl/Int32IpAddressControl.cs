namespace Act20cParameterUI.Controls.Int32IpAddressControl
{
    using System;
    using System.Runtime.CompilerServices;

    using SydaRio.DtmManager.DtmUi.WinFormsControls;

    /// <summary>
    /// This view element provides a IP address edit field for a <see cref="UInt32"/> parameter.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Int32IpAddressControl : FdtIpAddressControl, IDtmUiArea<Int32IpAddressControlViewModel>
    {
        /// <summary>
        /// Gets the associated view model.
        /// </summary>
        public Int32IpAddressControlViewModel ViewModelElement
        {
            get;
            private set;
        }

        /// <summary>
        /// Attaches the <paramref name="viewModelElement"/>.
        /// </summary>
        /// <param name="viewModelElement">The <see cref="Int32IpAddressControlViewModel"/> to attach.</param>
        public void AttachViewModelElement(Int32IpAddressControlViewModel viewModelElement)
        {
            base.AttachViewModelElement(viewModelElement);
            // Kept with its derived type so callers get the Int32 view model rather than the base
            // type.
            this.ViewModelElement = viewModelElement;

            // Uint32 IP address does not use the unit
            this.UnitControl.Visible = false;
            // Visible does not change Width, so the width of the hidden unit field is still
            // available here to narrow the control.
            this.Width -= this.UnitControl.Width;
        }
    }
}
