using System;

namespace OEMFDTContainer.Controls
{
    /// <summary>
    /// Describes an object providing events
    /// </summary>
    public class DTMCatalogueControlEvents
    {
        /// <summary>
        /// The DeviceSelectionChange event
        /// </summary>
        public event SelectionChangeEventHandler DeviceSelectionChange;
        /// <summary>
        /// The DeviceDoubleClick event
        /// </summary>
        public event DeviceDoubleClickEventHandler DeviceDoubleClick;

        /// <summary>
        /// Delegate of the event handler of the DeviceSelectionChange event
        /// </summary>
        public delegate void SelectionChangeEventHandler(object sender, System.EventArgs eventArgs);
        /// <summary>
        /// Delegate of the event handler of the DeviceDoubleClick event
        /// </summary>
        public delegate void DeviceDoubleClickEventHandler(object sender, DeviceDoubleClickEventArgs eventArgs);

        /// <summary>
        /// Called by the catalog control to inform of a selection change event
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="eventArgs">Additional event arguments.</param>
        internal void OnDeviceSelectionChange(object sender, System.EventArgs eventArgs)
        {
            // The delegate is copied to a local first so that a handler removed on another thread
            // between the null check and the call cannot leave a null to invoke.
            SelectionChangeEventHandler handler = DeviceSelectionChange;
            // With no subscribers the event is silently dropped; raising it is never an error.
            if (handler != null)
            {
                handler(sender, eventArgs);
            }
        }

        /// <summary>
        /// Called by the catalog control to inform of a double click event
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="eventArgs">Additional event arguments with reference of double clicked device.</param>
        internal void OnDeviceDoubleClick(object sender, DeviceDoubleClickEventArgs eventArgs)
        {
            // Same local copy as for the selection event, for the same thread-safety reason.
            DeviceDoubleClickEventHandler handler = DeviceDoubleClick;
            if (handler != null)
            {
                // Handlers run synchronously on the caller's thread, in subscription order.
                handler(sender, eventArgs);
            }
        }
    }
}
