using System;
using OEMFDTContainer.Runtime.DTMCatalogData;

namespace OEMFDTContainer.Controls
{
    /// <summary>
    /// Provides data related to the DeviceDoubleClick event
    /// </summary>
    public class DeviceDoubleClickEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="targetDevice">The reference of the double clicked device</param>
        public DeviceDoubleClickEventArgs(DeviceTypeInfoEntry targetDevice)
        {
            // The args only carry the reference given here and do not check it, so a null entry
            // reaches handlers as null.
            TargetDevice = targetDevice;
        }

        /// <summary>
        /// Get or set the reference of the double clicked device
        /// </summary>
        public DeviceTypeInfoEntry TargetDevice { get; set; }
    }
}
