using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Controls.Misc;

namespace OEMFDTContainer.Controls
{
	/// <summary>
	/// Displays a dialog for making a Channel selection, given a number of limiting factors such as
	/// different CommunicationsProtocols, established connections etc.
	/// </summary>
    public partial class DTMChannelSelectionDialog : System.Windows.Forms.Form
    {
        private const double CHANNEL_COLUMN_WIDTH_PROPORTION = 0.5;
        private const double PROTOCOL_COLUMN_WIDTH_PROPORTION = 0.5;

        private string m_selectedChannelId;
        private bool[] m_columnSortOrder;
        private System.Windows.Forms.ListView m_channelList;
        private System.Windows.Forms.ColumnHeader channelHeader;
        private System.Windows.Forms.ColumnHeader protocolHeader;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnHelp;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <remarks>Made public for WinForms designer support.</remarks>
        public DTMChannelSelectionDialog()
        {
            this.InitializeInternal();
        }

        /// <summary>
        /// Constructs an instance of the DTMChannelSelectionDialog.
        /// </summary>
        /// <param name="dtmCatalogue">The catalogue of installed DTMs,
        /// used to get a display string for the DTM to which a CommChannel
        /// belongs.</param>
        /// <param name="dtmProxy">The DTM whose CommChannels are to be displayed.</param>
        internal DTMChannelSelectionDialog(IDTMCatalog dtmCatalogue, IDTMProxy dtmProxy)
        {
            this.InitializeInternal();
            this.InitialiseChannelList(dtmCatalogue, dtmProxy, null);
        }

        /// <summary>
        /// Cancel the dialog.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs eventArgs)
        {
            try
            {
                this.Close();
            }
            catch (Exception exception)
            {
                UtilityManager.LogEntryPointError(exception, this);
            }
        }

        /// <summary>
        /// Shows help for this dialog.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs eventArgs)
        {
            this.ShowHelp();
        }

        /// <summary>
        /// Shows help for this dialog.
        /// </summary>
        private void ShowHelp()
        {
            try
            {
                UtilityManager.ShowHelp(this.Name);
            }
            catch (Exception exception)
            {
                UtilityManager.LogEntryPointError(exception, this);
            }
        }

        /// <summary>
        /// Accepts the selected channel and closes the dialog.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs eventArgs)
        {
            try
            {
                ListView.SelectedListViewItemCollection selItems = this.m_channelList.SelectedItems;
                ListViewItem item = selItems[0];
                this.SetChannelIDAndClose(item);
            }
            catch (Exception exception)
            {
                UtilityManager.LogEntryPointError(exception, this);
            }
        }

        /// <summary>
        /// Called when the column headers are clicked.
        /// </summary>
        private void channelList_ColumnClick(object sender, ColumnClickEventArgs eventArgs)
        {
            try
            {
                // Sort by the clicked column and toggle the sort order.
                int column = eventArgs.Column;
                bool sortOrder = this.m_columnSortOrder[column];
                NetworkViewControl.NetworkViewSortOrder comparer = new NetworkViewControl.NetworkViewSortOrder(column, sortOrder);
                this.m_channelList.ListViewItemSorter = comparer;

                // Note the change in sort order for next time.
                this.m_columnSortOrder[column] = !sortOrder;
            }
            catch (Exception exception)
            {
                UtilityManager.LogEntryPointError(exception, this);
            }
        }

        /// <summary>
        /// Called when a channel item is double-clicked.
        /// </summary>
        private void channelList_DoubleClick(object sender, EventArgs eventArgs)
        {
            try
            {
                this.btnOK.PerformClick();
            }
            catch (Exception exception)
            {
                UtilityManager.LogEntryPointError(exception, this);
            }
        }

        /// <summary>
        /// Called when the size of the list view has changed.
        /// </summary>
        private void channelList_Resize(object sender, EventArgs eventArgs)
        {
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
        /// Sets the OK button enabled state based on whether items are selected in the channel list view.
        /// </summary>
        private void channelList_SelectedIndexChanged(object sender, EventArgs eventArgs)
        {
            try
            {
                int numberOfSelectedItems = this.m_channelList.SelectedItems.Count;
                this.btnOK.Enabled = (0 != numberOfSelectedItems);
            }
            catch (Exception exception)
            {
                UtilityManager.LogEntryPointError(exception, this);
            }
        }

        /// <summary>
        /// Called when a help request is received (for the dialog).
        /// </summary>
        private void OnHelpRequested(object sender, HelpEventArgs args)
        {
            this.ShowHelp();
            args.Handled = true; // prevent calling HelpRequested again
        }
        /// <summary>
        /// Gets the ChannelID of the CommChannel selected by the user.
        /// </summary>
        /// <remarks>The ChannelID is null if, after calling ShowDialog,
        /// the user aborts the dialog or if no CommChannel matches
        /// the factors used to limit the CommChannel selection list.</remarks>
        public string SelectedChannelId
        {
            get { return this.m_selectedChannelId; }
        }

        /// <summary>
        /// Displays a DTMChannelSelectionDialog as a modal dialog.
        /// </summary>
        /// <param name="owner">The window that owns the modal dialog.</param>
        /// <param name="dtmCatalogue">The current DTM catalogue.</param>
        /// <param name="dtmProxy">The current DTM proxy.</param>
        /// <param name="required">The protocols (if any) to be supported by the CommChannel to be selected.</param>
        /// <returns>The DialogResult.
        /// <br></br>OK if a CommChannel is selected by the user.
        /// <br></br>Cancel if no CommChannel is selected by the user.
        /// <br></br>None if the list of matching CommChannels is empty.</returns>
        public DialogResult ShowDialog(Control owner, IDTMCatalog dtmCatalogue, IDTMProxy dtmProxy, Fdt.BusCategory[] required)
        {
            int numberOfMatchingChannels = this.InitialiseChannelList(dtmCatalogue, dtmProxy, required);
            if (0 == numberOfMatchingChannels)
            {
                // Return without displaying the modal dialog.
                this.DialogResult = DialogResult.None;
                this.Close();
            }
            else if (1 == numberOfMatchingChannels)
            {
                // Return without displaying the modal dialog.
                this.SetChannelIDAndClose(this.m_channelList.Items[0]);
            }
            else
            {
                return base.ShowDialog(owner);
            }

            return this.DialogResult;
        }

        /// <summary>
        /// Called when the OK button is clicked or when a channel in the list is double-clicked
        /// to determine the KeyId of the selected CommChannel and to close the dialog.
        /// </summary>
        private void SetChannelIDAndClose(ListViewItem item)
        {
            string channelId = item.Tag.ToString();
            this.m_selectedChannelId = channelId;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Initialises the dialog settings.
        /// </summary>
        private void InitializeInternal()
        {
            this.InitializeComponent();

            // Initialise the class by:
            // o making the help button visible/invisible as appropriate;
            // o setting the sort order of all columns to ascending;
            // o setting column sizes appropriate to the visible columns.
            this.m_selectedChannelId = null;
            this.btnHelp.Visible = UtilityManager.IsHelpAvailableForControl(this);
            int numberOfColumns = this.m_channelList.Columns.Count;
            this.m_columnSortOrder = new bool[numberOfColumns];
            for (int i = 0; i < numberOfColumns; i++)
            {
                this.m_columnSortOrder[i] = true;
            }

            this.SetColumnWidths();

            this.MinimumSize = this.Size;
        }

        /// <summary>
        /// Initialises the list of channels on this dialog by adding
        /// all of the channels provided by a given DTM.
        /// </summary>
        /// <param name="dtmCatalogue">Identifies the DTM catalogue for numbering the Channels.</param>
        /// <param name="dtmProxy">Identifies the DTM for offering the Channels.</param>
        /// <param name="requiredProtocols">An array (or null) of the protocols that the CommChannels returned must support.</param>
        /// <returns>The number of items added.</returns>
        private int InitialiseChannelList(
            IDTMCatalog dtmCatalogue,
            IDTMProxy dtmProxy,
            Fdt.BusCategory[] requiredProtocols)
        {
            ICommChannelProxyList channels = dtmProxy.CommChannels;
            foreach (ICommChannelProxy channel in channels)
            {
                // Filter the protocols that the channel supports to just provide the required ones.
                Fdt.BusCategory[] supportedProtocols = channel.SupportedProtocols;

                if ((null != requiredProtocols)
                    && (0 != requiredProtocols.Length))
                {
                    IList mySupportedProtocols = new ArrayList();

                    foreach (Fdt.BusCategory supportedProtocol in supportedProtocols)
                    {
                        Guid protocolId = supportedProtocol.ProtocolId;
                        if (requiredProtocols.Any(requiredProtocol => requiredProtocol.ProtocolId.Equals(protocolId)))
                        {
                            mySupportedProtocols.Add(supportedProtocol);
                        }
                    }

                    supportedProtocols = new Fdt.BusCategory[mySupportedProtocols.Count];
                    mySupportedProtocols.CopyTo(supportedProtocols, 0);
                }

                if (0 != supportedProtocols.Length)
                {
                    string protocolString = ProtocolHelper.FormatProtocolList(dtmCatalogue, supportedProtocols);
                    string channelId = channel.ChannelID;
                    string channelLabel = channel.ChannelLabel;
                    string[] itemValues = { channelLabel, protocolString };
                    ListViewItem item = new ListViewItem(itemValues);
                    item.Tag = channelId;
                    this.m_channelList.Items.Add(item);
                }
            }

            // Sort the list by column 0, in ascending order, with no displayed change.
            ColumnClickEventArgs args = new ColumnClickEventArgs(0);
            this.channelList_ColumnClick(null, args);

            // Ensure the first item is selected and visible.
            ListViewItem topItem = this.m_channelList.TopItem;
            if (null != topItem)
            {
                topItem.Selected = true;
            }

            return this.m_channelList.Items.Count;
        }

        /// <summary>
        /// Sets the widths of the columns in the list pane.
        /// </summary>
        private void SetColumnWidths()
        {
            int listWidth = this.m_channelList.Width;
            double channelWidth = listWidth * CHANNEL_COLUMN_WIDTH_PROPORTION;
            double protocolWidth = listWidth * PROTOCOL_COLUMN_WIDTH_PROPORTION;
            int frameBorderWidth = SystemInformation.FrameBorderSize.Width;

            int newWidth = (int)Math.Round(channelWidth);
            this.channelHeader.Width = newWidth;
            newWidth = (int)Math.Round(protocolWidth) - frameBorderWidth;
            this.protocolHeader.Width = newWidth;
            this.Refresh();
        }


		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DTMChannelSelectionDialog));
            this.m_channelList = new System.Windows.Forms.ListView();
            this.channelHeader = new System.Windows.Forms.ColumnHeader();
            this.protocolHeader = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_channelList
            // 
            resources.ApplyResources(this.m_channelList, "m_channelList");
            this.m_channelList.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.m_channelList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.channelHeader,
            this.protocolHeader});
            this.m_channelList.FullRowSelect = true;
            this.m_channelList.HideSelection = false;
            this.m_channelList.MultiSelect = false;
            this.m_channelList.Name = "m_channelList";
            this.m_channelList.UseCompatibleStateImageBehavior = false;
            this.m_channelList.View = System.Windows.Forms.View.Details;
            this.m_channelList.Resize += new System.EventHandler(this.channelList_Resize);
            this.m_channelList.SelectedIndexChanged += new System.EventHandler(this.channelList_SelectedIndexChanged);
            this.m_channelList.DoubleClick += new System.EventHandler(this.channelList_DoubleClick);
            this.m_channelList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.channelList_ColumnClick);
            // 
            // channelHeader
            // 
            resources.ApplyResources(this.channelHeader, "channelHeader");
            // 
            // protocolHeader
            // 
            resources.ApplyResources(this.protocolHeader, "protocolHeader");
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // DTMChannelSelectionDialog
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Dialog;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_channelList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DTMChannelSelectionDialog";
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
    }
}
