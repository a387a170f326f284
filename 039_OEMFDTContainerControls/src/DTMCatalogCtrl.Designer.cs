namespace OEMFDTContainer.Controls
{
  partial class DTMCatalogCtrl
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
#pragma warning disable 626
    private System.ComponentModel.IContainer components;
#pragma warning restore 626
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

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DTMCatalogCtrl));
      System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "Device",
            "",
            "",
            ""}, -1, System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))));
      System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] {
            "Protocol"}, -1, System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))));
      System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem(new string[] {
            "Version"}, -1, System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))));
      this.m_groupBoxQuery = new System.Windows.Forms.GroupBox();
      this.m_comboBoxQuery = new System.Windows.Forms.ComboBox();
      this.m_queryLabel = new System.Windows.Forms.Label();
      this.m_treeSelection = new System.Windows.Forms.TreeView();
      this.m_splitter = new System.Windows.Forms.Splitter();
      this.m_pictureBox = new System.Windows.Forms.PictureBox();
      this.m_stdImageList = new System.Windows.Forms.ImageList(this.components);
      this.m_listViewDeviceType = new System.Windows.Forms.ListView();
      this.m_groupBoxQuery.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_groupBoxQuery
      // 
      this.m_groupBoxQuery.Controls.Add(this.m_comboBoxQuery);
      this.m_groupBoxQuery.Controls.Add(this.m_queryLabel);
      this.m_groupBoxQuery.Dock = System.Windows.Forms.DockStyle.Top;
      this.m_groupBoxQuery.Location = new System.Drawing.Point(0, 0);
      this.m_groupBoxQuery.Name = "m_groupBoxQuery";
      this.m_groupBoxQuery.Size = new System.Drawing.Size(624, 44);
      this.m_groupBoxQuery.TabIndex = 0;
      this.m_groupBoxQuery.TabStop = false;
      // 
      // m_comboBoxQuery
      // 
      this.m_comboBoxQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)); 
      this.m_comboBoxQuery.Location = new System.Drawing.Point(72, 16);
      this.m_comboBoxQuery.Name = "m_comboBoxQuery";
      this.m_comboBoxQuery.Size = new System.Drawing.Size(544, 21);
      this.m_comboBoxQuery.TabIndex = 1;
      this.m_comboBoxQuery.Text = "Device Type Query";
      this.m_comboBoxQuery.SelectedIndexChanged += new System.EventHandler(this.ComboBoxQuery_SelectedIndexChanged);
      // 
      // m_queryLabel
      // 
      this.m_queryLabel.Location = new System.Drawing.Point(8, 16);
      this.m_queryLabel.Name = "m_queryLabel";
      this.m_queryLabel.Size = new System.Drawing.Size(56, 21);
      this.m_queryLabel.TabIndex = 0;
      this.m_queryLabel.Text = "Query:";
      this.m_queryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_treeSelection
      // 
      this.m_treeSelection.Dock = System.Windows.Forms.DockStyle.Left;
      this.m_treeSelection.FullRowSelect = true;
      this.m_treeSelection.HideSelection = false;
      this.m_treeSelection.ImageIndex = -1;
      this.m_treeSelection.Location = new System.Drawing.Point(0, 44);
      this.m_treeSelection.Name = "m_treeSelection";
      this.m_treeSelection.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            new System.Windows.Forms.TreeNode("Level"),
            new System.Windows.Forms.TreeNode("Pressue"),
            new System.Windows.Forms.TreeNode("Drive"),
            new System.Windows.Forms.TreeNode("Flow")});
      this.m_treeSelection.SelectedImageIndex = -1;
      this.m_treeSelection.Size = new System.Drawing.Size(208, 452);
      this.m_treeSelection.TabIndex = 1;
      this.m_treeSelection.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeSelection_AfterSelect);
      // 
      // m_splitter
      // 
      this.m_splitter.Location = new System.Drawing.Point(208, 44);
      this.m_splitter.Name = "m_splitter";
      this.m_splitter.Size = new System.Drawing.Size(8, 452);
      this.m_splitter.TabIndex = 2;
      this.m_splitter.TabStop = false;
      // 
      // m_pictureBox
      // 
      this.m_pictureBox.Dock = System.Windows.Forms.DockStyle.Right;
      this.m_pictureBox.Location = new System.Drawing.Point(616, 44);
      this.m_pictureBox.Name = "m_pictureBox";
      this.m_pictureBox.Size = new System.Drawing.Size(8, 452);
      this.m_pictureBox.TabIndex = 4;
      this.m_pictureBox.TabStop = false;
      // 
      // m_stdImageList
      // 
      this.m_stdImageList.ImageSize = new System.Drawing.Size(16, 16);
      this.m_stdImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_stdImageList.ImageStream")));
      this.m_stdImageList.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // m_listViewDeviceType
      // 
      this.m_listViewDeviceType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); 
      this.m_listViewDeviceType.FullRowSelect = true;
      this.m_listViewDeviceType.GridLines = true;
      this.m_listViewDeviceType.HideSelection = false;
      this.m_listViewDeviceType.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3});
      this.m_listViewDeviceType.Location = new System.Drawing.Point(216, 44);
      this.m_listViewDeviceType.MultiSelect = false;
      this.m_listViewDeviceType.Name = "m_listViewDeviceType";
      this.m_listViewDeviceType.Size = new System.Drawing.Size(400, 452);
      this.m_listViewDeviceType.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.m_listViewDeviceType.TabIndex = 6;
      this.m_listViewDeviceType.View = System.Windows.Forms.View.List;
      this.m_listViewDeviceType.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListViewDeviceType_MouseDown);
      this.m_listViewDeviceType.DoubleClick += new System.EventHandler(this.ListView_DoubleClick);
      this.m_listViewDeviceType.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListView_ColumnClick);
      this.m_listViewDeviceType.SelectedIndexChanged += new System.EventHandler(this.ListView_SelectedIndexChanged);
      // 
      // DTMCatalogCtrl
      // 
      this.Controls.Add(this.m_listViewDeviceType); 
      this.Controls.Add(this.m_pictureBox);
      this.Controls.Add(this.m_splitter);
      this.Controls.Add(this.m_treeSelection);
      this.Controls.Add(this.m_groupBoxQuery);
      this.Name = "DTMCatalogCtrl";
      this.Size = new System.Drawing.Size(624, 496);
      this.m_groupBoxQuery.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    protected System.Windows.Forms.Splitter m_splitter;
    public System.Windows.Forms.TreeView m_treeSelection;
    protected System.Windows.Forms.PictureBox m_pictureBox;
    protected System.Windows.Forms.GroupBox m_groupBoxQuery;
    public System.Windows.Forms.ComboBox m_comboBoxQuery;
    public System.Windows.Forms.Label m_queryLabel;
    public System.Windows.Forms.ListView m_listViewDeviceType;
    private System.Windows.Forms.ImageList m_stdImageList;

  }
}
