/*
 * Shows a modal tabbed dialog with the properties of one device and its DTM, and lets the user
 * edit free-text notes kept on a DTM list item. The caller builds the dialog, optionally with a
 * DTM list item, then calls ShowDialog with a DeviceProperties object. ShowDialog runs one
 * initializer per tab page: each fills its controls and adds or removes its page depending on
 * whether the data exists. The OK button writes the notes text back into the item's custom
 * attributes under the key in NOTES, while Close discards it. Help comes either from the form's
 * own help (the Help button or F1) or from HelpInfo entries listed on the documentation page.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace OEMFDTContainer.Controls
{
    /// <summary>
    /// Device properties information dialog implementation.
    /// </summary>
    internal class DevicePropertiesDialog : Form
    {
        #region Labels
        /// <summary>
        /// label for Device Version property.
        /// </summary>
        private Label lblDeviceVersion;

        /// <summary>
        /// label for Device Date property.
        /// </summary>
        private Label lblDeviceDate;

        /// <summary>
        /// label for Device Vendor property.
        /// </summary>
        private Label lblDeviceVendor;

        /// <summary>
        /// label for DTM Vendor Name property.
        /// </summary>
        private Label lblDtmVendor;

        /// <summary>
        /// label for DTM Name property.
        /// </summary>
        private Label lblDtmName;

        /// <summary>
        /// label for DTM Fdt Version property.
        /// </summary>
        private Label lblDtmFDTVersion;

        /// <summary>
        /// label for DTM Date property.
        /// </summary>
        private Label lblDtmDate;

        /// <summary>
        /// label for DTM Version property.
        /// </summary>
        private Label lblDtmVersion;
        #endregion Labels

        /// <summary>
        /// current DTM list item
        /// </summary>
        private OEMFDTContainer.Runtime.IDTMListItem m_dtmItem;

        /// <summary>
        /// Custom attribute key under which DtmNotes reads and writes the notes text on the DTM
        /// list item.
        /// </summary>
        private const string NOTES = "Notes";
        #region Members

        /// <summary>
        /// Tab control holding the information pages.
        /// </summary>
        private TabControl dtmInfoTabControl;

        /// <summary>
        /// Device Page.
        /// </summary>
        private TabPage deviceInfoPage;

        /// <summary>
        /// Device type.
        /// </summary>
        private Label lblDeviceTypeValue;

        /// <summary>
        /// Device type.
        /// </summary>
        private Label lblDeviceType;

        /// <summary>
        /// value label for deviceVendor property.
        /// </summary>
        private Label lblDeviceVendorValue;


        /// <summary>
        /// value label for deviceDate property.
        /// </summary>
        private Label lblDeviceDateValue;

        /// <summary>
        /// value label for deviceVersion property.
        /// </summary>
        private Label lblDeviceVersionValue;

        /// <summary>
        /// value label for deviceName property.
        /// </summary>
        private Label lblDeviceNameValue;

        /// <summary>
        /// Devices details label.
        /// </summary>
        private Label lblDeviceName;

        /// <summary>
        /// DTM Information page.
        /// </summary>
        private TabPage dtmInfoPage;

        /// <summary>
        /// DTM fdt version.
        /// </summary>
        private Label lblDtmFDTVersionValue;

        /// <summary>
        /// value label for dtmVendor property.
        /// </summary>
        private Label lblDtmVendorValue;

        /// <summary>
        /// value label for dtmDate property.
        /// </summary>
        private Label lblDtmDateValue;

        /// <summary>
        /// value label for dtmVersion property.
        /// </summary>
        private Label lblDtmVersionValue;

        /// <summary>
        /// value label for dtmName property.
        /// </summary>
        private Label lblDtmNameValue;

        /// <summary>
        /// Documentation page
        /// </summary>
        private TabPage documentationPage;

        /// <summary>
        /// List box for documentation.
        /// </summary>
        private ListView listBoxHelp;

        /// <summary>
        /// Documentation column header.
        /// </summary>
        private ColumnHeader columnHeaderDocu;

        /// <summary>
        /// Show help button.
        /// </summary>
        private Button btnShowHelp;

        /// <summary>
        /// notes page
        /// </summary>
        private TabPage notesPage;

        /// <summary>
        /// text box for notes
        /// </summary>
        private TextBox textNotes;

        /// <summary>
        /// OK push button.
        /// </summary>
        private Button btnOK;

        /// <summary>
        /// Help push button.
        /// </summary>
        private Button btnHelp;

        /// <summary>
        /// Close push button.
        /// </summary>
        private Button btnClose;

        #endregion Members

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Tab page shown only when DeviceProperties.DeviceInformation is non-empty; see
        /// InitializeDeviceTypeInformationPage.
        /// </summary>
        private TabPage deviceTypeInformationPage;
        /// <summary>
        /// Despite its lbl prefix this is a read-only RichTextBox that holds the device information
        /// text.
        /// </summary>
        private RichTextBox lblDeviceTypeInformation;

        /// <summary>
        /// Builds the dialog with no DTM list item, so the notes page is removed and DtmNotes reads
        /// as empty and ignores writes.
        /// </summary>
        internal DevicePropertiesDialog()
            : this(null)
        {
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dtmItem">current DTM list item</param>
        internal DevicePropertiesDialog(OEMFDTContainer.Runtime.IDTMListItem dtmItem)
        {
            // Must run first: every control field is null until InitializeComponent creates it,
            // and the form's size comes from the resources applied there.
            InitializeComponent();
            // Taken after the resources set the designed size, so the sizable window can't be
            // shrunk below its layout.
            MinimumSize = Size;

            m_dtmItem = dtmItem;

            // The Help button is hidden when UtilityManager reports no help for this form; F1
            // still reaches OnHelpRequested.
            btnHelp.Visible = UtilityManager.IsHelpAvailableForControl(this);
        }

        /// <summary>
        /// Fills every page from deviceProperties and shows the form modally; deviceProperties must
        /// not be null, as every initializer reads from it. When readOnly is true the OK button and
        /// notes box are disabled, so notes can't be saved.
        /// </summary>
        internal void ShowDialog(bool readOnly, DeviceProperties deviceProperties, IWin32Window owner, string caption)
        {
            // Each initializer may remove its page or add it back; TabPageCollection.Add appends,
            // so a page that was removed and re-added moves to the end of the tab order.
            InitializeDtmInfoPage(deviceProperties);
            InitializeDeviceInfoPage(deviceProperties);
            InitializeDeviceTypeInformationPage(deviceProperties);
            InitializeDocumentationPage(deviceProperties);
            InitializeNotesPage(readOnly);

            // The caption from the caller replaces the title set by the resources.
            Text = caption;
            Icon = deviceProperties.DeviceIcon;

            // Done after the initializers so the device page is selected whatever pages were added
            // or removed.
            dtmInfoTabControl.SelectedTab = deviceInfoPage;

            // If we are opening this dialog to show information for the master device
            // the OK button needs to be disabled
            btnOK.Enabled = !readOnly;

            // show the form as modal.
            ShowDialog(owner);
        }

        /// <summary>
        /// Adds the page with the device information text when there is any, otherwise removes it;
        /// a null or empty string both count as no information.
        /// </summary>
        private void InitializeDeviceTypeInformationPage(DeviceProperties deviceProperties)
        {
            TabControl.TabPageCollection tabPages = dtmInfoTabControl.TabPages;
            TabPage deviceTypeInfoTabpage = deviceTypeInformationPage;
            // The Contains checks make this safe to run on each ShowDialog call without adding a
            // page twice or removing a missing one.
            if (string.IsNullOrEmpty(deviceProperties.DeviceInformation))
            {
                if (tabPages.Contains(deviceTypeInfoTabpage))
                {
                    tabPages.Remove(deviceTypeInfoTabpage);
                }
            }
            else
            {
                lblDeviceTypeInformation.Text = deviceProperties.DeviceInformation;
                if (!tabPages.Contains(deviceTypeInfoTabpage))
                {
                    tabPages.Add(deviceTypeInfoTabpage);
                }
            }
        }


        /// <summary>
        /// Help button event handler.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="eventArgs">event parameters</param>
        private void HandleBtnHelpClick(object sender, System.EventArgs eventArgs)
        {
            ShowHelp();
        }

        /// <summary>
        /// Shows the help for this form by its Name, "DevicePropertiesDialog".
        /// </summary>
        private void ShowHelp()
        {
            try
            {
                UtilityManager.ShowHelp(Name);

            }
            catch (System.Exception e)
            {
                // Any exception from the help call is logged here instead of escaping the click or
                // F1 handler.
                UtilityManager.LogEntryPointError(e, this);
            }          
        }
        /// <summary>
        /// Handler for show help button.
        /// </summary>
        /// <param name="sender">Object raising the event</param>
        /// <param name="e">Event args for the event</param>
        private void HandleBtnShowHelpClick(object sender, System.EventArgs e)
        {
            // MultiSelect is false, so at most one row is selected; with none selected the click
            // does nothing.
            if (listBoxHelp.SelectedItems.Count > 0)
            {
                // Tag holds the HelpInfo stored by InitializeDocumentationPage; the as cast yields
                // null for any other tag, which is skipped.
                OEMFDTContainer.Runtime.HelpInfo info = listBoxHelp.SelectedItems[0].Tag as OEMFDTContainer.Runtime.HelpInfo;
                if (info != null)
                {
                    info.Run();
                }
            }
        }

        /// <summary>
        /// Handler for OK button.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event parameters</param>
        private void HandleBtnOkClick(object sender, System.EventArgs e)
        {
            //
            // copy back NOTES
            //
            this.DtmNotes = textNotes.Text;
        }

        /// <summary>
        /// synchronize listview columns when resizing the listview
        /// </summary>
        private void OnDocumentationListViewSizeChanged(object sender, System.EventArgs e)
        {
            // The list has one column and no header, so the column is stretched to the client
            // width to fill the row.
            listBoxHelp.Columns[0].Width = listBoxHelp.ClientSize.Width;
        }

        /// <summary>
        /// Handles F1 on the form by showing the form's help.
        /// </summary>
        private void OnHelpRequested(object sender, HelpEventArgs args)
        {
            ShowHelp();
            // Marks the request as handled so it is not passed on for further processing.
            args.Handled = true;
        }

        /// <summary>
        /// initialize the Device information page
        /// </summary>
        /// <param name="deviceProperties">FDT device properties</param>
        private void InitializeDeviceInfoPage(DeviceProperties deviceProperties)
        {
            // initialize all info from device
            lblDeviceDateValue.Text = deviceProperties.DeviceDate;
            // The text values are copied as given; only the date row can be hidden.
            lblDeviceNameValue.Text = deviceProperties.DeviceName;
            lblDeviceVendorValue.Text = deviceProperties.DeviceVendor;
            lblDeviceVersionValue.Text = deviceProperties.DeviceVersion;
            lblDeviceTypeValue.Text = deviceProperties.DeviceClassification;

            // Device Date is not avaialable in FDT 2.x
            string version = deviceProperties.FdtVersion;
            // The date row shows only for a known version not starting with "2": "1.2" shows it,
            // "2.0" hides it, and a null version hides it too.
            bool showDeviceDate = (version != null) && !version.StartsWith("2");
            lblDeviceDate.Visible = showDeviceDate;
            lblDeviceDateValue.Visible = showDeviceDate;

            // init tab caption
            string key = deviceProperties.IsBtm ? "Properties_Block" : "Properties_Device";
            // A block (IsBtm) gets the tab caption from the "Properties_Block" string, any other
            // device from "Properties_Device".
            deviceInfoPage.Text = UtilityManager.LoadString(key);

        }


        /// <summary>
        /// Initializes the Documentation tab
        /// </summary>
        private void InitializeDocumentationPage(DeviceProperties deviceProperties)
        {

            // Help counts as available only for a non-null, non-empty array, so an empty array is
            // handled like a missing one.
            bool hasHelp = (deviceProperties.AvailableHelp != null) && (deviceProperties.AvailableHelp.Length != 0);
            TabControl.TabPageCollection tabPages = dtmInfoTabControl.TabPages;
            TabPage helpTabPage = this.documentationPage;

            // the "View" button is enabled if there is at least one Help item
            this.btnShowHelp.Enabled = hasHelp;

            if (hasHelp)
            {
                // set up the listbox
                OnDocumentationListViewSizeChanged(this, null);
                // Cleared before filling so a second ShowDialog call does not keep rows from the
                // first.
                this.listBoxHelp.Items.Clear();

                // Each HelpInfo becomes one row, so a non-empty array leaves at least one row for
                // the selection below.
                foreach (OEMFDTContainer.Runtime.HelpInfo info in deviceProperties.AvailableHelp)
                {
                    // Only one column exists, so the item text is what shows; the subitem copy is
                    // not displayed in Details view.
                    ListViewItem item = new ListViewItem(info.ToString());
                    item.SubItems.Add(info.ToString());
                    item.Tag = info;
                    this.listBoxHelp.Items.Add(item);
                }

                // select and focus the first line of the listbox
                this.listBoxHelp.Items[0].Selected = true;
                // Gives the list focus so the selected row can be opened with the View button
                // straight away.
                this.listBoxHelp.Select();

                // be sure the tab page is visible
                if (!tabPages.Contains(helpTabPage))
                {
                    tabPages.Add(helpTabPage);
                }
            }
            else
            {
                // be sure the tab page is hidden
                if (tabPages.Contains(helpTabPage))
                {
                    tabPages.Remove(helpTabPage);
                }
            }
        }


        /// <summary>
        /// initialize the DTM information page
        /// </summary>
        /// <param name="deviceProperties">FDT device properties</param>
        private void InitializeDtmInfoPage(DeviceProperties deviceProperties)
        {
            TabControl.TabPageCollection tabPages = dtmInfoTabControl.TabPages;

            // A null FdtVersion means no DTM data, and then the whole DTM page is removed.
            if (deviceProperties.FdtVersion != null)
            {
                lblDtmFDTVersionValue.Text = deviceProperties.FdtVersion;
                lblDtmDateValue.Text = deviceProperties.DtmDate;
                lblDtmNameValue.Text = deviceProperties.DtmName;
                lblDtmVendorValue.Text = deviceProperties.DtmVendor;
                lblDtmVersionValue.Text = deviceProperties.DtmVersion;

                // DTM Date is not avaialable in FDT 2.x
                bool showDtmDate = !deviceProperties.FdtVersion.StartsWith("2");
                // Same rule as on the device page: versions starting with "2" hide the date row,
                // e.g. "2.0" hides it and "1.2" shows it.
                lblDtmDate.Visible = showDtmDate;
                lblDtmDateValue.Visible = showDtmDate;

                // be sure the tab page dtmInfoPage is visible
                if (!tabPages.Contains(dtmInfoPage))
                {
                    tabPages.Add(dtmInfoPage);
                }
            }
            else
            {
                // be sure the tab page dtmInfoPage is hidden
                if (tabPages.Contains(dtmInfoPage))
                {
                    tabPages.Remove(dtmInfoPage);
                }
            }
        }


        /// <summary>
        /// initialize the notes page
        /// </summary>
        private void InitializeNotesPage(bool readOnly)
        {
            // The notes page exists only when a DTM list item was passed to the constructor.
            TabControl.TabPageCollection tabPages = dtmInfoTabControl.TabPages;
            TabPage notesTabPage = this.notesPage;

            // hide notes page if there is no DTM to get notes
            if (m_dtmItem != null)
            {
                // be sure the tab page is visible
                if (!tabPages.Contains(notesTabPage))
                {
                    tabPages.Add(notesTabPage);
                }

                //
                // init control for notes
                //
                this.textNotes.Text = this.DtmNotes;

                // Read-only mode disables the box; with OK disabled too, edited text would be
                // discarded anyway.
                this.textNotes.Enabled = !readOnly;
            }
            else
            {
                // be sure the tab page is hidden
                if (tabPages.Contains(notesTabPage))
                {
                    tabPages.Remove(notesTabPage);
                }

            }
        }

        /// <summary>
        /// Reads and writes the notes text in the list item's custom attributes under the NOTES
        /// key; without a list item it reads as empty and ignores writes.
        /// </summary>
        private string DtmNotes
        {
            get
            {
                // Guards the parameterless constructor's case, where m_dtmItem is null.
                if (null == m_dtmItem)
                    return string.Empty;

                OEMFDTContainer.Runtime.ICustomAttributes attribs = m_dtmItem.CustomAttributes;
                // A missing attribute reads as an empty string, so the notes box never gets null.
                if (attribs.Exists(NOTES))
                    return attribs[NOTES];
                return string.Empty;
            }

            set
            {
                if (null == m_dtmItem)
                    return;

                OEMFDTContainer.Runtime.ICustomAttributes attribs = m_dtmItem.CustomAttributes;
                // An existing entry is overwritten; otherwise a new one is added, so the key is
                // never added twice.
                if (attribs.Exists(NOTES))
                    attribs[NOTES] = value;
                else
                    attribs.Add(NOTES, value, true);
            }
        }



        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DevicePropertiesDialog));
            this.dtmInfoTabControl = new TabControl();
            this.deviceInfoPage = new TabPage();
            this.lblDeviceTypeValue = new Label();
            this.lblDeviceType = new Label();
            this.lblDeviceVendorValue = new Label();
            this.lblDeviceVendor = new Label();
            this.lblDeviceDateValue = new Label();
            this.lblDeviceDate = new Label();
            this.lblDeviceVersionValue = new Label();
            this.lblDeviceVersion = new Label();
            this.lblDeviceNameValue = new Label();
            this.lblDeviceName = new Label();
            this.deviceTypeInformationPage = new System.Windows.Forms.TabPage();
            this.lblDeviceTypeInformation = new System.Windows.Forms.RichTextBox();
            this.dtmInfoPage = new TabPage();
            this.lblDtmFDTVersion = new Label();
            this.lblDtmFDTVersionValue = new Label();
            this.lblDtmVendorValue = new Label();
            this.lblDtmVendor = new Label();
            this.lblDtmDateValue = new Label();
            this.lblDtmDate = new Label();
            this.lblDtmVersionValue = new Label();
            this.lblDtmVersion = new Label();
            this.lblDtmNameValue = new Label();
            this.lblDtmName = new Label();
            this.documentationPage = new TabPage();
            this.listBoxHelp = new ListView();
            this.columnHeaderDocu = new ColumnHeader();
            this.btnShowHelp = new Button();
            this.notesPage = new TabPage();
            this.textNotes = new TextBox();
            this.btnOK = new Button();
            this.btnHelp = new Button();
            this.btnClose = new Button();
            this.dtmInfoTabControl.SuspendLayout();
            this.deviceInfoPage.SuspendLayout();
            this.deviceTypeInformationPage.SuspendLayout();
            this.dtmInfoPage.SuspendLayout();
            this.documentationPage.SuspendLayout();
            this.notesPage.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.dtmInfoTabControl, "dtmInfoTabControl");
            this.dtmInfoTabControl.AccessibleRole = AccessibleRole.PageTabList;
            this.dtmInfoTabControl.Controls.Add(this.deviceInfoPage);
            this.dtmInfoTabControl.Controls.Add(this.deviceTypeInformationPage);
            this.dtmInfoTabControl.Controls.Add(this.dtmInfoPage);
            this.dtmInfoTabControl.Controls.Add(this.documentationPage);
            this.dtmInfoTabControl.Controls.Add(this.notesPage);
            this.dtmInfoTabControl.Name = "dtmInfoTabControl";
            this.dtmInfoTabControl.SelectedIndex = 0;
            // 
            // deviceInfoPage
            // 
            resources.ApplyResources(this.deviceInfoPage, "deviceInfoPage");
            this.deviceInfoPage.AccessibleRole = AccessibleRole.PageTab;
            this.deviceInfoPage.Controls.Add(this.lblDeviceTypeValue);
            this.deviceInfoPage.Controls.Add(this.lblDeviceType);
            this.deviceInfoPage.Controls.Add(this.lblDeviceVendorValue);
            this.deviceInfoPage.Controls.Add(this.lblDeviceVendor);
            this.deviceInfoPage.Controls.Add(this.lblDeviceDateValue);
            this.deviceInfoPage.Controls.Add(this.lblDeviceDate);
            this.deviceInfoPage.Controls.Add(this.lblDeviceVersionValue);
            this.deviceInfoPage.Controls.Add(this.lblDeviceVersion);
            this.deviceInfoPage.Controls.Add(this.lblDeviceNameValue);
            this.deviceInfoPage.Controls.Add(this.lblDeviceName);
            this.deviceInfoPage.Name = "deviceInfoPage";
            // 
            // lblDeviceTypeValue
            // 
            resources.ApplyResources(this.lblDeviceTypeValue, "lblDeviceTypeValue");
            this.lblDeviceTypeValue.AccessibleRole = AccessibleRole.Text;
            this.lblDeviceTypeValue.BorderStyle = BorderStyle.Fixed3D;
            this.lblDeviceTypeValue.FlatStyle = FlatStyle.System;
            this.lblDeviceTypeValue.Name = "lblDeviceTypeValue";
            this.lblDeviceTypeValue.UseMnemonic = false;
            // 
            // lblDeviceType
            // 
            this.lblDeviceType.FlatStyle = FlatStyle.System;
            resources.ApplyResources(this.lblDeviceType, "lblDeviceType");
            this.lblDeviceType.Name = "lblDeviceType";
            // 
            // lblDeviceVendorValue
            // 
            resources.ApplyResources(this.lblDeviceVendorValue, "lblDeviceVendorValue");
            this.lblDeviceVendorValue.AccessibleRole = AccessibleRole.Text;
            this.lblDeviceVendorValue.BorderStyle = BorderStyle.Fixed3D;
            this.lblDeviceVendorValue.FlatStyle = FlatStyle.System;
            this.lblDeviceVendorValue.Name = "lblDeviceVendorValue";
            this.lblDeviceVendorValue.UseMnemonic = false;
            // 
            // lblDeviceVendor
            // 
            this.lblDeviceVendor.FlatStyle = FlatStyle.System;
            resources.ApplyResources(this.lblDeviceVendor, "lblDeviceVendor");
            this.lblDeviceVendor.Name = "lblDeviceVendor";
            // 
            // lblDeviceDateValue
            // 
            resources.ApplyResources(this.lblDeviceDateValue, "lblDeviceDateValue");
            this.lblDeviceDateValue.AccessibleRole = AccessibleRole.Text;
            this.lblDeviceDateValue.BorderStyle = BorderStyle.Fixed3D;
            this.lblDeviceDateValue.FlatStyle = FlatStyle.System;
            this.lblDeviceDateValue.Name = "lblDeviceDateValue";
            this.lblDeviceDateValue.UseMnemonic = false;
            // 
            // lblDeviceDate
            // 
            this.lblDeviceDate.FlatStyle = FlatStyle.System;
            resources.ApplyResources(this.lblDeviceDate, "lblDeviceDate");
            this.lblDeviceDate.Name = "lblDeviceDate";
            // 
            // lblDeviceVersionValue
            //
            resources.ApplyResources(this.lblDeviceVersionValue, "lblDeviceVersionValue");
            this.lblDeviceVersionValue.AccessibleRole = AccessibleRole.Text;
            this.lblDeviceVersionValue.BorderStyle = BorderStyle.Fixed3D;
            this.lblDeviceVersionValue.FlatStyle = FlatStyle.System;
            this.lblDeviceVersionValue.Name = "lblDeviceVersionValue";
            this.lblDeviceVersionValue.UseMnemonic = false;
            //
            // lblDeviceVersion
            //
            this.lblDeviceVersion.FlatStyle = FlatStyle.System;
            resources.ApplyResources(this.lblDeviceVersion, "lblDeviceVersion");
            this.lblDeviceVersion.Name = "lblDeviceVersion";
            // 
            // lblDeviceNameValue
            // 
            resources.ApplyResources(this.lblDeviceNameValue, "lblDeviceNameValue");
            this.lblDeviceNameValue.AccessibleRole = AccessibleRole.Text;
            this.lblDeviceNameValue.BorderStyle = BorderStyle.Fixed3D;
            this.lblDeviceNameValue.FlatStyle = FlatStyle.System;
            this.lblDeviceNameValue.Name = "lblDeviceNameValue";
            this.lblDeviceNameValue.UseMnemonic = false;
            //
            // lblDeviceName
            //
            this.lblDeviceName.FlatStyle = FlatStyle.System;
            resources.ApplyResources(this.lblDeviceName, "lblDeviceName");
            this.lblDeviceName.Name = "lblDeviceName";
            // 
            // deviceTypeInformationPage
            // 
            resources.ApplyResources(this.deviceTypeInformationPage, "deviceTypeInformationPage");
            this.deviceTypeInformationPage.AccessibleRole = AccessibleRole.PageTab;
            this.deviceTypeInformationPage.BackColor = System.Drawing.SystemColors.Control;
            this.deviceTypeInformationPage.Controls.Add(this.lblDeviceTypeInformation);
            this.deviceTypeInformationPage.Name = "deviceTypeInformationPage";
            // 
            // lblDeviceTypeInformation
            // 
            resources.ApplyResources(this.lblDeviceTypeInformation, "lblDeviceTypeInformation");
            this.lblDeviceTypeInformation.AccessibleRole = AccessibleRole.Text;
            this.lblDeviceTypeInformation.BackColor = System.Drawing.SystemColors.Control;
            this.lblDeviceTypeInformation.Name = "lblDeviceTypeInformation";
            this.lblDeviceTypeInformation.ReadOnly = true;
            
            // 
            // dtmInfoPage
            // 
            resources.ApplyResources(this.dtmInfoPage, "dtmInfoPage");
            this.dtmInfoPage.AccessibleRole = AccessibleRole.PageTab;
            this.dtmInfoPage.Controls.Add(this.lblDtmFDTVersion);
            this.dtmInfoPage.Controls.Add(this.lblDtmFDTVersionValue);
            this.dtmInfoPage.Controls.Add(this.lblDtmVendorValue);
            this.dtmInfoPage.Controls.Add(this.lblDtmVendor);
            this.dtmInfoPage.Controls.Add(this.lblDtmDateValue);
            this.dtmInfoPage.Controls.Add(this.lblDtmDate);
            this.dtmInfoPage.Controls.Add(this.lblDtmVersionValue);
            this.dtmInfoPage.Controls.Add(this.lblDtmVersion);
            this.dtmInfoPage.Controls.Add(this.lblDtmNameValue);
            this.dtmInfoPage.Controls.Add(this.lblDtmName);
            this.dtmInfoPage.Name = "dtmInfoPage";
            // 
            // lblDtmFDTVersion
            //
            this.lblDtmFDTVersion.FlatStyle = FlatStyle.System;
            resources.ApplyResources(this.lblDtmFDTVersion, "lblDtmFDTVersion");
            this.lblDtmFDTVersion.Name = "lblDtmFDTVersion";
            // 
            // lblDtmFDTVersionValue
            //
            resources.ApplyResources(this.lblDtmFDTVersionValue, "lblDtmFDTVersionValue");
            this.lblDtmFDTVersionValue.AccessibleRole = AccessibleRole.Text;
            this.lblDtmFDTVersionValue.BorderStyle = BorderStyle.Fixed3D;
            this.lblDtmFDTVersionValue.FlatStyle = FlatStyle.System;
            this.lblDtmFDTVersionValue.Name = "lblDtmFDTVersionValue";
            this.lblDtmFDTVersionValue.UseMnemonic = false;
            // 
            // lblDtmVendorValue
            // 
            resources.ApplyResources(this.lblDtmVendorValue, "lblDtmVendorValue");
            this.lblDtmVendorValue.AccessibleRole = AccessibleRole.Text;
            this.lblDtmVendorValue.BorderStyle = BorderStyle.Fixed3D;
            this.lblDtmVendorValue.FlatStyle = FlatStyle.System;
            this.lblDtmVendorValue.Name = "lblDtmVendorValue";
            this.lblDtmVendorValue.UseMnemonic = false;
            // 
            // lblDtmVendor
            // 
            this.lblDtmVendor.FlatStyle = FlatStyle.System;
            resources.ApplyResources(this.lblDtmVendor, "lblDtmVendor");
            this.lblDtmVendor.Name = "lblDtmVendor";
            // 
            // lblDtmDateValue
            // 
            resources.ApplyResources(this.lblDtmDateValue, "lblDtmDateValue");
            this.lblDtmDateValue.AccessibleRole = AccessibleRole.Text;
            this.lblDtmDateValue.BorderStyle = BorderStyle.Fixed3D;
            this.lblDtmDateValue.FlatStyle = FlatStyle.System;
            this.lblDtmDateValue.Name = "lblDtmDateValue";
            this.lblDtmDateValue.UseMnemonic = false;
            // 
            // lblDtmDate
            // 
            this.lblDtmDate.FlatStyle = FlatStyle.System;
            resources.ApplyResources(this.lblDtmDate, "lblDtmDate");
            this.lblDtmDate.Name = "lblDtmDate";
            // 
            // lblDtmVersionValue
            //
            resources.ApplyResources(this.lblDtmVersionValue, "lblDtmVersionValue");
            this.lblDtmVersionValue.AccessibleRole = AccessibleRole.Text;
            this.lblDtmVersionValue.BorderStyle = BorderStyle.Fixed3D;
            this.lblDtmVersionValue.FlatStyle = FlatStyle.System;
            this.lblDtmVersionValue.Name = "lblDtmVersionValue";
            this.lblDtmVersionValue.UseMnemonic = false;
            //
            // lblDtmVersion
            //
            this.lblDtmVersion.FlatStyle = FlatStyle.System;
            resources.ApplyResources(this.lblDtmVersion, "lblDtmVersion");
            this.lblDtmVersion.Name = "lblDtmVersion";
            // 
            // lblDtmNameValue
            // 
            resources.ApplyResources(this.lblDtmNameValue, "lblDtmNameValue");
            this.lblDtmNameValue.AccessibleRole = AccessibleRole.Text;
            this.lblDtmNameValue.BorderStyle = BorderStyle.Fixed3D;
            this.lblDtmNameValue.FlatStyle = FlatStyle.System;
            this.lblDtmNameValue.Name = "lblDtmNameValue";
            this.lblDtmNameValue.UseMnemonic = false;
            //
            // lblDtmName
            //
            this.lblDtmName.FlatStyle = FlatStyle.System;
            resources.ApplyResources(this.lblDtmName, "lblDtmName");
            this.lblDtmName.Name = "lblDtmName";
            // 
            // documentationPage
            // 
            resources.ApplyResources(this.documentationPage, "documentationPage");
            this.documentationPage.AccessibleRole = AccessibleRole.PageTab;
            this.documentationPage.Controls.Add(this.listBoxHelp);
            this.documentationPage.Controls.Add(this.btnShowHelp);
            this.documentationPage.Name = "documentationPage";
            // 
            // listBoxHelp
            //
            resources.ApplyResources(this.listBoxHelp, "listBoxHelp");
            this.listBoxHelp.AccessibleRole = AccessibleRole.Table;
            this.listBoxHelp.Columns.AddRange(new ColumnHeader[] {
            this.columnHeaderDocu});
            this.listBoxHelp.FullRowSelect = true;
            this.listBoxHelp.GridLines = true;
            this.listBoxHelp.HeaderStyle = ColumnHeaderStyle.None;
            this.listBoxHelp.HideSelection = false;
            this.listBoxHelp.MultiSelect = false;
            this.listBoxHelp.Name = "listBoxHelp";
            this.listBoxHelp.UseCompatibleStateImageBehavior = false;
            this.listBoxHelp.View = View.Details;
            this.listBoxHelp.SizeChanged += new System.EventHandler(this.OnDocumentationListViewSizeChanged);
            // 
            // columnHeaderDocu
            // 
            resources.ApplyResources(this.columnHeaderDocu, "columnHeaderDocu");
            // 
            // btnShowHelp
            // 
            resources.ApplyResources(this.btnShowHelp, "btnShowHelp");
            this.btnShowHelp.AccessibleRole = AccessibleRole.PushButton;
            this.btnShowHelp.Name = "btnShowHelp";
            this.btnShowHelp.Click += new System.EventHandler(this.HandleBtnShowHelpClick);
            // 
            // notesPage
            // 
            resources.ApplyResources(this.notesPage, "notesPage");
            this.notesPage.AccessibleRole = AccessibleRole.PageTab;
            this.notesPage.Controls.Add(this.textNotes);
            this.notesPage.Name = "notesPage";
            // 
            // textNotes
            // 
            this.textNotes.AcceptsReturn = true;
            resources.ApplyResources(this.textNotes, "textNotes");
            this.textNotes.AccessibleRole = AccessibleRole.Text;
            this.textNotes.Name = "textNotes";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.AccessibleRole = AccessibleRole.PushButton;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.HandleBtnOkClick);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.AccessibleRole = AccessibleRole.PushButton;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.HandleBtnHelpClick);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.AccessibleRole = AccessibleRole.PushButton;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            // 
            // DevicePropertiesDialog
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AccessibleRole = AccessibleRole.Dialog;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.dtmInfoTabControl);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DevicePropertiesDialog";
            this.ShowInTaskbar = false;
            this.HelpRequested += new HelpEventHandler(this.OnHelpRequested);
            this.dtmInfoTabControl.ResumeLayout(false);
            this.deviceInfoPage.ResumeLayout(false);
            this.deviceTypeInformationPage.ResumeLayout(false);
            this.dtmInfoPage.ResumeLayout(false);
            this.documentationPage.ResumeLayout(false);
            this.notesPage.ResumeLayout(false);
            this.notesPage.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from a finalizer;
            // the null check covers a container never created.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base Form disposal also disposes the child controls added in
            // InitializeComponent.
            base.Dispose(disposing);
        }
    }
}
