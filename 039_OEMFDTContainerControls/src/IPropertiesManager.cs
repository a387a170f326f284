using System;
using System.Windows.Forms;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.DTMCatalogData;

namespace OEMFDTContainer.Controls
{
    /// <summary>
    /// Interface for PropertiesManager based recognition.
    /// 
    /// If the methods from this interface are called on the same
    /// object, then results of properties caching are available 
    /// immediately (improved performance).
    /// 
    /// Tools linking ButtonlessUi that use PropertiesManager 
    /// should cast PropertiesManager to IPropertiesManager and 
    /// use the IPropertiesManager interface for supplying 
    /// device properties to PropertiesManager to enable results
    /// caching and the resulting performance optimization.
    /// </summary>
    public interface IPropertiesManager
    {
        /// <summary>
        /// Use for +AA Catalog data.
        /// </summary>
        /// <param name="readOnly">Slect read only.</param>
        /// <param name="deviceTypeInfo">The device type info.</param>
        /// <param name="owner">Object owining.</param>
        void DisplayDeviceProperties(
            bool readOnly,
            DeviceTypeInfoEntry deviceTypeInfo,
            IWin32Window owner
            );

        /// <summary>
        /// Use for +AA Project data.
        /// </summary>
        /// <param name="readOnly">Slect read only.</param>
        /// <param name="dtmItem">The DTM Item.</param>
        /// <param name="owner">Object owining.</param>
        void DisplayDeviceProperties(
            bool readOnly,
            IDTMListItem dtmItem,
            IWin32Window owner
            );

        /// <summary>
        /// Use for +AA Project data.
        /// </summary>
        /// <param name="readOnly">Slect read only.</param>
        /// <param name="frameProject">The frame project.</param>
        /// <param name="owner">Object owining.</param>
        void DisplayProjectProperties(
            bool readOnly,
            IFrameProject frameProject,
            IWin32Window owner
            );

        /// <summary>
        /// Use for +AA Catalog data.
        /// </summary>
        /// <param name="deviceTypeInfo">The device type infor.</param>
        /// <returns>Device properties info.</returns>
        DeviceProperties GetDeviceProperties(DeviceTypeInfoEntry deviceTypeInfo);

        /// <summary>
        /// Use for +AA Project data.
        /// </summary>
        /// <param name="dtmItem">The DTM Item.</param>
        /// <returns>Device properties info.</returns>
        DeviceProperties GetDeviceProperties(IDTMListItem dtmItem);

        /// <summary>
        /// Use for +AA Project data.
        /// </summary>
        /// <param name="frameProject">The frame project.</param>
        /// <returns>The project properties.</returns>
        ProjectProperties GetProjectProperties(IFrameProject frameProject);
    }
}
