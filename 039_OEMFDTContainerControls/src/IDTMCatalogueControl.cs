#region Using Directives

using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using OEMFDTContainer.Runtime;

#endregion

namespace OEMFDTContainer.Controls
{
	/// <summary>
    /// The classocification of the DTM catalogue control.
    /// </summary>
    public interface IDTMCatalogueControl
    {
        #region Properties

        /// <summary>
        /// Gets the events of the DTM catalogue control.
        /// </summary>
        /// <value>DTM catalogue control events</value>
        DTMCatalogueControlEvents Events { get; }

        #endregion

        #region Interface

        /// <summary>
        /// Gets the catalog entry of the currently selected device.
        /// </summary>
        /// <returns>DTM catalog entry of the currently selected device</returns>
        Runtime.DTMCatalogData.DeviceTypeInfoEntry GetCurrentlySelectedDevice();

        /// <summary>
        /// Initializes the DTM catalogue.
        /// </summary>
        void Initialise();

        /// <summary>
        /// Initializes the DTM catalogue.
        /// </summary>
        void Initialise(ResourceManager resourceManager, CultureInfo cultureInfo);

        /// <summary>
        /// Re-starts the initialization of the DTM catalogue.
        /// </summary>
        void ReInitialize();

        /// <summary>
        /// Sets the DTM catalogue for this DTM catalogue control.
        /// </summary>
        /// <param name="dtmCatalogue">DTM catalogue</param>
        void SetDtmCatalogue(IDTMCatalog dtmCatalogue);

        /// <summary>
        /// Sets the DTM catalogue actions context menu of the DTM catalogue control.
        /// </summary>
        /// <param name="contextMenu">DTM catalogue actions context menu</param>
        void SetQueryTreeContextMenu(ContextMenu contextMenu);

        /// <summary>
        /// Sets the context menu for easy device search.
        /// </summary>
        /// <param name="contextMenu">DTM catalog context menu for easy device search</param>
        void SetQueryResultsListContextMenu(ContextMenu contextMenu);

        /// <summary>
        /// Updates the contents of the catalogue.
        /// </summary>
        void UpdateCatalogueContents();

        #endregion
    }
}
