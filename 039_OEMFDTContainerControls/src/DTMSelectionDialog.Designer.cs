namespace OEMFDTContainer.Controls
{
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// UI control for browsing and selecting and DTM from the DTM Catalogue
    /// </summary>
    public partial class DTMSelectionDialog
    {
        #region Instance Variables

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Displays devices available for comms.
        /// </summary>
        private ListView m_dtmListView;

        /// <summary>
        /// Give the column heading for the device type.
        /// </summary>
        private ColumnHeader DeviceType;

        /// <summary>
        /// Gives the column heading for the devices version.
        /// </summary>
        private ColumnHeader Version;

        /// <summary>
        /// Gives the column heading for the device vendor.
        /// </summary>
        private ColumnHeader Vendor;

        /// <summary>
        /// Gives the column heading for the fdt version.
        /// </summary>
        private ColumnHeader FdtVersion;

        /// <summary>
        /// Separates the Cancel and Help buttons from the gui.
        /// </summary>
        private GroupBox groupBox1;

        /// <summary>
        /// Button confirms selection of a device by the user.
        /// </summary>
        private Button btnOK;

        /// <summary>
        /// Button cancels selection of a device by the user.
        /// </summary>
        private Button btnCancel;


        /// <summary>
        /// Button brings up help for this control.
        /// </summary>
        private Button btnHelp;
        #endregion

        #region Private methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DTMSelectionDialog));
            this.m_dtmListView = new System.Windows.Forms.ListView();
            this.DeviceType = new System.Windows.Forms.ColumnHeader();
            this.Version = new System.Windows.Forms.ColumnHeader();
            this.Vendor = new System.Windows.Forms.ColumnHeader();
            this.FdtVersion = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();

            // 
            // m_dtmListView
            // 
            resources.ApplyResources(this.m_dtmListView, "m_dtmListView");
            this.m_dtmListView.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.m_dtmListView.AllowColumnReorder = true;
            this.m_dtmListView.AutoArrange = false;
            this.m_dtmListView.Columns.AddRange(new ColumnHeader[] {
            this.DeviceType,
            this.Version,
            this.Vendor,
            this.FdtVersion});
            this.m_dtmListView.FullRowSelect = true;
            this.m_dtmListView.HideSelection = false;
            this.m_dtmListView.MultiSelect = false;
            this.m_dtmListView.Name = "m_dtmListView";
            this.m_dtmListView.UseCompatibleStateImageBehavior = false;
            this.m_dtmListView.View = System.Windows.Forms.View.Details;
            this.m_dtmListView.ColumnClick += new ColumnClickEventHandler(this.HandleColumnClickEventListViewColumnClick);
            this.m_dtmListView.SelectedIndexChanged += new System.EventHandler(this.HandleSelectedIndexChangedEventListViewSelectedIndexChanged);
            this.m_dtmListView.DoubleClick += new System.EventHandler(this.HandleDoubleClickEventListViewDoubleClick);

            // 
            // DeviceType
            // 
            resources.ApplyResources(this.DeviceType, "DeviceType");

            // 
            // Version
            // 
            resources.ApplyResources(this.Version, "Version");

            // 
            // Vendor
            // 
            resources.ApplyResources(this.Vendor, "Vendor");

            // 
            // FdtVersion
            // 
            resources.ApplyResources(this.FdtVersion, "FdtVersion");

            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;

            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.HandleClickEventOkClick);

            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.HandleClickEventCancelClick);

            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.HandleClickEventHelpClick);

            // 
            // DTMSelectionDialog
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Dialog;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_dtmListView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DTMSelectionDialog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.HandleLoad);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
            this.Resize += new System.EventHandler(this.HandleResizeEventListViewResize);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
