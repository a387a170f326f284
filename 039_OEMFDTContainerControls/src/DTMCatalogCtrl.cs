/*
 * Lets a user browse a device-type catalog in three linked stages: a query combo box, a tree of
 * query results and a detail list of device types. Picking a query index fills the tree from the
 * IDTMCatalog passed to SetDataControl. Selecting a tree node turns its Tag into an array of
 * device-type entries that become list rows, and pressing the left button on a selected row starts
 * a copy drag carrying a TypeInfoProvider. At each stage a public event is raised first, and a
 * handler that returns true stops the control's own refill. The catalog is read through
 * m_dtmCatalog, so SetDataControl is expected to run before a query is chosen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Text;
using Cynorix.Dtm;
using OEMFDTContainer.Runtime;
using DTMCatalogData = OEMFDTContainer.Runtime.DTMCatalogData;

namespace OEMFDTContainer.Controls
{
	/// <summary>
	/// Control for browsing the DTM catalog.
	/// </summary>
	public partial class DTMCatalogCtrl : System.Windows.Forms.UserControl
	{
    /// <summary>
    /// A handler gets the combo's SelectedIndex; returning true means it handled the change, and
    /// the tree is left untouched.
    /// </summary>
    public delegate bool DTMCatalogCtrlQuerySelectionChangedEventHandler(object sender, int index);
    public event DTMCatalogCtrlQuerySelectionChangedEventHandler OnQuerySelectionChanged;

    /// <summary>
    /// newTreeSelection is the Tag of the selected node, which is the catalog entry object
    /// SetRowDataInTree stored there; returning true keeps the list from being refilled.
    /// </summary>
    public delegate bool DTMCatalogCtrlTreeSelectionChangedEventHandler(object sender, object newTreeSelection);
    public event DTMCatalogCtrlTreeSelectionChangedEventHandler OnTreeSelectionChanged;

    /// <summary>
    /// The bool returned by this handler and by the double-click handler below is ignored by the
    /// control.
    /// </summary>
    public delegate bool DTMCatalogCtrlListSelectionChangedEventHandler(object sender, ListView.SelectedListViewItemCollection selectedItems);
    public event DTMCatalogCtrlListSelectionChangedEventHandler OnListSelectionChanged;
    public delegate bool DTMCatalogCtrlListDoubleClickEventHandler(object sender, ListView.SelectedListViewItemCollection selectedItems);
    public event DTMCatalogCtrlListDoubleClickEventHandler OnListDoubleClick;
    /// <summary>
    /// m_texts holds the combo's display strings in item order; m_queries holds resource keys and
    /// is only set by the parameterless FillQueryType.
    /// </summary>
    protected ArrayList m_texts;
    protected ArrayList m_queries;

    /// <summary>
    /// ClearData runs right after InitializeComponent and removes the designer's sample nodes and
    /// rows, so the control starts empty. List and tree share one image list, and IconDataSearch
    /// gets the same list, so the indexes it returns are valid for list items.
    /// </summary>
    public DTMCatalogCtrl() 
		{
      InitializeComponent();
      ClearData();
      m_sorter = new MyListViewSorter();
      m_listViewDeviceType.ListViewItemSorter = m_sorter;
      m_listViewDeviceType.LargeImageList = m_stdImageList;
      m_listViewDeviceType.SmallImageList = m_stdImageList;
      m_treeSelection.ImageList = m_stdImageList;
      m_iconDataSearcher = new IconDataSearch(m_stdImageList);
    }

    /// <summary>
    /// Every element of list must be a string, or the foreach cast throws. selectedIndex must be -1
    /// or a valid item index. Setting it raises SelectedIndexChanged, which builds the tree, and
    /// SelectTreeData reads the index as its query number 0 to 4.
    /// </summary>
    public virtual void FillQueryType(ArrayList list, int selectedIndex)
    {
      m_texts = new ArrayList();
      m_comboBoxQuery.BeginUpdate();
      m_comboBoxQuery.Items.Clear();
      foreach (string txt in list)
      {
        m_comboBoxQuery.Items.Add(txt);
        m_texts.Add(txt);
      }
      m_comboBoxQuery.SelectedIndex = selectedIndex;
      m_comboBoxQuery.EndUpdate();
    }

    /// <summary>
    /// The five keys are in the order of SelectTreeData's cases 0 to 4. Clearing the items resets
    /// SelectedIndex to -1, so setting it to 0 always raises SelectedIndexChanged and runs query 0
    /// against the catalog.
    /// </summary>
    public virtual void FillQueryType()
    {
      m_queries = new ArrayList();
      m_texts = new ArrayList();

      m_queries.Add("frmCatalog001");
      m_queries.Add("frmCatalog002");
      m_queries.Add("frmCatalog003");
      m_queries.Add("frmCatalog004");
      m_queries.Add("frmCatalog005");

      foreach (string s in m_queries)
      {
        m_texts.Add(GetResString(s));
      }

      // Load data into the ComboBox
      m_comboBoxQuery.BeginUpdate();
      m_comboBoxQuery.Items.Clear();

      foreach (string txt in m_texts)
      {
        m_comboBoxQuery.Items.Add(txt);
      }
      m_comboBoxQuery.SelectedIndex = 0;
      m_comboBoxQuery.EndUpdate();
    }

    /// <summary>
    /// A null resManager makes GetResString create the default manager on first use. The query
    /// label is relabeled at once, but the combo texts are only set by FillQueryType.
    /// </summary>
    public void SetDataControl(IDTMCatalog dtmCat, ResourceManager resManager, CultureInfo cultInfo)
		{
			m_resourceManager = resManager;
			m_cultureInfo = cultInfo;
			m_dtmCatalog = dtmCat;

      m_queryLabel.Text = GetResString("DTMCatalogCtrlQuery");
    }

		/// <summary>
		/// ListView.Clear removes the columns as well as the rows, which is why SetDeviceTypeInList
		/// rebuilds the columns each time.
		/// </summary>
		public void ClearData()
    {
      m_comboBoxQuery.Items.Clear();
      m_comboBoxQuery.Text = string.Empty;
			m_treeSelection.Nodes.Clear();
			m_listViewDeviceType.Clear();
		}

    /// <summary>
    /// Returns the Tag of the first selected row, or null when nothing is selected. MultiSelect is
    /// false, so at most one row is selected.
    /// </summary>
    public DTMCatalogData.DeviceTypeInfoEntry GetSelectedDataInfo()
    {
      ListView.SelectedListViewItemCollection selectedItems = m_listViewDeviceType.SelectedItems;
      foreach (ListViewItem lvi in selectedItems)
      {
        return (DTMCatalogData.DeviceTypeInfoEntry)lvi.Tag;
      }
      return null;
    }

    /// <summary>
    /// Order: raise the event, clear the tree, build the nodes, then select node 0 and call
    /// EndUpdate. An exception from the catalog is shown in a message box, and the finally block
    /// still balances BeginUpdate.
    /// </summary>
    protected virtual void ComboBoxQuery_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      int newIndex = m_comboBoxQuery.SelectedIndex;
      if (OnQuerySelectionChanged != null)
      {
        if (OnQuerySelectionChanged(this, newIndex))
        {
          return;
        }
      }

      try
      {
        m_treeSelection.BeginUpdate();
        m_treeSelection.Nodes.Clear();
        DTMCatalogCtrlSetTreeDataEventHandler del = new DTMCatalogCtrlSetTreeDataEventHandler(SetRowDataInTree);
        if (del != null)
        {
          try
          {
            // Invoke runs SetRowDataInTree at once on this UI thread (a BeginInvoke waited on with
            // EndInvoke from the UI thread never completes on Mono), so the tree is fully built
            // before the finally block below selects a node and calls EndUpdate.
            m_treeSelection.Invoke(del, new object[] { this, newIndex });
          }
          catch (System.Exception caught)
          {
            DisplayError(caught);
          }
        }
      }
      finally
      {
        // Selecting node 0 raises AfterSelect, which fills the list with that entry's device
        // types. When the query returns nothing, no node is selected and the list keeps its rows.
        if (m_treeSelection.Nodes.Count > 0)
        {
          m_treeSelection.SelectedNode = m_treeSelection.Nodes[0];
        }
        m_treeSelection.EndUpdate();
      }

    }

    /// <summary>
    /// Passes the current selection to a subscriber; its return value is discarded.
    /// </summary>
    protected virtual void ListView_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (OnListSelectionChanged != null)
      {
        OnListSelectionChanged(this, m_listViewDeviceType.SelectedItems);
      }
    }

    protected virtual void ListView_DoubleClick(object sender, System.EventArgs e)
    {
      if (OnListDoubleClick != null)
      {
        OnListDoubleClick(this, m_listViewDeviceType.SelectedItems);
      }
    }

    /// <summary>
    /// The cast relies on every column being a MyColumnHeader, as SetDeviceTypeInList creates them.
    /// A new header starts at None, so the first click sorts ascending, the next descending, then
    /// ascending again.
    /// </summary>
    protected virtual void ListView_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      MyColumnHeader head = (MyColumnHeader)m_listViewDeviceType.Columns[e.Column];
      if (head == null)
      {
        return;
      }

      // Toggle the sort order
      switch (head.Sort)
      {
        case SortOrder.Ascending:
          head.Sort = SortOrder.Descending;
          break;
        case SortOrder.Descending:
        case SortOrder.None:
          head.Sort = SortOrder.Ascending;
          break;
      }

      // Perform the sort with these new sort options.
      m_sorter.Column = e.Column;
      m_sorter.MyColumn = head;
      m_listViewDeviceType.Sort();
    }

    /// <summary>
    /// Nodes without a Tag are ignored. Unless a subscriber returns true, the list is cleared and
    /// refilled from the device types behind the node's Tag.
    /// </summary>
    protected virtual void TreeSelection_AfterSelect(object sender, TreeViewEventArgs e)
    {
      if (e == null || e.Node == null || e.Node.Tag == null)
      {
        return;
      }
      object newTag = e.Node.Tag;
      if (OnTreeSelectionChanged != null)
      {
        if (OnTreeSelectionChanged(this, newTag))
        {
          return;
        }
      }

      // Null when GetDeviceTypeList has no branch for the tag's type; SetValidListData then
      // returns early, so the list stays empty but keeps its old columns.
      DTMCatalogData.DeviceTypeInfoEntry[] deviceTypes = GetDeviceTypeList(newTag);
      DTMCatalogCtrlSetListDataEventHandler del = new DTMCatalogCtrlSetListDataEventHandler(SetValidListData);
      if (del != null)
      {
        try
        {
          m_listViewDeviceType.BeginUpdate();
          m_listViewDeviceType.Items.Clear();

          // The arguments are wrapped in an object array, so deviceTypes reaches
          // SetValidListData as one object[] argument. It is null when the tag type is not
          // handled in GetDeviceTypeList. Invoke runs it at once, so the rows exist before
          // EndUpdate runs.
          m_listViewDeviceType.Invoke(del, new object[] { this, deviceTypes });
        }
        finally
        {
          m_listViewDeviceType.EndUpdate();
        }
      }
    }

    /// <summary>
    /// Joins the protocol names of every device type of the DTM into one string, with no duplicate
    /// removal. Two device types, each supporting A and requiring B, give "A, B, A, B".
    /// </summary>
    protected virtual string GetProtocolList(DTMCatalogData.DtmInfoEntry info)
    {
      StringBuilder protStr = new StringBuilder();
      DTMCatalogData.DeviceTypeInfoEntry[] deviceTypes = info.DeviceTypes;
      foreach (DTMCatalogData.DeviceTypeInfoEntry deviceType in deviceTypes)
      {
        MakeProtocolList(deviceType, ref protStr);
      }

      return protStr.ToString();
    }

    /// <summary>
    /// Same format for a single device type: supported names first, then required ones.
    /// </summary>
    protected virtual string GetProtocolList(DTMCatalogData.DeviceTypeInfoEntry info)
    {
      StringBuilder protStr = new StringBuilder();
      MakeProtocolList(info, ref protStr);

      return protStr.ToString();
    }

    /// <summary>
    /// Column widths are fractions of the list width. At a width of 400 they are 100, 50, 50, 200
    /// and 200, a total of 600, so the view scrolls horizontally. The View is switched to Details
    /// because the designer sets List.
    /// </summary>
    protected virtual void SetDeviceTypeInList(DTMCatalogData.DeviceTypeInfoEntry[] info)
    {
      // List
      m_listViewDeviceType.Columns.Clear();
      m_listViewDeviceType.View = View.Details;
      m_listViewDeviceType.Columns.Add(new MyColumnHeader(GetResString("DTMCatalogCtrl005"), m_listViewDeviceType.Width / 4, HorizontalAlignment.Left));
      m_listViewDeviceType.Columns.Add(new MyColumnHeader(GetResString("DTMCatalogCtrl006"), m_listViewDeviceType.Width / 8, HorizontalAlignment.Left));
      m_listViewDeviceType.Columns.Add(new MyColumnHeader(GetResString("DTMCatalogCtrl007"), m_listViewDeviceType.Width / 8, HorizontalAlignment.Left));
      m_listViewDeviceType.Columns.Add(new MyColumnHeader(GetResString("DTMCatalogCtrl008"), m_listViewDeviceType.Width / 2, HorizontalAlignment.Left));
      m_listViewDeviceType.Columns.Add(new MyColumnHeader(GetResString("DTMCatalogCtrl009"), m_listViewDeviceType.Width / 2, HorizontalAlignment.Left));

      foreach (DTMCatalogData.DeviceTypeInfoEntry line in info)
      {
        // Row cells, in column order: name, version, date, vendor name and FDT version text. Each
        // row's Tag keeps the entry for GetSelectedDataInfo and the drag.
        string[] text = new String[] { line.Name, line.Version, line.Date, line.Vendor.Name, line.FdtVersion.ToString() };
        ListViewItem item = new ListViewItem(text);
        m_listViewDeviceType.Items.Add(item);
        item.Tag = line;
        SetImageType(item, line);
      }
      ListView.SelectedListViewItemCollection selected = m_listViewDeviceType.SelectedItems;
      // Selecting the first row when nothing is selected raises SelectedIndexChanged, so
      // OnListSelectionChanged fires for it.
      if (selected.Count <= 0 && m_listViewDeviceType.Items.Count > 0)
      {
        ListViewItem lvi = m_listViewDeviceType.Items[0];
        lvi.Selected = true;
      }

      m_listViewDeviceType.Refresh();
    }

    /// <summary>
    /// Matches exact runtime types, so a subclass of these entry types gets an empty string. Only
    /// the grouping case uses an is test. A classification value X is looked up under the resource
    /// key "DeviceClassification_X". A missing key yields the "##" marker text from GetResString.
    /// </summary>
    protected virtual string GetNameForTree(object dataType)
    {
      string retStr = string.Empty;
      Type foundType = dataType.GetType();
      if (foundType == typeof(DTMCatalogData.DTMVendorEntry))
      {
        retStr = ((DTMCatalogData.DTMVendorEntry)dataType).Name;
      }
      else if (foundType == typeof(DTMCatalogData.DeviceVendorEntry))
      {
        retStr = ((DTMCatalogData.DeviceVendorEntry)dataType).Name;
      }
      else if (foundType == typeof(DTMCatalogData.DeviceClassificationEntry))
      {
        string key = string.Format(CultureInfo.InvariantCulture, "DeviceClassification_{0}",
        ((DTMCatalogData.DeviceClassificationEntry)dataType).Classification);
        retStr = GetResString(key);
      }
      else if (dataType is IGrouping<string, DTMCatalogData.DeviceClassificationEntry>)
      {
        IGrouping<string, DTMCatalogData.DeviceClassificationEntry> grp = dataType as IGrouping<string, DTMCatalogData.DeviceClassificationEntry>;
        string key = string.Format(CultureInfo.InvariantCulture, "DeviceClassification_{0}", grp.Key);
        retStr = GetResString(key);
      }
      else if (foundType == typeof(DTMCatalogData.ProtocolEntry))
      {
        retStr = ((DTMCatalogData.ProtocolEntry)dataType).Name;
      }
      else if (foundType == typeof(DTMCatalogData.DtmInfoEntry))
      {
        retStr = ((DTMCatalogData.DtmInfoEntry)dataType).Name;
      }
      else if (foundType == typeof(DTMCatalogData.DeviceTypeInfoEntry))
      {
        retStr = ((DTMCatalogData.DeviceTypeInfoEntry)dataType).Name;
      }
      else if (foundType == typeof(DTMCatalogData.DTMTypeEntry))
      {
        string key = "DTMType_{0}";
        retStr = string.Format(key, ((DTMCatalogData.DTMTypeEntry)dataType).Type);
        retStr = GetResString(retStr);
      }
      return retStr;
    }


    /// <summary>
    /// Only DTMTypeEntry tags get an icon. Their Type string is parsed into DtmCategory ignoring
    /// case, and an unknown name makes Enum.Parse throw, which reaches DisplayError through the
    /// combo handler. Component and Gateway share index 2, and every other case returns -1.
    /// </summary>
    protected virtual int GetImageIndexForTree(object dataType, bool isSelected)
    {
      Type foundType = dataType.GetType();
      if (foundType == typeof(DTMCatalogData.DTMTypeEntry))
      {
        switch ((DtmCategory)Enum.Parse(typeof(DtmCategory), ((DTMCatalogData.DTMTypeEntry)dataType).Type, true))
        {
          case DtmCategory.Communication:
            return m_StdImage_CommDevice;
          case (DtmCategory.BaseDevice):
            return m_StdImage_FieldDevice;
          case (DtmCategory.Component):
            return m_StdImage_GatewayDevice;
          case (DtmCategory.Module):
            return m_StdImage_ModuleDevice;
          case (DtmCategory.Block):
            return m_StdImage_BlockDevice;
          case (DtmCategory.Gateway):
            return m_StdImage_GatewayDevice;
        }
      }
      return -1;
    }

    /// <summary>
    /// Both filter arguments are empty strings. The image list is attached only for query 0, so the
    /// other trees show no icons. An index outside 0 to 4 returns null, which leaves the tree
    /// empty.
    /// </summary>
    protected virtual object[] SelectTreeData(int selectedQuery)
    {
      object[] data = null;
      m_treeSelection.ImageList = null;
      switch (selectedQuery)
      {
        case (0):
          data = m_dtmCatalog.DTMTypeQuery(string.Empty, string.Empty);
          m_treeSelection.ImageList = m_stdImageList;
          break;
        case (1):
          data = m_dtmCatalog.DeviceVendorQuery(string.Empty, string.Empty);
          break;
        case (2):
          data = m_dtmCatalog.DeviceClassificationGroupedByClassificationQuery(string.Empty, string.Empty).ToArray();
          break;
        case (3):
          data = m_dtmCatalog.ProtocolQuery(string.Empty, string.Empty);
          break;
        case (4):
          data = m_dtmCatalog.DTMInfoQuery(string.Empty, string.Empty);
          break;
      }
      return data;
    }

    /// <summary>
    /// Nodes follow the catalog's result order. Both image indexes are set from the node's Tag.
    /// </summary>
    protected virtual void SetRowDataInTree(object sender, int selectedQuery)
    {
      object[] data = SelectTreeData(selectedQuery);
      if (data == null || data.Length <= 0)
        return;

      foreach (object type in data)
      {
        string txt = GetNameForTree(type);
        TreeNode newNode = new TreeNode(txt);
        m_treeSelection.Nodes.Add(newNode);
        newNode.Tag = type;
        newNode.SelectedImageIndex = GetImageIndexForTree(type, true);
        newNode.ImageIndex = GetImageIndexForTree(type, false);
      }
    }

    /// <summary>
    /// The message reads "Source: Message", then "Error location:" and the stack trace, shown with
    /// the parent control as owner.
    /// </summary>
    protected void DisplayError(System.Exception caughtExcept)
    {
      string msg = new StringBuilder(caughtExcept.Source).Append(": ").Append(caughtExcept.Message).Append("\n").Append("Error location:\n").Append(caughtExcept.StackTrace).ToString();
      MessageBox.Show(this.Parent, msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
    }

    // Comparer class to sort the ListView by a column.
    internal class MyListViewSorter : IComparer
    {
      // Specifies the column of the ListView to sort by.
      private int m_column;
      internal int Column
      {
        get { return m_column; }
        set { m_column = value; }
      }

      // Specifies which column to sort by so we can get the current sort order.
      private MyColumnHeader m_colHead;
      internal MyColumnHeader MyColumn
      {
        get { return m_colHead; }
        set { m_colHead = value; }
      }

      // Peforms a case-insensitive comparison of two ListView items' text
      // given the column index and type of sort.
      public int Compare(object obj1, object obj2)
      {
        // Compares the text of the sorter's column in both rows, ignoring case; Descending swaps
        // the arguments. The column must exist in both rows, which holds for the five-cell rows
        // built by SetDeviceTypeInList.
        ListViewItem lvi1 = (ListViewItem)obj1;
        ListViewItem lvi2 = (ListViewItem)obj2;

        // Use the subitem indicated rather than the selected item only.
        String str1 = lvi1.SubItems[m_column].Text;
        String str2 = lvi2.SubItems[m_column].Text;

        // With no header set, every pair compares equal.
        if (m_colHead == null)
        {
          // Don't sort
          return (0);
        }

        // Check what type of sort to use
        switch (m_colHead.Sort)
        {
          case SortOrder.Ascending:
            return String.Compare(str1, str2, true);
          case SortOrder.Descending:
            return String.Compare(str2, str1, true);
          case SortOrder.None:
            return (0);
          default:
            return (0);
        }
      }
    }
    /// <summary>
    /// Control.Invoke needs delegate types matching SetRowDataInTree and SetValidListData.
    /// </summary>
    private delegate void DTMCatalogCtrlSetTreeDataEventHandler(object sender, int selectedQuery);
    private delegate void DTMCatalogCtrlSetListDataEventHandler(object sender, object[] rows);

    // Class to overload ColumnHeader to indicate sort type
    internal class MyColumnHeader : System.Windows.Forms.ColumnHeader
    {
      /// <summary>
      /// m_sort starts as None, the default enum value. m_baseText is kept so the header text can
      /// be reset when Sort changes, and all three cases set it back to the base text.
      /// </summary>
      private SortOrder m_sort;
      private String m_baseText;

      // Constructor to set the initial sort
      internal MyColumnHeader(string baseText, int width, HorizontalAlignment align)
      {
        m_baseText = baseText;
        this.Text = baseText;
        this.Width = width;
        this.TextAlign = align;
      }
      // Specifies the sort type and adds the text string to the column header's text
      internal SortOrder Sort
      {
        get { return m_sort; }
        set
        {
          m_sort = value;
          switch (m_sort)
          {
            default:
              break;
            case SortOrder.Ascending:
              this.Text = m_baseText;
              break;
            case SortOrder.Descending:
              this.Text = m_baseText;
              break;
            case SortOrder.None:
              this.Text = m_baseText;
              break;
          }
        }
      }
    };

    // Variablen. Lokal
    protected IDTMCatalog m_dtmCatalog;

    /// <summary>
    /// A null culture makes ResourceManager.GetString use the current UI culture.
    /// </summary>
    private CultureInfo m_cultureInfo;
    private ResourceManager m_resourceManager;

    /// <summary>
    /// One sorter holds the column and header set by the last column click, and every later Sort
    /// uses them.
    /// </summary>
    MyListViewSorter m_sorter;
    private IconDataSearch m_iconDataSearcher;

    /// <summary>
    /// Control.Invoke passes the array as object[]. The cast works because the runtime array is a
    /// DeviceTypeInfoEntry[] built by GetDeviceTypeList.
    /// </summary>
    private void SetValidListData(object sender, object[] info)
    {
      if (info == null)
        return;
      SetDeviceTypeInList((DTMCatalogData.DeviceTypeInfoEntry[])info);
    }

    /// <summary>
    /// Positions of the standard images in m_stdImageList; the tree and the list use the same
    /// positions.
    /// </summary>
    private const int m_StdImage_CommDevice = 0;
    private const int m_StdImage_FieldDevice = 1;
    private const int m_StdImage_GatewayDevice = 2;
    private const int m_StdImage_ModuleDevice = 3;
    private const int m_StdImage_BlockDevice = 4;

    /// <summary>
    /// Returns null for any tag type not handled below. For a classification group, the device
    /// types of every classification in the group are appended in group order and duplicates are
    /// kept.
    /// </summary>
    private DTMCatalogData.DeviceTypeInfoEntry[] GetDeviceTypeList(object filterInfo)
    {
      Type foundType = filterInfo.GetType();
      DTMCatalogData.DeviceTypeInfoEntry[] deviceTypes = null;

      // Vendor
      if (foundType == typeof(DTMCatalogData.DeviceVendorEntry))
      {
        deviceTypes = ((DTMCatalogData.DeviceVendorEntry)filterInfo).DeviceTypes;
      }
      else if (foundType == typeof(DTMCatalogData.DeviceClassificationEntry))
      {
        deviceTypes = ((DTMCatalogData.DeviceClassificationEntry)filterInfo).DeviceTypes;
      }
      else if (filterInfo is IGrouping<string, DTMCatalogData.DeviceClassificationEntry>)
      {
        List<DTMCatalogData.DeviceTypeInfoEntry> lst = new List<DTMCatalogData.DeviceTypeInfoEntry>();
        IGrouping<string, DTMCatalogData.DeviceClassificationEntry> grp = filterInfo as IGrouping<string, DTMCatalogData.DeviceClassificationEntry>;
        foreach (DTMCatalogData.DeviceClassificationEntry dc in grp)
        {
          lst.AddRange(dc.DeviceTypes.ToArray());
        }
        deviceTypes = lst.ToArray();
      }
      // Protocol
      else if (foundType == typeof(DTMCatalogData.ProtocolEntry))
      {
        // Two Lists must be merged here!!!
        DTMCatalogData.ProtocolEntry protocolData = (DTMCatalogData.ProtocolEntry)filterInfo;
        // Requiring entries come first, then supporting ones. A device in both lists is listed once:
        // rows are keyed by their displayed values, as in QueryTreeCatalogueCtrl.
        deviceTypes = protocolData.DevicesRequiringProtocol.Concat(protocolData.DevicesSupportingProtocol)
          .GroupBy(d => string.Concat(d.Name, d.Version, d.Date, d.Vendor.Name, d.FdtVersion))
          .Select(g => g.First()).ToArray();
      }
      // Dtm
      else if (foundType == typeof(DTMCatalogData.DtmInfoEntry))
      {
        deviceTypes = ((DTMCatalogData.DtmInfoEntry)filterInfo).DeviceTypes;
      }
      // DTM-Types
      else if (foundType == typeof(DTMCatalogData.DTMTypeEntry))
      {
        deviceTypes = ((DTMCatalogData.DTMTypeEntry)filterInfo).DeviceTypes;
      }

      return deviceTypes;
    }

    /// <summary>
    /// The default manager is created on first use when none was supplied. A missing id returns
    /// "##", the manager's base name, ":" and the id, for example
    /// "##OEMFDTContainer.Controls.Resources.frmCatalog:frmCatalog001".
    /// </summary>
    private string GetResString(string id)
    {
      if (m_resourceManager == null)
			{
        m_resourceManager = new System.Resources.ResourceManager("OEMFDTContainer.Controls.Resources.frmCatalog", Assembly.GetExecutingAssembly());
			}

      string ret = m_resourceManager.GetString(id, m_cultureInfo);
      if (ret == null)
      {
        return new StringBuilder("##").Append(m_resourceManager.BaseName).Append(":").Append(id).ToString();
      }
      return ret;
    }

    /// <summary>
    /// Adds supported, then required protocol names. The separator depends on the builder's length,
    /// so a second call continues the same list: "A" followed by a device with B gives "A, B".
    /// </summary>
    private void MakeProtocolList(DTMCatalogData.DeviceTypeInfoEntry info, ref StringBuilder protStr)
    {
      DTMCatalogData.ProtocolEntry[] entries = info.SupportedProtocols;
      foreach (DTMCatalogData.ProtocolEntry entry in entries)
      {
        if (protStr.Length > 0)
        {
          protStr.Append(", ");
        }
        protStr.Append(entry.Name);
      }

      entries = info.RequiredProtocols;
      foreach (DTMCatalogData.ProtocolEntry entry in entries)
      {
        if (protStr.Length > 0)
        {
          protStr.Append(", ");
        }
        protStr.Append(entry.Name);
      }
    }

    // Device types for item images
    private void SetImageType(ListViewItem item, DTMCatalogData.DeviceTypeInfoEntry line)
		{
      // A found device icon wins. Otherwise the DTM category picks a standard image, and
      // categories without a case, Block among them, return without setting ImageIndex.
      int index = m_iconDataSearcher.GetImageIndex(line.DeviceIcon);
      if (index < 0)
      {
        switch (line.DTMType)
        {
          default:
            return;
          case DtmCategory.Communication:
            index = m_StdImage_CommDevice;
            break;
          case (DtmCategory.BaseDevice):
            index = m_StdImage_FieldDevice;
            break;
          case (DtmCategory.Component):
            index = m_StdImage_GatewayDevice;
            break;
          case (DtmCategory.Module):
            index = m_StdImage_ModuleDevice;
            break;
          case (DtmCategory.Gateway):
            index = m_StdImage_GatewayDevice;
            break;
        }
      }

      item.ImageIndex = index;
		}

    /// <summary>
    /// Pressing the left button with a row selected starts a copy drag, with the provider stored
    /// under the format name "TypeInfoProvider". DoDragDrop blocks until the drag ends, and focus
    /// then goes back to the list.
    /// </summary>
    private void ListViewDeviceType_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        DTMCatalogData.DeviceTypeInfoEntry baseData = GetSelectedDataInfo();
        if (baseData != null)
        {
          DataObject dobj = new DataObject("TypeInfoProvider",
            TypeInfoProvider.Create(baseData));
          m_listViewDeviceType.DoDragDrop(dobj, DragDropEffects.Copy);
          m_listViewDeviceType.Focus();
        }
      }
    }
  }
}
