namespace OEMFDTContainer.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using Fdt;
    using Cynorix.Dtm;

    using OEMFDTContainer.Runtime;
    using OEMFDTContainer.Runtime.Callbacks;
    using OEMFDTContainer.Runtime.DTMCatalogData;

    /// <summary>
    /// UI control for browsing and selecting DTMs from the DTM Catalogue
    /// </summary>
    public partial class DTMSelectionDialog : Form
    {
        #region Instances Variables

        /// <summary>
        /// Contains the column sort order for each column.
        /// </summary>
        private bool[] _columnSortOrder;

        /// <summary>
        /// Contains the selected DTMs id
        /// </summary>
        private DeviceTypeInfoEntry _selectedDevice;
        #endregion

        #region Constructors

        public DTMSelectionDialog(IDTMCatalog dtmCatalogue)
        {
            this.InitializeComponent();
            // Initialise has to run after InitializeComponent, because it reads the designer's
            // columns and help button. It also has to run before any list is filled, because the
            // initial sort reads _columnSortOrder.
            this.Initialise();

            this.AddCommDtmsToList(dtmCatalogue);

            // set column widths.
            this.SetColumnWidths();

            // Fix the size
            this.MinimumSize = this.Size;
        }

        public DTMSelectionDialog(IDTMCatalog dtmCatalogue, IDTMListItem dtmItem)
        {
            this.InitializeComponent();
            this.Initialise();

            // With no supported protocols the list stays empty and OK stays disabled.
            BusCategory[] suppChannels = dtmItem.DTMTypeInfo.SupportedProtocols;
            if ((suppChannels != null) && (suppChannels.Length > 0))
            {
                this.AddDtmsToList(dtmCatalogue, suppChannels);
            }

            // Fix the size
            this.MinimumSize = this.Size;
        }

        internal DTMSelectionDialog(IDTMCatalog dtmCatalogue, ITopology topology)
        {
            this.InitializeComponent();
            this.Initialise();

            ITopologyNodeCollection rootNodes = topology.RootNodes;
            ArrayList arrayList = new ArrayList();
            // Protocols from every root communication channel are merged; other root node types
            // are skipped. Repeated protocols are harmless because AddDeviceToListView drops
            // duplicate devices. A null SupportedProtocols adds nothing.
            foreach (ITopologyNode treeNode in rootNodes)
            {
                ICommChannelNode commChannelNode = treeNode as ICommChannelNode;
                if (commChannelNode != null)
                {
                    BusCategory[] suppChannels = commChannelNode.SupportedProtocols;
                    if (suppChannels != null)
                    {
                        arrayList.AddRange(suppChannels);
                    }
                }
            }

            if (arrayList.Count > 0)
            {
                BusCategory[] supportedChannels = new BusCategory[arrayList.Count];
                arrayList.CopyTo(supportedChannels, 0);
                this.AddDtmsToList(dtmCatalogue, supportedChannels);
            }

            // Fix the size
            this.MinimumSize = this.Size;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Gets or sets the selected device
        /// </summary>
        public DeviceTypeInfoEntry SelectedDevice
        {
            get
            {
                return _selectedDevice;
            }

            set
            {
                _selectedDevice = value;
            }
        }

        /// <summary>
        /// This hides Form.ShowDialog() and always throws, so callers must use the owner overload.
        /// The hiding only applies through a DTMSelectionDialog reference; a call through a Form
        /// reference reaches the base method.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            string message = NetworkViewControl.LoadString("DTMSelectionDialog_InvalidOperation");
            throw new InvalidOperationException(message);
        }

        public DialogResult ShowDialog(IEnvironmentGui envGui, IWin32Window owner)
        {
            // OK starts enabled only when the list has rows; SelectedIndexChanged then ties it to
            // the selection.
            int itemCount = this.m_dtmListView.Items.Count;
            this.btnOK.Enabled = itemCount != 0;
            // Widths are recomputed here because the constructor taking dtmItem never sets them.
            this.SetColumnWidths();

            return base.ShowDialog(owner);
        }
        #endregion

        #region Event handling methods

        /// <summary>
        /// Handles the Click event of the CancelButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">A <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        private void HandleClickEventCancelClick(object sender, EventArgs eventArgs)
        {
            // Event handlers log exceptions and swallow them, so none reaches the message loop.
            try
            {
                // cancel out.
                this.Close();
            }
            catch (Exception exception)
            {
                UtilityManager.LogEntryPointError(exception, this);
            }
        }

        /// <summary>
        /// Handles the Click event of the HelpButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">A <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        private void HandleClickEventHelpClick(object sender, EventArgs eventArgs)
        {
            this.ShowHelp();
        }

        private void ShowHelp()
        {
            try
            {
                // The help topic is looked up by the form's Name, "DTMSelectionDialog".
                UtilityManager.ShowHelp(this.Name);
            }
            catch (Exception exception)
            {
                UtilityManager.LogEntryPointError(exception, this);
            }
        }

        /// <summary>
        /// Handles the Click event of the OKButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">A <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        private void HandleClickEventOkClick(object sender, EventArgs eventArgs)
        {
            // ok means the selected device is taken from the DTM list and store
            // in the _selectedDevice
            try
            {
                ListView.SelectedListViewItemCollection selectedColl = this.m_dtmListView.SelectedItems;
                // MultiSelect is false, so there is at most one item. HandleLoad selects the top
                // item, and OK is disabled while nothing is selected, so index 0 normally exists.
                ListViewItem selListItem = selectedColl[0];

                this._selectedDevice = (DeviceTypeInfoEntry)selListItem.Tag;
                this.Close();
            }
            catch (Exception exception)
            {
                UtilityManager.LogEntryPointError(exception, this);
            }
        }

        /// <summary>
        /// Handles the HandleColumnClickEvent event of the ListViewNetViewList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">A <see cref="ColumnClickEventArgs"></see> that contains the event data.</param>
        private void HandleColumnClickEventListViewColumnClick(object sender, ColumnClickEventArgs eventArgs)
        {
            try
            {
                int column = eventArgs.Column;
                // The array is sized from Columns.Count in Initialise, so a column index outside
                // it throws and is logged.
                bool sortOrder = this._columnSortOrder[column];

                // Set a custom sorter to sort the list view.
                // Last parameter decides what sort order is used.
                NetworkViewControl.NetworkViewSortOrder customSortOrder = new NetworkViewControl.NetworkViewSortOrder(column, sortOrder);
                this.m_dtmListView.ListViewItemSorter = customSortOrder;

                // negate, so next time it will reverse order.
                this._columnSortOrder[column] = !sortOrder;
            }
            catch (Exception exception)
            {
                UtilityManager.LogEntryPointError(exception, this);
            }
        }

        /// <summary>
        /// Handles the DoubleClick event of the DTM list view.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">A <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        private void HandleDoubleClickEventListViewDoubleClick(object sender, EventArgs eventArgs)
        {
            try
            {
                // Double-click goes through the OK button so both share one path. PerformClick
                // does nothing while the button is disabled.
                this.btnOK.PerformClick();
            }
            catch (Exception exception)
            {
                UtilityManager.LogEntryPointError(exception, this);
            }
        }

        /// <summary>
        /// Handles the Resize event of the dialog.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">A <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        private void HandleResizeEventListViewResize(object sender, EventArgs eventArgs)
        {
            // set column widths.
            try
            {
                this.SetColumnWidths();
            }
            catch (Exception exception)
            {
                UtilityManager.LogEntryPointError(exception, this);
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChangedEvent event of the ListViewDevices control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">A <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        private void HandleSelectedIndexChangedEventListViewSelectedIndexChanged(object sender, EventArgs eventArgs)
        {
            // Make OK button available if an item has been selected.
            try
            {
                int selectedCount = this.m_dtmListView.SelectedItems.Count;
                this.btnOK.Enabled = selectedCount != 0;
            }
            catch (Exception exception)
            {
                UtilityManager.LogEntryPointError(exception, this);
            }
        }

        /// <summary>
        /// Invoked when the user presses F1 on this form.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">A <see cref="HelpEventArgs"/> that contains the event data.</param>
        private void OnHelpRequested(object sender, HelpEventArgs args)
        {
            this.ShowHelp();

            // tells the OS we handled this event.
            args.Handled = true;
        }

        /// <summary>
        /// Handle the onLoad event
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        private void HandleLoad(object sender, EventArgs e)
        {
            // TopItem is the first visible row after the initial sort. Selecting it raises
            // SelectedIndexChanged, which enables OK.
            ListViewItem item = this.m_dtmListView.TopItem;
            if (item != null)
            {
                item.Selected = true;
            }
        }        
        #endregion
       
        #region Private methods

        /// <summary>
        /// Add Dtms of category Communication.
        /// </summary>
        /// <param name="dtmCatalogue">The DTM catalogue to query.</param>
        private void AddCommDtmsToList(IDTMCatalog dtmCatalogue)
        {
            // add the Comm DTMs into the list, using the Protocol type
            // as the sorting directive.
            string dtmCategoryStr = DtmCategory.CommunicationChannel.ToString();
            string dtmQuery = string.Format("Type = '{0}'", dtmCategoryStr);
            DeviceTypeInfoEntry[] list = dtmCatalogue.DeviceTypeQuery(dtmQuery, "Type");

            foreach (DeviceTypeInfoEntry device in list)
            {
                this.AddDeviceToListView(device);
            }

            // Simulating a click on column 0 installs an ascending sort on the first column and
            // flips its flag. The user's first click on that column therefore sorts it descending.
            this.HandleColumnClickEventListViewColumnClick(null, new ColumnClickEventArgs(0));
        }

        /// <summary>
        /// Add the given device to the list view.
        /// </summary>
        /// <param name="deviceInfo">The device to add to the list view.</param>
        private void AddDeviceToListView(DeviceTypeInfoEntry deviceInfo)
        {
            string version = deviceInfo.Version;
            string date = deviceInfo.Date;
            if (!string.IsNullOrEmpty(date))
            {
                // With version "1.2" and date text d, the Version cell shows "1.2 ( d )". Without
                // a date it shows "1.2".
                version = version + " ( " + date + " )";
            }

            // The sub-item order must match the column order (DeviceType, Version, Vendor,
            // FdtVersion) because the sorter is given a column index. Vendor and FdtVersion must
            // be non-null here.
            string[] items = new string[4] { deviceInfo.Name, version, deviceInfo.Vendor.Name, deviceInfo.FdtVersion.ToString() };
            ListViewItem newDevice = new ListViewItem(items);
            newDevice.Tag = deviceInfo;

            // Several protocols or channels can return the same DTM, so fields are concatenated
            // into a key and repeats are dropped. Vendor and Classifications contribute through
            // ToString. The scan is linear per add, quadratic over the whole list.
            string id = deviceInfo.DTMType + deviceInfo.Name + deviceInfo.Version + deviceInfo.Vendor + deviceInfo.Date +
                        deviceInfo.Classifications + deviceInfo.Id;
            foreach (ListViewItem item in this.m_dtmListView.Items)
            {
                DeviceTypeInfoEntry existingDeviceInfo = (DeviceTypeInfoEntry)item.Tag;
                string existingId = existingDeviceInfo.DTMType + existingDeviceInfo.Name + existingDeviceInfo.Version +
                                    existingDeviceInfo.Vendor + existingDeviceInfo.Date + existingDeviceInfo.Classifications +
                                    existingDeviceInfo.Id;
                if (string.Equals(id,existingId))
                {
                    // device is already listed, don't re-list it.
                    return;
                }
            }

            this.m_dtmListView.Items.Add(newDevice);
        }

        /// <summary>
        /// Add Dtms to the list using the given list of communication protocols.
        /// </summary>
        /// <param name="dtmCatalogue">The DTM catalogue to query.</param>
        /// <param name="supportedProtocols">The supported protocols.</param>
        private void AddDtmsToList(IDTMCatalog dtmCatalogue, IEnumerable<BusCategory> supportedProtocols)
        {
            // add the DTMs into the list for each supported protocol.
            foreach (BusCategory protocol in supportedProtocols)
            {
                // Only the protocol id and name carry over into the query; the category type is
                // forced to Unknown, both by the constructor and by the next line.
                BusCategory comProtocol = new BusCategory(protocol.ProtocolId, protocol.ProtocolName, BusCategory.CategoryType.Unknown);
                comProtocol.CommunicationType = BusCategory.CategoryType.Unknown;
                DeviceTypeInfoEntry[] list = dtmCatalogue.DeviceTypeByProtocolQuery(comProtocol);

                foreach (DeviceTypeInfoEntry device in list)
                {
                    this.AddDeviceToListView(device);
                }
            }

            ColumnClickEventArgs args = new ColumnClickEventArgs(0);
            this.HandleColumnClickEventListViewColumnClick(null, args);
        }

        /// <summary>
        /// Initialises the help button, selection and sort order.
        /// </summary>
        private void Initialise()
        {
            // only show help if help file exists
            this.btnHelp.Visible = UtilityManager.IsHelpAvailableForControl(this);

            // set the default state of the function.
            this._selectedDevice = null;

            // initialise the sort order
            int numberOfColumns = this.m_dtmListView.Columns.Count;
            // All flags start true, so the first sort of any column is ascending.
            this._columnSortOrder = new bool[numberOfColumns];
            for (int index = 0; index < numberOfColumns; ++index)
            {
                // true for ascending sort, false for descending,
                this._columnSortOrder[index] = true;
            }
        }

        /// <summary>
        /// Sets the widths of the controls.
        /// </summary>
        private void SetColumnWidths()
        {
            // extract the width
            int listViewWidth = this.m_dtmListView.Width - SystemInformation.FrameBorderSize.Width;

            // get the width as a percentage.
            double widthPerCent = listViewWidth / 100.0;

            // assign columns as a percentage.
            double colOneWidth = widthPerCent * 31.0;
            // The shares 31 + 27 + 23 + 19 add up to 100. For example, a 504 px list with a 4 px
            // frame border gives 500 px and widths of 155, 135, 115 and 95. Each width is rounded
            // on its own, so the total can be off by a pixel or two.
            double colTwoWidth = widthPerCent * 27.0;
            double colThreeWidth = widthPerCent * 23.0;
            double colFourWidth = widthPerCent * 19.0;

            // assign.
            this.DeviceType.Width = (int)Math.Round(colOneWidth);
            // Vendor takes the third share and Version the second, following the column order
            // rather than the order of the variables.
            this.Vendor.Width = (int)Math.Round(colThreeWidth);
            this.Version.Width = (int)Math.Round(colTwoWidth);
            this.FdtVersion.Width = (int)Math.Round(colFourWidth);

            // This runs on every Resize, so the repaint follows each width change.
            this.Refresh();
        }
        #endregion
    }   
}
