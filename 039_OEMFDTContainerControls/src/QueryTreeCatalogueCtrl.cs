/*
 * Shows a DTM catalogue as a query tree beside a result list, and lets a selected device type be
 * dragged out, double clicked or read back through the IDTMCatalogueControl interface. Initialise
 * loads the resource strings and builds four fixed top-level nodes, the first with six fixed DTM
 * type children. UpdateCatalogueContents then asks the stored catalogue for data by top-level
 * index and stores each result object in a node's Tag. Selecting a node turns those Tag objects
 * into DeviceTypeInfoEntry lists that fill the result list, and each row keeps its entry in its
 * own Tag. The image index constants, the image list order and the node order are all positional
 * and must be kept in step with each other.
 */
namespace OEMFDTContainer.Controls
{
    #region Using Directives

    using OEMFDTContainer.Controls.Misc;
    using OEMFDTContainer.Controls.Resources;
    using OEMFDTContainer.Runtime;
    using OEMFDTContainer.Runtime.DTMCatalogData;

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Resources;
    using System.Windows.Forms;

    using Cynorix.Dtm;
    using System.Linq;
    #endregion

    /// <summary>
    /// Defines the user control used to facilitate a DTM drag
    /// and drop DTM catalogue.
    /// </summary>
    [DesignerCategory("UserControl")]
    public sealed class QueryTreeCatalogueCtrl : UserControl, IDTMCatalogueControl
    {
        /// <summary>
        /// The index of the Communication Device image in the m_defaultImageList image list control.
        /// </summary>
        private const int ImageCommDevice = 2;

        /// <summary>
        /// The index of the Module Device image in the m_defaultImageList image list control.
        /// </summary>
        private const int ImageModuleDevice = 5;

        /// <summary>
        /// The index of the Gateway Device image in the m_defaultImageList image list control.
        /// </summary>
        private const int ImageGatewayDevice = 3;

        /// <summary>
        /// The index of the Field Device image in the m_defaultImageList image list control.
        /// </summary>
        private const int ImageFieldDevice = 4;

        /// <summary>
        /// The index of the Query Node image in the m_defaultImageList image list control.
        /// </summary>
        private const int ImageQueryNode = 1;

        /// <summary>
        /// Index of the Block image; like the other image constants it must match the position at
        /// which InitializeDefaultImageList adds that image, from Papers at 0 to Block at 6.
        /// </summary>
        private const int ImageBlock = 6;

        /// <summary>
        /// Stores a flag indicating the sort order of a particular column.
        /// </summary>
        private readonly bool[] m_columnSortOrder;

        /// <summary>
        /// Used to resolve any icon data into an image list index.
        /// </summary>
        private readonly IconDataSearch m_iconDataSearcher;

        /// <summary>
        /// Holds the event manager for this class.
        /// </summary>
        private readonly DTMCatalogueControlEvents m_events;

        /// <summary>
        /// The catalogue queried to fill the tree; SetDtmCatalogue only stores it, and it is read
        /// each time UpdateCatalogueContents runs.
        /// </summary>
        private OEMFDTContainer.Runtime.IDTMCatalog m_dtmCatalog;

        /// <summary>
        /// The resource manager associated with this class.  This object
        /// is created in the Initialise method.
        /// </summary>
        private ResourceManager m_resourceManager;

        /// <summary>
        /// Stores the instance of the CultureInfo type used to control the culture
        /// of any localised resources.  This object is created in the Initialise method.
        /// </summary>
        private CultureInfo m_cultureInfo;

        /// <summary>
        /// Contains the m_defaultImageList image list control.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// An ImageList userControl instance.
        /// </summary>
        private ImageList m_defaultImageList;

        /// <summary>
        /// A ColumnHeader userControl instance.
        /// </summary>
        private ColumnHeader m_columnDate;

        /// <summary>
        /// A ColumnHeader userControl instance.
        /// </summary>
        private ColumnHeader m_columnDevices;

        /// <summary>
        /// A ColumnHeader userControl instance.
        /// </summary>
        private ColumnHeader m_columnVendor;

        /// <summary>
        /// A ColumnHeader userControl instance.
        /// </summary>
        private ColumnHeader m_columnDtmVersion;

        /// <summary>
        /// A ColumnHeader userControl instance.
        /// </summary>
        private ColumnHeader m_columnFdtVersion;

        /// <summary>
        /// A ListView userControl instance.
        /// </summary>
        private EnhancedListView m_queryResultList;

        /// <summary>
        /// A TreeView userControl instance.
        /// </summary>
        private TreeView m_queryTree;

        /// <summary>
        /// The splitter to display between the results list and the query tree.
        /// </summary>
        private Splitter m_splitter;

        /// <summary>
        /// Initializes a new instance of the QueryTreeCatalogueCtrl class.
        /// </summary>
        public QueryTreeCatalogueCtrl()
        {
            // The child controls are created first, because the column count and the image list
            // used below come from them.
            this.InitializeComponent();

            // In design mode the constructor stops here, so the sort array, event manager and icon
            // searcher stay unset.
            if (this.DesignMode)
            {
                return;
            }

            this.m_cultureInfo = null;
            this.m_dtmCatalog = null;
            this.m_resourceManager = null;

            // One sort flag per result column, all starting true, so the first click on any column
            // passes true to the sorter.
            int listHeaderCount = this.m_queryResultList.Columns.Count;
            this.m_columnSortOrder = new bool[listHeaderCount];

            for (int i = 0; i < listHeaderCount; i++)
            {
                this.m_columnSortOrder[i] = true;
            }

            this.m_events = new DTMCatalogueControlEvents();
            // The image list is filled before the icon searcher is built on it and before the tree
            // is given it, so both see the full set of seven images.
            this.InitializeDefaultImageList();
            this.m_iconDataSearcher = new IconDataSearch(this.m_defaultImageList);
            this.m_queryTree.ImageList = this.m_defaultImageList;
        }
        /// <summary>
        /// Exposes the event manager through which the list handlers raise selection and
        /// double-click events.
        /// </summary>
        DTMCatalogueControlEvents IDTMCatalogueControl.Events
        {
            get { return this.m_events; }
        }
        /// <summary>
        /// Returns the entry held in the Tag of the single selected row, or null when no row is
        /// selected.
        /// </summary>
        DeviceTypeInfoEntry IDTMCatalogueControl.GetCurrentlySelectedDevice()
        {
            return this.GetSelectedDataInfo();
        }

        void IDTMCatalogueControl.Initialise()
        {
            // Uses the control's own frmCatalog resources with a null culture, which makes
            // ResourceManager.GetString use the current UI culture. The resource manager must be
            // set before InitiazlieQueryTree and the header setup, because both read their text
            // through GetResString.
            this.m_resourceManager = new ResourceManager("OEMFDTContainer.Controls.Resources.frmCatalog", System.Reflection.Assembly.GetExecutingAssembly());
            this.m_cultureInfo = null;
            this.InitiazlieQueryTree();
            this.InitializeQueryResultListHeader();
            this.SetColumnWidths();
        }

        /// <summary>
        /// Same steps as the parameterless overload, but with a caller-supplied resource manager
        /// and culture; both are required, and a null for either throws before any state changes.
        /// </summary>
        void IDTMCatalogueControl.Initialise(
            ResourceManager resourceManager,
            CultureInfo cultureInfo)
        {
            if (resourceManager == null)
            {
                throw new System.ArgumentNullException("resourceManager");
            }

            if (cultureInfo == null)
            {
                throw new System.ArgumentNullException("cultureInfo");
            }

            this.m_resourceManager = resourceManager;
            this.m_cultureInfo = cultureInfo;
            this.InitiazlieQueryTree();
            this.InitializeQueryResultListHeader();
            this.SetColumnWidths();
        }

        void IDTMCatalogueControl.ReInitialize()
        {
        }

        /// <summary>
        /// Stores the catalogue and refreshes at once only if the window handle exists; otherwise
        /// HandleLoadEvent performs the first refresh. Initialise should have run first, since the
        /// refresh expects the top-level nodes to exist.
        /// </summary>
        void IDTMCatalogueControl.SetDtmCatalogue(OEMFDTContainer.Runtime.IDTMCatalog dtmCatalogue)
        {
            if (dtmCatalogue == null)
            {
                throw new System.ArgumentNullException("dtmCatalogue");
            }

            this.m_dtmCatalog = dtmCatalogue;

            if (!this.IsHandleCreated)
            {
                return;
            }

            this.UpdateCatalogueContents();
        }

        /// <summary>
        /// The given menu is attached as it is; this control adds no items or handlers to it.
        /// </summary>
        void IDTMCatalogueControl.SetQueryTreeContextMenu(ContextMenu contextMenu)
        {
            m_queryTree.ContextMenu = contextMenu;
        }

        /// <summary>
        /// As with the tree, the menu is attached unchanged to the result list.
        /// </summary>
        void IDTMCatalogueControl.SetQueryResultsListContextMenu(ContextMenu contextMenu)
        {
            this.m_queryResultList.ContextMenu = contextMenu;
        }

        /// <summary>
        /// Updates the contents of the catalogue.
        /// </summary>
        public void UpdateCatalogueContents()
        {
            // BeginUpdate suspends tree repainting while nodes are rebuilt, and the finally block
            // makes sure EndUpdate runs even when a catalogue query throws.
            this.m_queryTree.BeginUpdate();

            try
            {
                var root = this.m_queryTree.Nodes;

                // The first top-level node keeps its six fixed children and only has their Tags
                // filled. The remaining top-level nodes (vendors, groups, protocols) have their
                // children cleared and rebuilt from query results.
                this.SetDeviceTypeDataInTree(root[0]);

                for (int i = 1; i < root.Count; i++)
                {
                    this.SetNodeDataInTree(root[i]);
                }

                // Assigning the node that is already selected raises no AfterSelect, so the
                // handler is called directly to refill the list in every case.
                this.m_queryTree.SelectedNode = this.m_queryTree.Nodes[0];
                var sender = new TreeViewEventArgs(this.m_queryTree.SelectedNode, TreeViewAction.Unknown);
                this.HandleAfterSelectEventQueryTree(this, sender);
            }
            finally
            {
                this.m_queryTree.EndUpdate();
            }
        }

        /// <summary>
        /// Maps a node's Tag object to the device types it covers. Types are matched exactly, so a
        /// subclass of a listed entry type falls through to null; only the grouping case uses an is
        /// test, because an interface can only be matched that way. A null return tells
        /// PerformQuery to add nothing.
        /// </summary>
        private static IEnumerable<DeviceTypeInfoEntry> GetDeviceTypeList(object filterInfo)
        {
            Type selectedType = filterInfo.GetType();

            if (selectedType == typeof(DeviceVendorEntry))
            {
                return ((DeviceVendorEntry)filterInfo).DeviceTypes;
            }

            if (selectedType == typeof(DeviceClassificationEntry))
            {
                return ((DeviceClassificationEntry)filterInfo).DeviceTypes;
            }

            // A classification group merges the device types of every classification in it, in
            // group order; an empty group gives an empty list, not null.
            if (filterInfo is IGrouping<string, DeviceClassificationEntry>)
            {
                List<DeviceTypeInfoEntry> result = new List<DeviceTypeInfoEntry>();
                var classNode = filterInfo as IGrouping<string, DeviceClassificationEntry>;
                foreach(var item in classNode)
                {
                    result.AddRange(item.DeviceTypes.ToArray());
                }
                return result;
            }

            if (selectedType == typeof(DtmInfoEntry))
            {
                return ((DtmInfoEntry)filterInfo).DeviceTypes;
            }

            if (selectedType == typeof(DTMTypeEntry))
            {
                return ((DTMTypeEntry)filterInfo).DeviceTypes;
            }

            // Protocol nodes list the devices requiring the protocol followed by those supporting
            // it. With 2 requiring and 3 supporting, the result has 5 entries: indexes 0-1 and
            // then 2-4. A device in both arrays appears twice here and is dropped later by the key
            // check in SetDeviceTypeInList.
            if (selectedType == typeof(ProtocolEntry))
            {
                ProtocolEntry protocolFilterInfo = (ProtocolEntry)filterInfo;
                int firstArrayLength = protocolFilterInfo.DevicesRequiringProtocol.Length;
                int secondArrayLength = protocolFilterInfo.DevicesSupportingProtocol.Length;
                DeviceTypeInfoEntry[] deviceList = new DeviceTypeInfoEntry[firstArrayLength + secondArrayLength];
                Array.Copy(protocolFilterInfo.DevicesRequiringProtocol, 0, deviceList, 0, firstArrayLength);
                Array.Copy(protocolFilterInfo.DevicesSupportingProtocol, 0, deviceList, firstArrayLength, secondArrayLength);

                return deviceList;
            }
            return null;
        }

        /// <summary>
        /// Gives the node the first dataset entry whose Type equals requiredType, ignoring case;
        /// with no match, the node's Tag is left as it was. Every dataset item is cast to
        /// DTMTypeEntry, so the dataset must come from the DTM type query.
        /// </summary>
        private static void SetDeviceTypeDataInNode(object[] dataset, string requiredType, TreeNode node)
        {
            foreach (object data in dataset)
            {
                DTMTypeEntry dtmType = (DTMTypeEntry)data;
                string type = dtmType.Type;
                int comparisonResult = string.Compare(requiredType, type, true);

                if (comparisonResult == 0)
                {
                    node.Tag = data;
                    break;
                }
            }
        }

        /// <summary>
        /// Same as the string overload, but compares against the DtmCategory name, so for
        /// DtmCategory.Gateway a Type of "gateway" or "GATEWAY" matches.
        /// </summary>
        private static void SetDeviceTypeDataInNode(object[] dataset, DtmCategory requiredType, TreeNode node)
        {
            foreach (object data in dataset)
            {
                DTMTypeEntry dtmType = (DTMTypeEntry)data;
                string type = dtmType.Type;
                int comparisonResult = string.Compare(requiredType.ToString(), type, true);

                if (comparisonResult == 0)
                {
                    node.Tag = data;
                    break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the fixed tree skeleton. QueryForTreeData picks its query by top-level index
        /// and SetDeviceTypeDataInTree fills the first node's children by position, so the order of
        /// these Add calls is relied on elsewhere.
        /// </summary>
        private void InitiazlieQueryTree()
        {
            if (this.m_queryTree.Nodes.Count > 0)
            {
                this.m_queryTree.Nodes.Clear();
            }

            // Image keys such as "Papers" are resolved in m_defaultImageList, which the
            // constructor assigns to the tree.
            this.m_queryTree.Nodes.Add("DeviceTypes", this.GetResString("frmCatalog001"), "Papers", "Papers");
            this.m_queryTree.Nodes.Add("Vendors", this.GetResString("frmCatalog002"), "Papers", "Papers");
            this.m_queryTree.Nodes.Add("Groups", this.GetResString("frmCatalog003"), "Papers", "Papers");
            this.m_queryTree.Nodes.Add("Protocols", this.GetResString("frmCatalog004"), "Papers", "Papers");

            // These six children must stay in this order, because SetDeviceTypeDataInTree tags
            // nodes[0] to nodes[5] as Communication, Gateway, Device, CompositeDevice, Module and
            // Block.
            this.m_queryTree.Nodes[0].Nodes.Add("CommunicationDevices", this.GetResString("DTMType_communication"), "Communication", "Communication");
            this.m_queryTree.Nodes[0].Nodes.Add("Gateway", this.GetResString("DTMType_gateway"), "Gateway", "Gateway");
            this.m_queryTree.Nodes[0].Nodes.Add("Device", this.GetResString("DTMType_device"), "Device", "Device");
            this.m_queryTree.Nodes[0].Nodes.Add("CompositeDevice", this.GetResString("DTMType_CompositeDeviceDTM"), "Gateway", "Gateway");
            this.m_queryTree.Nodes[0].Nodes.Add("Module", this.GetResString("DTMType_module"), "Module", "Module");
            this.m_queryTree.Nodes[0].Nodes.Add("Block", this.GetResString("DTMType_block"), "Block", "Block");

            this.m_queryTree.SelectedNode = this.m_queryTree.Nodes[0];
        }

        /// <summary>
        /// Sets header text by position. The designer adds the columns as devices, DTM version,
        /// date, vendor and FDT version, the same order as the row values in SetDeviceTypeInList.
        /// </summary>
        private void InitializeQueryResultListHeader()
        {
            ListView.ColumnHeaderCollection headerList = this.m_queryResultList.Columns;
            headerList[0].Text = this.GetResString("DTMCatalogCtrl001");
            headerList[1].Text = this.GetResString("DTMCatalogCtrl002");
            headerList[2].Text = this.GetResString("DTMCatalogCtrl003");
            headerList[3].Text = this.GetResString("DTMCatalogCtrl008");
            headerList[4].Text = this.GetResString("DTMCatalogCtrl009");
        }

        /// <summary>
        /// Initializes the default image list.
        /// </summary>
        private void InitializeDefaultImageList()
        {
            // Clearing first means a repeat call leaves exactly seven images at indexes 0-6
            // instead of appending a second set, which keeps the image index constants valid.
            if (this.m_defaultImageList.Images.Count > 0)
            {
                this.m_defaultImageList.Images.Clear();
            }

            this.m_defaultImageList.Images.Add("Papers", VisualControls.Papers);
            this.m_defaultImageList.Images.Add("SinglePaper", VisualControls.SinglePaper);
            this.m_defaultImageList.Images.Add("Communication", VisualControls.CommDevice);
            this.m_defaultImageList.Images.Add("Gateway", VisualControls.GatewayDevice);
            this.m_defaultImageList.Images.Add("Device", VisualControls.FieldDevice);
            this.m_defaultImageList.Images.Add("Module", VisualControls.ModuleDevice);
            this.m_defaultImageList.Images.Add("Block", VisualControls.BlockDevice);
        }

        /// <summary>
        /// Raised when the user single clicks the header of a column in the
        /// query result list.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">A ColumnClickEventArg type that contains event data.</param>
        private void HandleColumnClickEventQueryResultList(object sender, ColumnClickEventArgs e)
        {
            // Each click builds a new sorter from the column's current flag and then flips the
            // flag, so successive clicks on one column pass true, false, true. Flags are kept per
            // column, so switching to another column does not reset this one.
            int columnIndex = e.Column;
            bool sortDirection = this.m_columnSortOrder[columnIndex];
            NetworkViewControl.NetworkViewSortOrder sortData = new NetworkViewControl.NetworkViewSortOrder(columnIndex, sortDirection);

            this.m_queryResultList.ListViewItemSorter = sortData;
            this.m_columnSortOrder[columnIndex] = !sortDirection;
        }

        /// <summary>
        /// Raised when an item is dragged in the query result list.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">An ItemDragEventArgs type that contains event data.</param>
        private void HandleItemDragEventQueryResultList(object sender, ItemDragEventArgs e)
        {
            // Only left-button drags start a drag operation; drags with any other button are
            // ignored.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            try
            {
                DeviceTypeInfoEntry selectedDataInfo = this.GetSelectedDataInfo();

                if (selectedDataInfo != null)
                {
                    // The dragged data carries a TypeInfoProvider built from the selected entry
                    // under the format name "TypeInfoProvider", so a drop target must ask for that
                    // name; only a copy is offered.
                    DataObject data = new DataObject("TypeInfoProvider", TypeInfoProvider.Create(selectedDataInfo));
                    this.m_queryResultList.DoDragDrop(data, DragDropEffects.Copy);
                }
            }
            catch (Exception exception)
            {
                // Errors are passed to the shared logger with the parent form, rather than
                // escaping the event handler.
                UtilityManager.LogEntryPointError(exception, this.ParentForm);
            }
        }

        /// <summary>
        /// Raised when there is a change in the selected device in the
        /// query result list.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">An EventArgs type that contains event data.</param>
        private void HandleSelectIndexChangedEventQueryResultList(object sender, EventArgs e)
        {
            try
            {
                // The event arguments are forwarded unchanged; the new selection can be read
                // through GetCurrentlySelectedDevice.
                this.m_events.OnDeviceSelectionChange(this, e);
            }
            catch (Exception exception)
            {
                UtilityManager.LogEntryPointError(exception, this.ParentForm);
            }
        }

        /// <summary>
        /// Raised when the query result list is double clicked.
        /// The function retrieves the currently selected data and
        /// raises the DTMCatalog DeviceDoubleClick event.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">An EventArgs type that contains event data.</param>
        private void HandleDoubleClickEventQueryResultList(object sender, EventArgs e)
        {
            // A double click with no selected row raises nothing.
            try
            {
                DeviceTypeInfoEntry selectedDataInfo = this.GetSelectedDataInfo();

                if (selectedDataInfo != null)
                {
                    this.m_events.OnDeviceDoubleClick(this, new DeviceDoubleClickEventArgs(selectedDataInfo));
                }
            }
            catch (Exception exception)
            {
                UtilityManager.LogEntryPointError(exception, this.ParentForm);
            }
        }

        /// <summary>
        /// Raised when a new node is selected in the catalogue tree.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">An TreeViewEventArgs type that contains event data.</param>
        private void HandleAfterSelectEventQueryTree(object sender, TreeViewEventArgs e)
        {
            // The list is cleared on every selection and then filled from the selected node. A
            // top-level node queries each of its children in turn and adds all their results,
            // while any deeper node queries only itself; a top-level node's own Tag is never
            // queried.
            try
            {
                this.m_queryResultList.BeginUpdate();

                try
                {
                    this.m_queryResultList.Items.Clear();
                    TreeNode selectedNode = e.Node;

                    // Contains on the root collection is true only for top-level nodes.
                    if (this.m_queryTree.Nodes.Contains(selectedNode))
                    {
                        foreach (TreeNode node in selectedNode.Nodes)
                        {
                            this.PerformQuery(node);
                        }
                    }
                    else
                    {
                        this.PerformQuery(selectedNode);
                    }

                    // Selecting the first row raises SelectedIndexChanged, so a new tree selection
                    // also reports a device selection change through m_events.
                    if (this.m_queryResultList.Items.Count > 0)
                    {
                        this.m_queryResultList.Items[0].Selected = true;
                    }
                }
                finally
                {
                    this.m_queryResultList.EndUpdate();
                }
            }
            catch (Exception exception)
            {
                UtilityManager.LogEntryPointError(exception, this.ParentForm);
            }
        }

        /// <summary>
        /// Load event.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">An EventArgs type that contains event data.</param>
        private void HandleLoadEvent(object sender, EventArgs e)
        {
            // Load does the first fill of the tree and list from the catalogue stored by
            // SetDtmCatalogue, which skips its own refresh while no handle exists.
            if (this.DesignMode)
            {
                return;
            }

            this.UpdateCatalogueContents();
        }

        /// <summary>
        /// Resolves the resource string.
        /// </summary>
        /// <param name="stringId">Unique tag of the resource string.</param>
        /// <returns>The resource string that has control's localizable properties applied.</returns>
        private string GetResString(string stringId)
        {
            // When the key is missing, GetString returns null, and the text becomes "##" followed
            // by the base name, a colon and the id, so a missing resource shows as a visible
            // marker rather than an empty label. A null m_cultureInfo means the current UI culture
            // is used.
            string resString = this.m_resourceManager.GetString(stringId, this.m_cultureInfo) ??
                               "##" + this.m_resourceManager.BaseName + ":" + stringId;
            return resString;
        }

        /// <summary>
        /// Gets the DeviceTypeInfo data of the currently selected item in the
        /// query result list.
        /// </summary>
        /// <returns>The selected DeviceTypeInfo object, or null if no device is selected.</returns>
        private DeviceTypeInfoEntry GetSelectedDataInfo()
        {
            ListView.SelectedListViewItemCollection selectedItems = this.m_queryResultList.SelectedItems;
            int itemCount = selectedItems.Count;

            // The list is set to single selection, so more than one selected row is treated as an
            // invalid state and throws.
            switch (itemCount)
            {
                case 0:
                    return null;

                case 1:
                    ListViewItem selectedEntry = selectedItems[0];
                    // SetDeviceTypeInList sets each row's Tag to its DeviceTypeInfoEntry.
                    return (DeviceTypeInfoEntry)selectedEntry.Tag;

                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Gives the display text for a Tag object from a vendor, protocol, DTM or device type
        /// query. Names are returned as stored, while classifications and DTM types become resource
        /// ids; for example, a grouping Key of "X" looks up "DeviceClassification_X". Unmatched
        /// types give an empty string.
        /// </summary>
        private string GetTreeNodeName(object dataType)
        {
            Type type = dataType.GetType();

            if (type == typeof(DTMVendorEntry))
            {
                return ((DTMVendorEntry)dataType).Name;
            }

            if (type == typeof(DeviceVendorEntry))
            {
                return ((DeviceVendorEntry)dataType).Name;
            }

            if (type == typeof(DeviceClassificationEntry))
            {
                string resId = string.Format(
                    CultureInfo.InvariantCulture,
                    "DeviceClassification_{0}",
                    ((DeviceClassificationEntry)dataType).Classification);
                return this.GetResString(resId);
            }
            if(dataType is IGrouping<string, DeviceClassificationEntry>)
            {
                var groupedNode = dataType as IGrouping<string, DeviceClassificationEntry>;
                string resId = string.Format(
                    CultureInfo.InvariantCulture,
                    "DeviceClassification_{0}",
                    groupedNode.Key);
                return this.GetResString(resId);
            }
            if (type == typeof(ProtocolEntry))
            {
                return ((ProtocolEntry)dataType).Name;
            }

            if (type == typeof(DtmInfoEntry))
            {
                return ((DtmInfoEntry)dataType).Name;
            }

            if (type == typeof(DeviceTypeInfoEntry))
            {
                return ((DeviceTypeInfoEntry)dataType).Name;
            }

            if (type == typeof(DTMTypeEntry))
            {
                string resId = string.Format(
                    CultureInfo.InvariantCulture,
                    "DTMType_{0}",
                    ((DTMTypeEntry)dataType).Type);
                return this.GetResString(resId);
            }

            return string.Empty;
        }

        /// <summary>
        /// Nodes without a Tag, such as a fixed DTM type child with no matching catalogue entry,
        /// add nothing; so do Tags that GetDeviceTypeList does not recognise.
        /// </summary>
        private void PerformQuery(TreeNode node)
        {
            object filterInfo = node.Tag;

            if (filterInfo == null)
            {
                return;
            }

            IEnumerable<DeviceTypeInfoEntry> deviceList = GetDeviceTypeList(filterInfo);
            if (deviceList == null)
            {
                return;
            }

            this.SetDeviceTypeInList(deviceList);
        }

        /// <summary>
        /// Chooses the catalogue query by the top-level node's position, matching the order built
        /// by InitiazlieQueryTree. Any other index returns null, which callers treat like an empty
        /// result. Empty strings are passed for both query arguments.
        /// </summary>
        private object[] QueryForTreeData(TreeNode rootNode)
        {
            switch (rootNode.Index)
            {
                case 0:
                    {
                        // DTM types
                        return this.m_dtmCatalog.DTMTypeQuery(string.Empty, string.Empty);
                    }

                case 1:
                    {
                        // Vendors
                        return this.m_dtmCatalog.DeviceVendorQuery(string.Empty, string.Empty);
                    }

                // The grouped classification result is turned into an array so that every query
                // here returns object[]. Its elements are groupings, which the IGrouping branches
                // in GetDeviceTypeList and GetTreeNodeName handle.
                case 2:
                    {
                        // Classification
                        return this.m_dtmCatalog.DeviceClassificationGroupedByClassificationQuery(string.Empty, string.Empty).ToArray();
                    }

                case 3:
                    {
                        // Protocols
                        return this.m_dtmCatalog.ProtocolQuery(string.Empty, string.Empty);
                    }

                default:
                    return null;
            }
        }

        /// <summary>
        /// Splits the list's current width by the percentages 31, 13, 14, 22 and 20, which sum to
        /// 100. For a 500 pixel list the step is 5, giving widths of 155, 65, 70, 110 and 100.
        /// Decimal arithmetic keeps the fractions until each width is rounded.
        /// </summary>
        private void SetColumnWidths()
        {
            this.m_queryResultList.BeginUpdate();

            try
            {
                int total = m_queryResultList.Width;
                decimal index = (decimal)total / 100;
                decimal colWidth1 = index * 31;
                decimal colWidth2 = index * 13;
                decimal colWidth3 = index * 14;
                decimal colWidth5 = index * 22;
                decimal colWidth6 = index * 20;

                this.m_columnDevices.Width = (int)Math.Round(colWidth1);
                this.m_columnDtmVersion.Width = (int)Math.Round(colWidth2);
                this.m_columnDate.Width = (int)Math.Round(colWidth3);
                this.m_columnVendor.Width = (int)Math.Round(colWidth5);
                this.m_columnFdtVersion.Width = (int)Math.Round(colWidth6);
            }
            finally
            {
                this.m_queryResultList.EndUpdate();
            }
        }

        /// <summary>
        /// Only fills the Tags of the six existing DTM type children; a null or empty dataset
        /// leaves every Tag as it was.
        /// </summary>
        private void SetDeviceTypeDataInTree(TreeNode deviceTypeNode)
        {
            object[] dataset = this.QueryForTreeData(deviceTypeNode);

            if ((dataset == null) || (dataset.Length == 0))
            {
                return;
            }

            TreeNodeCollection nodes = deviceTypeNode.Nodes;

            // Communication
            SetDeviceTypeDataInNode(dataset, DtmCategory.Communication, nodes[0]);

            // Gateway
            SetDeviceTypeDataInNode(dataset, DtmCategory.Gateway, nodes[1]);

            // Device
            SetDeviceTypeDataInNode(dataset, DtmCategory.Device, nodes[2]);

            // CompositeDevice
            SetDeviceTypeDataInNode(dataset, DtmCategory.CompositeDevice, nodes[3]);

            // Module
            SetDeviceTypeDataInNode(dataset, DtmCategory.Module, nodes[4]);

            // Block
            SetDeviceTypeDataInNode(dataset, DtmCategory.Block, nodes[5]);
        }

        /// <summary>
        /// Adds one row per distinct entry, keyed by the five shown values joined together, so
        /// entries that differ only in fields not shown are merged into the first one met. The key
        /// set is local to this call, so it only removes repeats within one list.
        /// </summary>
        private void SetDeviceTypeInList(IEnumerable<DeviceTypeInfoEntry> info)
        {
            Cursor oldCursor = Cursor.Current;
            Dictionary<string, DeviceTypeInfoEntry> addedDTMs = new Dictionary<string, DeviceTypeInfoEntry>();

            try
            {
                // The cursor saved above is restored in the finally block.
                Cursor.Current = Cursors.WaitCursor;
                this.m_queryResultList.BeginUpdate();

                foreach (var dtn in info)
                {
                    // The values are in column order: name, DTM version, date, vendor name and FDT
                    // version.
                    string[] itemData = { dtn.Name, dtn.Version, dtn.Date, dtn.Vendor.Name, dtn.FdtVersion.ToString() };
                    string key = String.Concat(itemData);
                    if (!addedDTMs.ContainsKey(key))
                    {
                        ListViewItem resultItem = new ListViewItem(itemData);
                        this.m_queryResultList.Items.Add(resultItem);
                        // Every added row gets its entry as Tag, which lets GetSelectedDataInfo
                        // cast any selected row's Tag back to DeviceTypeInfoEntry.
                        resultItem.Tag = dtn;
                        this.SetListViewIcon(resultItem, dtn);
                        addedDTMs.Add(key, dtn);
                    }
                }

                // Width -1 sizes a column to its longest item and -2 to its header. After each,
                // the previous width is put back if the width read back is narrower, so columns
                // can widen to fit new rows but do not shrink below the width they had.
                foreach (ColumnHeader columnHeader in this.m_queryResultList.Columns)
                {
                    int width = columnHeader.Width;
                    columnHeader.Width = -1;
                    if (width > columnHeader.Width)
                    {
                        columnHeader.Width = width;
                    }

                    columnHeader.Width = -2;
                    if (width > columnHeader.Width)
                    {
                        columnHeader.Width = width;
                    }
                }
            }
            catch (Exception exception)
            {
                string exceptionMessage = exception.Message;
            }
            finally
            {
                addedDTMs.Clear();
                this.m_queryResultList.EndUpdate();
                Cursor.Current = oldCursor;
            }
        }

        private void SetListViewIcon(ListViewItem item, DeviceTypeInfoEntry info)
        {
            // An icon resolved from the entry's own icon data wins. A negative index means none
            // was found, and the DTM type then picks a stock image instead.
            int index = this.m_iconDataSearcher.GetImageIndex(info.DeviceIcon);

            if (index < 0)
            {
                switch (info.DTMType)
                {
                    case DtmCategory.Communication:    // Communication
                        index = ImageCommDevice;
                        break;

                    case DtmCategory.Device:   // Device
                        index = ImageFieldDevice;
                        break;

                    case DtmCategory.Block:
                        index = ImageBlock;
                        break;

                    case DtmCategory.Gateway:    // Gateway
                        index = ImageGatewayDevice;
                        break;

                    case DtmCategory.Module:   // Module
                        index = ImageModuleDevice;
                        break;

                    // Composite devices reuse the gateway image, as the tree's CompositeDevice
                    // node does.
                    case DtmCategory.CompositeDevice:    // CompositeDevice
                        index = ImageGatewayDevice;
                        break;

                    default:
                        // Any other type keeps -1, which shows no image.
                        index = -1;
                        break;
                }
            }

            item.ImageIndex = index;
        }

        /// <summary>
        /// Rebuilds one top-level node's children from its query, keeping them sorted by text,
        /// ignoring case.
        /// </summary>
        private void SetNodeDataInTree(TreeNode parentNode)
        {
            parentNode.Nodes.Clear();
            object[] dataset = this.QueryForTreeData(parentNode);

            if ((dataset == null) || (dataset.Length == 0))
            {
                return;
            }

            foreach (object item in dataset)
            {
                string dataName = this.GetTreeNodeName(item);
                // Image index 1 is the "SinglePaper" image.
                TreeNode newNode = new TreeNode(dataName, ImageQueryNode, ImageQueryNode);
                int index = 0;

                // Finds the first child whose text sorts after the new name, so equal names keep
                // their arrival order. With children "ABB" and "Endress", a new "Bar" stops at
                // "Endress" and goes in at index 1, while "Foo" passes both and is appended at
                // index 2.
                foreach (TreeNode oldNode in parentNode.Nodes)
                {
                    if (string.Compare(oldNode.Text, dataName, true) > 0)
                    {
                        break;
                    }
                    index++;
                }

                parentNode.Nodes.Insert(index, newNode);
                // The Tag is the raw query object, which PerformQuery later hands to
                // GetDeviceTypeList.
                newNode.Tag = item;
            }
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QueryTreeCatalogueCtrl));
            this.m_defaultImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_queryTree = new System.Windows.Forms.TreeView();
            this.m_splitter = new System.Windows.Forms.Splitter();
            this.m_queryResultList = new OEMFDTContainer.Controls.Misc.EnhancedListView();
            this.m_columnDevices = new System.Windows.Forms.ColumnHeader();
            this.m_columnDtmVersion = new System.Windows.Forms.ColumnHeader();
            this.m_columnDate = new System.Windows.Forms.ColumnHeader();
            this.m_columnVendor = new System.Windows.Forms.ColumnHeader();
            this.m_columnFdtVersion = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // m_defaultImageList
            // 
            this.m_defaultImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.m_defaultImageList, "m_defaultImageList");
            this.m_defaultImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_queryTree
            // 
            resources.ApplyResources(this.m_queryTree, "m_queryTree");
            this.m_queryTree.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.m_queryTree.HideSelection = false;
            this.m_queryTree.ItemHeight = 16;
            this.m_queryTree.Name = "m_queryTree";
            this.m_queryTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.HandleAfterSelectEventQueryTree);
            // 
            // m_splitter
            // 
            resources.ApplyResources(this.m_splitter, "m_splitter");
            this.m_splitter.Name = "m_splitter";
            this.m_splitter.TabStop = false;
            // 
            // m_queryResultList
            // 
            resources.ApplyResources(this.m_queryResultList, "m_queryResultList");
            this.m_queryResultList.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.m_queryResultList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_columnDevices,
            this.m_columnDtmVersion,
            this.m_columnDate,
            this.m_columnVendor,
            this.m_columnFdtVersion});
            this.m_queryResultList.FullRowSelect = true;
            this.m_queryResultList.GridLines = true;
            this.m_queryResultList.HideSelection = false;
            this.m_queryResultList.LargeImageList = this.m_defaultImageList;
            this.m_queryResultList.MultiSelect = false;
            this.m_queryResultList.Name = "m_queryResultList";
            this.m_queryResultList.SmallImageList = this.m_defaultImageList;
            this.m_queryResultList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_queryResultList.UseCompatibleStateImageBehavior = false;
            this.m_queryResultList.View = System.Windows.Forms.View.Details;
            this.m_queryResultList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.HandleColumnClickEventQueryResultList);
            this.m_queryResultList.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.HandleItemDragEventQueryResultList);
            this.m_queryResultList.SelectedIndexChanged += new System.EventHandler(this.HandleSelectIndexChangedEventQueryResultList);
            this.m_queryResultList.DoubleClick += new System.EventHandler(this.HandleDoubleClickEventQueryResultList);
            // 
            // m_columnDevices
            // 
            resources.ApplyResources(this.m_columnDevices, "m_columnDevices");
            // 
            // m_columnDtmVersion
            // 
            resources.ApplyResources(this.m_columnDtmVersion, "m_columnDtmVersion");
            // 
            // m_columnDate
            // 
            resources.ApplyResources(this.m_columnDate, "m_columnDate");
            // 
            // m_columnVendor
            // 
            resources.ApplyResources(this.m_columnVendor, "m_columnVendor");
            // 
            // m_columnFdtVersion
            // 
            resources.ApplyResources(this.m_columnFdtVersion, "m_columnFdtVersion");
            // 
            // QueryTreeCatalogueCtrl
            // 
            this.Controls.Add(this.m_queryResultList);
            this.Controls.Add(this.m_splitter);
            this.Controls.Add(this.m_queryTree);
            this.Name = "QueryTreeCatalogueCtrl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.HandleLoadEvent);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">The parameter disposing indicates whether the Dispose method is called by a user's code,
        /// or by the runtime from inside the finalizer and should be true if called by a users.</param>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit dispose releases the designer container and the image list it owns;
            // the base class disposes the child controls.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion Designer generated code
    }
}
