using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;
using OEMFDTContainer.Runtime.Exceptions;
using DTMCatalogData = OEMFDTContainer.Runtime.DTMCatalogData;
using Cynorix.Communication;
using Fdt.Frame.ImportExport;
using Cynorix.Dtm;
using ConnectMode = OEMFDTContainer.Runtime.ConnectMode;
using SupportedTransfer = OEMFDTContainer.Runtime.SupportedTransfer;
using ContextMenu = System.Windows.Forms.ContextMenu;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
using DataFormats = System.Windows.Forms.DataFormats;
using DragEventArgs = System.Windows.Forms.DragEventArgs;
using Hashtable = System.Collections.Hashtable;
using IComparer = System.Collections.IComparer;
using ImageList = System.Windows.Forms.ImageList;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxDefaultButton = System.Windows.Forms.MessageBoxDefaultButton;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using ResourceManager = System.Resources.ResourceManager;
using TreeNode = System.Windows.Forms.TreeNode;

namespace OEMFDTContainer.Controls
{
  public class NetworkViewControl : UserControl, INetworkViewControl
  {
    /// <summary>
    /// Orders ListViewItems by the text of one sub-item column with the logical compare below;
    /// descending order swaps the operands instead of negating the result.
    /// </summary>
    public class NetworkViewSortOrder : IComparer
    {
      private readonly bool _sortAscending;
      private readonly int _column;

      public NetworkViewSortOrder(int column, bool sortAscending)
      {
        _sortAscending = sortAscending;
        _column = column;
      }

      /// <summary>
      /// Both arguments are cast to ListViewItem, so any other object type throws
      /// InvalidCastException, and a column index past an item's sub-items throws as well.
      /// </summary>
      int IComparer.Compare(object obj1, object obj2)
      {
        ListViewItem item1 = (ListViewItem) obj1;
        ListViewItem item2 = (ListViewItem) obj2;
        string left = item1.SubItems[_column].Text;
        string right = item2.SubItems[_column].Text;
        if (!_sortAscending)
        {
          return StrCmpLogicalW(right, left);
        }
        return StrCmpLogicalW(left, right);
      }
    }

    

    /// <summary>
    /// Tries the shell's logical compare first; the first DllNotFoundException sets
    /// _shellCompareMissing, so later calls skip the P/Invoke attempt and go straight to
    /// LogicalCompare.
    /// </summary>
    public static int StrCmpLogicalW(string x, string y)
    {
      if (!_shellCompareMissing)
      {
        try
        {
          return ShellStrCmpLogicalW(x, y);
        }
        catch (DllNotFoundException)
        {
          _shellCompareMissing = true;
        }
      }
      return LogicalCompare(x, y);
    }

    [DllImport("shlwapi.dll", EntryPoint = "StrCmpLogicalW", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = false)]
    private static extern int ShellStrCmpLogicalW(string x, string y);

    /// <summary>
    /// Static, so once the shell library is found missing, every instance and every later
    /// comparison use the managed fallback for the rest of the process.
    /// </summary>
    private static bool _shellCompareMissing;

    /// <summary>
    /// The same order where the Windows shell is not there (Mono on Linux): digit runs by value,
    /// other text case-insensitively.
    /// </summary>
    private static int LogicalCompare(string x, string y)
    {
      int i = 0, j = 0;
      while (i < x.Length && j < y.Length)
      {
        // Both sides are at a digit, so the whole digit runs are compared as numbers. Example:
        // "Item9" against "Item10" matches through "Item", then the runs "9" and "10" differ in
        // length, 1 - 2 < 0, so "Item9" sorts first.
        if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
        {
          int si = i, sj = j;
          while (i < x.Length && char.IsDigit(x[i])) i++;
          while (j < y.Length && char.IsDigit(y[j])) j++;
          // Leading zeros are trimmed, so "007" and "7" compare equal, and a longer trimmed run is
          // the larger number, which avoids parsing and overflow on long runs. When the runs are
          // equal, the loop carries on after them.
          string a = x.Substring(si, i - si).TrimStart('0'), b = y.Substring(sj, j - sj).TrimStart('0');
          int byValue = a.Length != b.Length ? a.Length - b.Length : string.CompareOrdinal(a, b);
          if (byValue != 0) return Math.Sign(byValue);
        }
        else
        {
          // Compares one character from each side with the current culture, ignoring case, so "a"
          // and "A" tie and the scan moves on.
          int byText = string.Compare(x[i].ToString(), y[j].ToString(), StringComparison.CurrentCultureIgnoreCase);
          if (byText != 0) return Math.Sign(byText);
          i++;
          j++;
        }
      }
      // Reached when one string runs out; the side with more unread characters sorts after, so
      // "Pump" comes before "Pump2". Equal remainders give 0.
      return Math.Sign((x.Length - i) - (y.Length - j));
    }

    /// <summary>
    /// Tree node that carries the project's DTM list item and its topology node; DtmId is the key
    /// the event handlers use to find every node that shows a given DTM.
    /// </summary>
    protected class NetworkViewTreeNode : TreeNode
    {
      private readonly IDTMListItem _dtmItem;

      private readonly ITopologyNode _topologyNode;

      public NetworkViewTreeNode(IDTMListItem dtmItem, ITopologyNode topologyNode)
      {
        _dtmItem = dtmItem;
        _topologyNode = topologyNode;
        ParameterChanged = false;
      }

      public static Type Typeof
      {
        get { return typeof (NetworkViewTreeNode); }
      }

      public string DtmId
      {
        get { return _dtmItem.DTMID; }
      }

      public IDTMListItem DtmItem
      {
        get { return _dtmItem; }
      }

      /// <summary>
      /// Each read calls OpenDTM and returns a proxy the caller must dispose; every use in this
      /// file wraps it in using or a finally Dispose.
      /// </summary>
      public IDTMProxy DtmProxy
      {
        get { return _dtmItem.OpenDTM(); }
      }

      /// <summary>
      /// True while the DTM has unsaved changes. The label then ends in a "*", which CompareNodes
      /// and UpdateNodeForChangedParameter strip before comparing.
      /// </summary>
      public bool ParameterChanged { get; set; }

      /// <summary>
      /// DTM id of the parent tree node, or null when the parent is the root or environment node
      /// (plain TreeNodes). The topology calls take null as a root-level parent.
      /// </summary>
      public string ParentNodeId
      {
        get
        {
          string nodeId = null;
          NetworkViewTreeNode treeNode = Parent as NetworkViewTreeNode;
          if (treeNode != null)
          {
            nodeId = treeNode.DtmId;
          }
          return nodeId;
        }
      }

      public ITopologyNode TopologyNode
      {
        get { return _topologyNode; }
      }

      /// <summary>
      /// The copy shares the same list item and topology node and copies text and image indices;
      /// its ParameterChanged starts false.
      /// </summary>
      public override object Clone()
      {
        NetworkViewTreeNode clone = new NetworkViewTreeNode(_dtmItem, _topologyNode)
                                        {
                                          Text = Text,
                                          ImageIndex = ImageIndex,
                                          SelectedImageIndex = SelectedImageIndex
                                        };
        return clone;
      }
    }

    /// <summary>
    /// Clipboard payload that holds a DtmNode as DataContract XML in a string field, so the
    /// serializable wrapper carries only text. The known-types list lets the serializer read and
    /// write the DtmNode subtypes and type-info classes.
    /// </summary>
    [Serializable]
    private class DtmNodeData
    {
      [NonSerialized]
      private static readonly Type[] DtmNodeKnownTypes = new Type[]
             {
               typeof (Fdt1DtmNode),
               typeof (Fdt2DtmNode),
               typeof (BlockTypeInfo),
               typeof (DeviceTypeInfo),
               typeof (ModuleTypeInfo)
             };

      private string _nodeData;

      /// <summary>
      /// Each get deserializes again, so every read returns a fresh DtmNode. Null or empty stored
      /// text reads as null, and setting null clears it.
      /// </summary>
      public DtmNode DtmNode
      {
        get
        {
          if (string.IsNullOrEmpty(_nodeData))
          {
            return null;
          }
          return Deserialize(_nodeData);
        }
        set
        {
          if (value == null)
          {
            _nodeData = null;
            return;
          }
          _nodeData = Serialize(value);
        }
      }

      private static DtmNode Deserialize(string nodeData)
      {
        StringReader reader = new StringReader(nodeData);
        using (XmlReader xmlReader = XmlReader.Create(reader))
        {
          DataContractSerializer serializer = new DataContractSerializer(typeof (DtmNode), DtmNodeKnownTypes);
          return (DtmNode) serializer.ReadObject(xmlReader);
        }
      }

      /// <summary>
      /// XmlWriter writes into the StringBuilder; Flush runs before ToString so any buffered output
      /// is in the builder.
      /// </summary>
      private static string Serialize(DtmNode dtmNode)
      {
        DataContractSerializer serializer = new DataContractSerializer(typeof (DtmNode), DtmNodeKnownTypes);
        StringBuilder builder = new StringBuilder();
        using (XmlWriter writer = XmlWriter.Create(builder))
        {
          serializer.WriteObject(writer, dtmNode);
          writer.Flush();
          return builder.ToString();
        }
      }
    }

    private const string ChangedParameterString = "*";

    /// <summary>
    /// Plain font for offline nodes; _onlineFont adds bold and italic for online and busy nodes.
    /// </summary>
    private readonly Font _offlineFont;

    private readonly Font _onlineFont;

    /// <summary>
    /// Root tree node loaded from resources by InitializeComponent. It stays for the control's
    /// lifetime, and only its children are cleared when a project closes.
    /// </summary>
    private readonly TreeNode _rootNode;

    /// <summary>
    /// A single saved cursor shared by StartWaitOperation and StopWaitOperation; a nested start
    /// call overwrites it, which DropNetworkViewTreeNode works around.
    /// </summary>
    private Cursor _cursorBeforeStartWaitOperation;

    private bool _allowLeftClickEdit;

    /// <summary>
    /// Set from AfterLabelEdit until the completion timer has run; while it is set,
    /// UpdateNodesForChangedParameter ignores parameter-change notifications.
    /// </summary>
    private bool _editInProgress;

    /// <summary>
    /// Set by a double click in MouseDown so that the next BeforeExpand or BeforeCollapse is
    /// cancelled once, and then cleared.
    /// </summary>
    private bool _preventExpand;

    /// <summary>
    /// Cleared while a label edit is open so that DragOver reports no drop effect.
    /// </summary>
    private bool _draggable;

    /// <summary>
    /// Set only inside TopologyMoveDTMWrapper so that the NodeAdded and NodeRemoved handlers skip
    /// notifications raised during the move.
    /// </summary>
    private bool _blockTopologyEvents;

    /// <summary>
    /// Function-menu controller from the latest GetMenuFromDevice call; its click event goes to
    /// OnDTMContextFunctionMenuClicked.
    /// </summary>
    private DTMFunctionMenuCtrl _menuCtrl;

    private IEnvironment _environment;

    private IEnvironmentGui _envGui;

    private IRuntimeFrame _container;

    /// <summary>
    /// Node whose label edit has just ended; labelEditCompleteTimer_Tick reformats it, reorders it
    /// and selects it again.
    /// </summary>
    private NetworkViewTreeNode _lastNodeEdited;

    private TreeNode _environmentNode;

    /// <summary>
    /// Non-null only between the cancelled first BeforeLabelEdit and the second, timer-started
    /// edit; see m_networkView_BeforeLabelEdit.
    /// </summary>
    private TreeNode _labelEditNode;

    /// <summary>
    /// XML template passed to the function-menu controller and to the channel dialog; set by
    /// OpenProject.
    /// </summary>
    private string _functionMenuXml;

    /// <summary>
    /// When true, right-clicking a node whose menu fell back to the reduced menu shows an error
    /// first; CustomizeReducedMenu sets it back to true.
    /// </summary>
    protected bool _displayReducedMenuError;

    /// <summary>
    /// Set during OpenProject and ResortTree so that AfterSelect, raised while nodes are inserted
    /// in bulk, neither fires selection events nor rebuilds menus.
    /// </summary>
    protected bool _pauseEvents;

    protected bool _useDeviceIcons;

    protected IFrameProject _frameProject;

    /// <summary>
    /// Topology of the open project; set in OpenProject and released, together with its event
    /// subscriptions, in CloseProject.
    /// </summary>
    protected ITopology _topology;

    /// <summary>
    /// Created once in the constructor and exposed through INetworkViewControl.Events; AfterSelect
    /// raises its selection change.
    /// </summary>
    protected NetworkViewControlEvents _events;

    protected System.Windows.Forms.TreeView m_networkView;

    protected ContextMenu m_dtmNodeContextMenu;

    private ImageList m_networkViewImages;

    private ContextMenu m_rootNodeContextMenu;

    private MenuItem rootMenuAddDtm;

    private MenuItem m_nodeMenuAddDtm;

    private MenuItem menuItem2;

    private MenuItem rootMenuProperties;

    private MenuItem m_nodeMenuRemoveDtm;

    private MenuItem menuItem1;

    private MenuItem m_nodeMenuEditTag;

    private MenuItem menuItem15;

    private MenuItem m_nodeMenuOnline;

    private MenuItem m_nodeMenuOffline;

    private MenuItem m_parSeparator;

    private MenuItem m_nodemenuItem_Upload;

    private MenuItem m_nodemenuItem_Download;

    private MenuItem m_nodemenuItem_UpDownCancel;

    private MenuItem m_nodeMenuChannelsSeparator;

    private MenuItem m_nodeMenuChannels;

    private MenuItem m_nodeMenuDocuSeparator;

    private MenuItem m_nodeMenuDocumentation;

    private MenuItem menuitem5;

    private MenuItem m_nodeMenuProperties;

    private ContextMenu m_environmentNodeContextMenu;

    private MenuItem envMenuAddDtm;

    private EventLog m_eventLog;

    private Timer m_lableEditTimer;

    private Timer m_labelEditCompleteTimer;

    private ContextMenu m_reducedNodeMenu;

    private MenuItem m_reducedMenuProperties;
    private IContainer components;

    /// <summary>
    /// InitializeComponent must run first, because the fonts copy m_networkView.Font and _rootNode
    /// is the first node loaded from resources.
    /// </summary>
    public NetworkViewControl()
    {
      _allowLeftClickEdit = true;
      InitializeComponent();
      _offlineFont = new Font(m_networkView.Font, FontStyle.Regular);
      _onlineFont = new Font(_offlineFont, FontStyle.Italic | FontStyle.Bold);
      _editInProgress = false;
      _displayReducedMenuError = true;
      _preventExpand = false;
      _pauseEvents = false;
      _useDeviceIcons = true;
      _blockTopologyEvents = false;
      _environment = null;
      _envGui = null;
      _frameProject = null;
      _container = null;
      _topology = null;
      _environmentNode = null;
      _rootNode = m_networkView.Nodes[0];
      _events = new NetworkViewControlEvents();
      _functionMenuXml = string.Empty;
      _lastNodeEdited = null;
      _menuCtrl = null;
      _draggable = true;
    }

    /// <summary>
    /// Progress 0 with a null message restores the plain label, and the menu is rebuilt when the
    /// selected node shows the finished DTM.
    /// </summary>
    public void DTMDownloadHasFinished(object sender, string dtmID, bool success)
    {
      // Errors are logged against the parent form and not rethrown, as in the other DTM-list
      // handlers registered by RegisterForDeviceStatusEvents.
      try
      {
        UpdateProgressOfNodes(0, null, dtmID, m_networkView.Nodes);
        AssignSelectedNodeContextMenu(dtmID);
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    /// <summary>
    /// Can be called from another thread. BeginInvoke posts the call to the control's UI thread and
    /// returns at once, and that second call, made on the UI thread, does the work.
    /// </summary>
    public void DTMParameterHasChanged(object sender, string dtmId)
    {
      try
      {
        if (InvokeRequired)
        {
          BeginInvoke(new Action<object, string>(DTMParameterHasChanged), new object[] {sender, dtmId});
          return;
        }
        // Passing true marks every node of this DTM as changed, which appends "*" and may move the
        // node among its siblings.
        UpdateNodesForChangedParameter(true, dtmId, m_networkView.Nodes);
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    /// <summary>
    /// When show is true, the percentage is painted into every node of this DTM and Update repaints
    /// before the event returns; when it is false, the plain label is restored.
    /// </summary>
    public void DTMProgressHasChanged(object sender, string dtmID, int progress, string message, bool show)
    {
      try
      {
        if (show)
        {
          UpdateProgressOfNodes(progress, message, dtmID, m_networkView.Nodes);
          Update();
        }
        else
        {
          UpdateProgressOfNodes(0, null, dtmID, m_networkView.Nodes);
        }
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    /// <summary>
    /// Changes only font and colour per node; the context menu is not rebuilt here.
    /// </summary>
    public void DTMStateHasChanged(object sender, string dtmID, DTMStateEnum dtmState, CommunicationError error)
    {
      try
      {
        UpdateStatusOfNodes(dtmState, dtmID, m_networkView.Nodes);
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    public void DTMUploadHasFinished(object sender, string dtmID, bool success)
    {
      try
      {
        UpdateProgressOfNodes(0, null, dtmID, m_networkView.Nodes);
        AssignSelectedNodeContextMenu(dtmID);
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    /// <summary>
    /// Shows the scan result XML as plain text in an OK dialog, then rebuilds the menu if the
    /// scanned DTM is the selected one.
    /// </summary>
    public void DTMScanFinished(object sender, string dtmID, string xmlScanResult)
    {
      StringBuilder stringBuilder = new StringBuilder(string.Format(CultureInfo.InvariantCulture, "Topology scan for DTM {0} done!\n", new object[]
                                                                                                                                          {
                                                                                                                                            dtmID
                                                                                                                                          }));
      stringBuilder.Append(xmlScanResult);
      _envGui.ShowDialog(string.Empty, stringBuilder.ToString(), "Topology scan finished", DTMDialog.MessageButtonsEnum.msgButtonsOK, DTMDialog.MessageTypeEnum.msgInformation, DTMDialog.DefaultMessageButtonsEnum.msgDefaultButtonsOK1, null, null);
      AssignSelectedNodeContextMenu(dtmID);
    }

    /// <summary>
    /// Works on the selected node; the nested using blocks dispose the dialog, the read-only
    /// catalog and the proxy in reverse order.
    /// </summary>
    protected void dtmNodeMenuChannels_Click(object sender, System.EventArgs eventArgs)
    {
      try
      {
        NetworkViewTreeNode networkNode = (NetworkViewTreeNode) m_networkView.SelectedNode;
        using (IDTMProxy dtmProxy = networkNode.DtmProxy)
        {
          using (IDTMCatalog dtmCatalog = _container.GetDTMCatalog(DataAccessModeEnum.dataModeReadOnly, null))
          {
            using (
              DTMChannelDisplayDialog channelDisplayDialog = new DTMChannelDisplayDialog(_functionMenuXml, dtmCatalog,
                                                                                         dtmProxy, _envGui)
              )
            {
              channelDisplayDialog.ShowDialog(ParentForm);
            }
          }
        }
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    /// <summary>
    /// Adds at the topology's root level, since no channel id and no parent node are passed; the
    /// selection dialog here also receives the topology.
    /// </summary>
    private void envMenuAddDtm_Click(object sender, System.EventArgs eventArgs)
    {
      IDTMCatalog dtmCatalog = null;
      try
      {
        dtmCatalog = _container.GetDTMCatalog(DataAccessModeEnum.dataModeReadOnly, null);
        DTMSelectionDialog dtmSelectionDialog = new DTMSelectionDialog(dtmCatalog, _topology);
        DialogResult dialogResult = dtmSelectionDialog.ShowDialog(_envGui, Parent);
        if (dialogResult == DialogResult.OK)
        {
          AddDTMToProjectAndTopology(true, dtmSelectionDialog.SelectedDevice, null, null);
        }
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
      finally
      {
        if (dtmCatalog != null)
        {
          dtmCatalog.Dispose();
        }
      }
    }

    /// <summary>
    /// Runs on the next message-loop pass after AfterLabelEdit (1 ms timer), after the TreeView has
    /// applied the edited text, and replaces that text with the formatted label. It disables the
    /// timer first so that it runs once per edit.
    /// </summary>
    private void labelEditCompleteTimer_Tick(object sender, System.EventArgs eventArgs)
    {
      try
      {
        m_labelEditCompleteTimer.Enabled = false;
        _draggable = true;
        FormatNodeLabel(_lastNodeEdited, _lastNodeEdited.Parent);
        SetParameterChangedAfterFormat(_lastNodeEdited);
        // A new tag changes the label, so the node may move among its siblings; selecting it again
        // afterwards keeps the selection on it.
        ReorderNode(_lastNodeEdited);
        m_networkView.SelectedNode = _lastNodeEdited;
        _lastNodeEdited = null;
        ParentForm.Activate();
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
      finally
      {
        // Done in finally so that parameter-change updates resume even if reformatting throws.
        _editInProgress = false;
      }
    }

    /// <summary>
    /// Starts an edit in two passes. The first BeforeLabelEdit cancels the edit, swaps the label
    /// for the bare TAG and arms m_lableEditTimer. The timer calls BeginEdit, which raises this
    /// event again with _labelEditNode set, so the second pass clears the field and lets the edit
    /// open on the TAG text alone.
    /// </summary>
    private void m_networkView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs eventArgs)
    {
      if (_labelEditNode == null)
      {
        NetworkViewTreeNode treeNode = (NetworkViewTreeNode) eventArgs.Node;
        IDTMListItem dtmItem = treeNode.DtmItem;
        if (dtmItem != null)
        {
          treeNode.Text = dtmItem.TAG;
        }
        eventArgs.CancelEdit = true;
        _labelEditNode = treeNode;
        m_lableEditTimer.Enabled = true;
        return;
      }
      _labelEditNode = null;
    }

    /// <summary>
    /// Consumes _preventExpand: after a double click the TreeView's own toggle is cancelled, and
    /// the flag is cleared so that later clicks expand and collapse normally.
    /// </summary>
    private void networkView_BeforeCollapse(object sender, TreeViewCancelEventArgs eventArgs)
    {
      try
      {
        eventArgs.Cancel = _preventExpand;
        _preventExpand = false;
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    private void networkView_BeforeExpand(object sender, TreeViewCancelEventArgs eventArgs)
    {
      try
      {
        eventArgs.Cancel = _preventExpand;
        _preventExpand = false;
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    private void m_reducedMenuProperties_Click(object sender, System.EventArgs eventArgs)
    {
      try
      {
        NetworkViewTreeNode networkNode = (NetworkViewTreeNode) m_networkView.SelectedNode;
        IPropertiesManager propertiesManager = new DialogPropertiesManager();
        propertiesManager.DisplayDeviceProperties(false, networkNode.DtmItem, ParentForm);
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    private void m_nodeMenuProperties_Click(object sender, System.EventArgs eventArgs)
    {
      try
      {
        NetworkViewTreeNode networkNode = (NetworkViewTreeNode) m_networkView.SelectedNode;
        IPropertiesManager propertiesManager = new DialogPropertiesManager();
        propertiesManager.DisplayDeviceProperties(false, networkNode.DtmItem, ParentForm);
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    /// <summary>
    /// Second pass of the edit start. _draggable is cleared so no drag starts over the edit box
    /// until labelEditCompleteTimer_Tick or the next left click sets it again.
    /// </summary>
    private void m_lableEditTimer_Tick(object sender, System.EventArgs eventArgs)
    {
      try
      {
        m_lableEditTimer.Enabled = false;
        if (_labelEditNode != null)
        {
          _draggable = false;
          _labelEditNode.BeginEdit();
        }
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    /// <summary>
    /// Label is null when the user cancels and empty when the text was cleared; both leave the TAG
    /// as it was. A different TAG is written through a fresh proxy and marks the node changed. The
    /// finally block turns label editing off and arms the completion timer even when writing the
    /// TAG throws.
    /// </summary>
    private void networkView_AfterLabelEdit(object sender, NodeLabelEditEventArgs eventArgs)
    {
      NetworkViewTreeNode node = (NetworkViewTreeNode) eventArgs.Node;
      try
      {
        _editInProgress = true;
        string newLabel = eventArgs.Label;
        if (newLabel != null && newLabel != "")
        {
          IDTMListItem dtmItem = node.DtmItem;
          // string.Compare here is culture-sensitive and case-sensitive, so a change of case alone
          // is written as a new TAG.
          if (string.Compare(newLabel, dtmItem.TAG) != 0)
          {
            using (IDTMProxy dtmProxy = node.DtmProxy)
            {
              dtmProxy.TAG = newLabel;
              node.ParameterChanged = true;
            }
          }
        }
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
      finally
      {
        m_networkView.LabelEdit = false;
        _lastNodeEdited = node;
        m_labelEditCompleteTimer.Enabled = true;
      }
    }

    /// <summary>
    /// Raises the selection event with the node's FullPath, then rebuilds the context menu for the
    /// new selection; unlike most handlers here it rethrows after logging.
    /// </summary>
    private void networkView_AfterSelect(object sender, TreeViewEventArgs eventArgs)
    {
      try
      {
        if (!_pauseEvents && eventArgs.Node != null)
        {
          string nodePath = eventArgs.Node.FullPath;
          _events.OnSelectionChange(sender, nodePath);
          AssignNodeContextMenu(eventArgs.Node);
        }
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
        throw;
      }
    }

    /// <summary>
    /// Opens the DTM's default function; the root and environment nodes are ignored by
    /// DisplayDeviceGui.
    /// </summary>
    private void networkView_DoubleClick(object sender, System.EventArgs eventArgs)
    {
      try
      {
        _preventExpand = false;
        TreeNode treeNode = m_networkView.SelectedNode;
        DisplayDeviceGui(treeNode);
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    /// <summary>
    /// Accepts two payloads: a NetworkViewTreeNode from this tree (moved, or copied when Ctrl is
    /// held) and a TypeInfoProvider stored under the "TypeInfoProvider" format (a new DTM from a
    /// catalogue). A drop on empty space does nothing.
    /// </summary>
    protected void networkView_DragDrop(object sender, DragEventArgs eventArgs)
    {
      IDTMCatalog dtmCatalog = null;
      IDTMListItem listItem = null;
      try
      {
        dtmCatalog = _container.GetDTMCatalog(DataAccessModeEnum.dataModeReadOnly, null);
        IDataObject data = eventArgs.Data;
        Point screenPoint = new Point(eventArgs.X, eventArgs.Y);
        Point clientPoint = m_networkView.PointToClient(screenPoint);
        TreeNode destNode = m_networkView.GetNodeAt(clientPoint);
        if (destNode != null)
        {
          if (data.GetDataPresent(NetworkViewTreeNode.Typeof))
          {
            NetworkViewTreeNode sourceNode =
              (NetworkViewTreeNode) data.GetData(typeof (NetworkViewTreeNode));
            // A source DTM that is online, online extended or busy is refused with a message.
            bool nodeIsBusy = CheckForBusyAndDisplayMessage(sourceNode);
            if (!nodeIsBusy)
            {
              DropNetworkViewTreeNode(dtmCatalog, eventArgs.KeyState, sourceNode, destNode);
            }
          }
          else
          {
            if (data.GetDataPresent("TypeInfoProvider"))
            {
              TypeInfoProvider deviceTypeInfo = (TypeInfoProvider) data.GetData("TypeInfoProvider");
              string channelId;
              // Only a result of 1 goes on. For a DTM destination that means a channel was picked;
              // for the root or environment node the result is 1 with a null channel id.
              int result = GetChannelIdForTreeNode(dtmCatalog, destNode, deviceTypeInfo.RequiredProtocols, out channelId);
              if (result == 1)
              {
                AddDTMToProjectAndTopology(true, deviceTypeInfo, channelId, destNode);
              }
            }
          }
        }
      }
      catch (Exception exception)
      {
        if (listItem != null)
        {
          _frameProject.DTMs.RemoveDTM(listItem.DTMID, true);
        }
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
      finally
      {
        if (dtmCatalog != null)
        {
          dtmCatalog.Dispose();
        }
      }
    }

    /// <summary>
    /// DragEnter allows any effect for either payload; DragOver narrows the effect for each target
    /// node.
    /// </summary>
    protected void networkView_DragEnter(object sender, DragEventArgs eventArgs)
    {
      try
      {
        IDataObject data = eventArgs.Data;
        bool isDtmListItem = data.GetDataPresent(NetworkViewTreeNode.Typeof);
        bool isValidDevice = data.GetDataPresent("TypeInfoProvider");
        if (isDtmListItem | isValidDevice)
        {
          eventArgs.Effect = DragDropEffects.All;
        }
        else
        {
          eventArgs.Effect = DragDropEffects.None;
        }
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    /// <summary>
    /// Starts from None on every call, so any target not matched below refuses the drop. Only DTM
    /// nodes and the root count as targets, so the environment node and empty space do not accept.
    /// </summary>
    protected void networkView_DragOver(object sender, DragEventArgs eventArgs)
    {
      try
      {
        eventArgs.Effect = DragDropEffects.None;
        if (_draggable)
        {
          IDataObject data = eventArgs.Data;
          Point screenPoint = new Point(eventArgs.X, eventArgs.Y);
          Point clientPoint = m_networkView.PointToClient(screenPoint);
          TreeNode destNode = m_networkView.GetNodeAt(clientPoint);
          if (destNode is NetworkViewTreeNode || destNode == _rootNode)
          {
            // Nodes whose DTM category is Unknown or Gateway do not accept drops.
            bool result = CheckForDeviceOrModuleNode(destNode);
            if (!result)
            {
              if (data.GetDataPresent(NetworkViewTreeNode.Typeof))
              {
                NetworkViewTreeNode dtmListItem =
                  (NetworkViewTreeNode) data.GetData(typeof (NetworkViewTreeNode));
                if (CheckForValidDrop(dtmListItem, destNode))
                {
                  // Tree nodes are offered as Move and catalogue entries as Copy;
                  // DropNetworkViewTreeNode still copies a tree node when Ctrl is held.
                  eventArgs.Effect = DragDropEffects.Move;
                }
              }
              else
              {
                if (data.GetDataPresent("TypeInfoProvider"))
                {
                  TypeInfoProvider deviceTypeInfo = (TypeInfoProvider) data.GetData("TypeInfoProvider");
                  if (CheckForValidDropFromCatalogue(deviceTypeInfo, destNode))
                  {
                    eventArgs.Effect = DragDropEffects.Copy;
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    /// <summary>
    /// Only left-button drags start. The TreeNode itself is the drag data, which DragOver and
    /// DragDrop read back by its type.
    /// </summary>
    protected void networkView_ItemDrag(object sender, ItemDragEventArgs eventArgs)
    {
      try
      {
        if (eventArgs.Button == MouseButtons.Left)
        {
          DoDragDrop(eventArgs.Item, DragDropEffects.All);
        }
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    /// <summary>
    /// Handled stays true for every key code listed in the switch, so the TreeView does not process
    /// them further. Apps and Shift+F10 build and show the selection's menu at the mouse position.
    /// </summary>
    protected void networkView_KeyDown(object sender, KeyEventArgs eventArgs)
    {
      try
      {
        bool handled = true;
        TreeNode selectedNode = m_networkView.SelectedNode;
        switch (eventArgs.KeyCode)
        {
          case Keys.Delete:
            OnKeyPressDelete();
            break;
          case Keys.C:
            if (eventArgs.Control)
            {
              OnKeyPressCtrlC();
            }
            break;
          case Keys.V:
            if (eventArgs.Control)
            {
              OnKeyPressCtrlV();
            }
            break;
          case Keys.X:
            if (eventArgs.Control)
            {
              OnKeyPressCtrlX();
            }
            break;
          case Keys.Apps:
            AssignNodeContextMenu(selectedNode);
            DisplayContextMenu(selectedNode);
            break;
          case Keys.F10:
            if (eventArgs.Shift)
            {
              AssignNodeContextMenu(selectedNode);
              DisplayContextMenu(selectedNode);
            }
            break;
          default:
            handled = false;
            break;
        }
        eventArgs.Handled = handled;
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    /// <summary>
    /// A left click runs UpdateTreeNodeSettings before it changes the selection, so LabelEdit turns
    /// on only when the clicked node was already selected; a second click on a selected node
    /// therefore starts renaming. Clicks == 2 arms _preventExpand for the double click.
    /// </summary>
    private void networkView_MouseDown(object sender, MouseEventArgs eventArgs)
    {
      try
      {
        _preventExpand = false;
        TreeNode selectedNode = m_networkView.GetNodeAt(eventArgs.X, eventArgs.Y);
        if (selectedNode != null)
        {
          if (eventArgs.Button == MouseButtons.Left)
          {
            UpdateTreeNodeSettings(selectedNode);
            if (eventArgs.Clicks == 2)
            {
              _preventExpand = true;
            }
            m_networkView.SelectedNode = selectedNode;
          }
          else if (eventArgs.Button == MouseButtons.Right)
          {
            m_networkView.SelectedNode = selectedNode;
            // If this node's menu is the reduced one, the unavailable-DTM message and the reduced
            // menu are shown right away.
            DisplayErrorOnReducedMenu(selectedNode);
          }
          else
          {
            m_networkView.SelectedNode = selectedNode;
          }
        }
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    /// <summary>
    /// Puts the first top-level node in the plain font once the control has loaded.
    /// </summary>
    private void NetworkViewControl_Load(object sender, System.EventArgs e)
    {
      try
      {
        if (m_networkView.Nodes.Count > 0)
        {
          m_networkView.Nodes[0].NodeFont = _offlineFont;
        }
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    /// <summary>
    /// Adds a child under the selected DTM. The selection dialog is limited by that DTM's list
    /// item, then the user picks a channel of the parent that fits the new DTM's required
    /// protocols. An empty channel id (the parent has no channels, or the dialog was cancelled or
    /// closed otherwise) stops without adding anything.
    /// </summary>
    protected void nodeMenuAddDtm_Click(object sender, System.EventArgs eventArgs)
    {
      IDTMCatalog dtmCatalog = null;
      try
      {
        dtmCatalog = _container.GetDTMCatalog(DataAccessModeEnum.dataModeReadOnly, null);
        NetworkViewTreeNode selectedNode = m_networkView.SelectedNode as NetworkViewTreeNode;
        if (selectedNode != null)
        {
          IDTMListItem dtmListItem = selectedNode.DtmItem;
          DTMSelectionDialog dtmSelectionDialog = new DTMSelectionDialog(dtmCatalog, dtmListItem);
          DialogResult result = dtmSelectionDialog.ShowDialog(_envGui, Parent);
          if (result == DialogResult.OK)
          {
            string channelId;
            using (IDTMProxy dtmProxy = selectedNode.DtmProxy)
            {
              Fdt.BusCategory[] requiredProtocols =
                TypeInfoProvider.Create(dtmSelectionDialog.SelectedDevice).RequiredProtocols;
              GetCommChannelId(dtmCatalog, dtmProxy, requiredProtocols, out channelId);
            }
            if (channelId == string.Empty)
            {
              return;
            }
            bool dtmWasAdded = AddDTMToProjectAndTopology(true, dtmSelectionDialog.SelectedDevice, channelId,
                                                          selectedNode);
            if (!dtmWasAdded)
            {
              DisplayMessage(_envGui, DTMDialog.MessageButtonsEnum.msgButtonsOK, DTMDialog.MessageTypeEnum.msgError,
                             "NetworkViewControl_DropError2");
            }
          }
        }
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
      finally
      {
        if (dtmCatalog != null)
        {
          dtmCatalog.Dispose();
        }
      }
    }

    /// <summary>
    /// Turns LabelEdit on and starts editing, which goes through the two-pass BeforeLabelEdit
    /// sequence.
    /// </summary>
    protected void nodeMenuEditTag_Click(object sender, System.EventArgs eventArgs)
    {
      try
      {
        NetworkViewTreeNode selectedNode = (NetworkViewTreeNode) m_networkView.SelectedNode;
        m_networkView.LabelEdit = true;
        selectedNode.BeginEdit();
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    protected void nodeMenuRemoveDtm_Click(object sender, System.EventArgs eventArgs)
    {
      try
      {
        NetworkViewTreeNode networkNode = (NetworkViewTreeNode) m_networkView.SelectedNode;
        RemoveDTMNode(networkNode);
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    /// <summary>
    /// Adds tree nodes from topology events, so DTMs added by any code path appear; ignored while a
    /// move runs through TopologyMoveDTMWrapper.
    /// </summary>
    public void OnTopologyNodeAdded(object sender, string nodeID, string parentNodeID)
    {
      try
      {
        if (!_blockTopologyEvents)
        {
          AddNodeAfterTopologyEvent(nodeID, parentNodeID);
          m_networkView.Update();
        }
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    /// <summary>
    /// Handled even while _blockTopologyEvents is set: the node is removed under its old parent and
    /// added again under the new one.
    /// </summary>
    public void OnTopologyNodeMoved(object sender, string nodeID, string fromTopologyNodeID, string fromChannelID,
                                    string toTopologyNodeID, string toChannelID)
    {
      try
      {
        RemoveNodeAfterTopologyEvent(nodeID, fromTopologyNodeID);
        AddNodeAfterTopologyEvent(nodeID, toTopologyNodeID);
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    public void OnTopologyNodeRemoved(object sender, string nodeID, string parentNodeID)
    {
      try
      {
        if (!_blockTopologyEvents)
        {
          RemoveNodeAfterTopologyEvent(nodeID, parentNodeID);
        }
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    /// <summary>
    /// Progress notifications are subscribed to but leave the tree unchanged.
    /// </summary>
    public void OnTopologyProgress(object sender, ProgressEventArgs args)
    {
    }

    /// <summary>
    /// Same as envMenuAddDtm_Click, except that the dialog receives only the catalog.
    /// </summary>
    protected void rootMenuAddDtm_Click(object sender, System.EventArgs eventArgs)
    {
      IDTMCatalog dtmCatalog = null;
      try
      {
        dtmCatalog = _container.GetDTMCatalog(DataAccessModeEnum.dataModeReadOnly, null);
        DTMSelectionDialog dtmSelectionDialog = new DTMSelectionDialog(dtmCatalog);
        DialogResult dialogResult = dtmSelectionDialog.ShowDialog(_envGui, Parent);
        if (dialogResult == DialogResult.OK)
        {
          AddDTMToProjectAndTopology(true, dtmSelectionDialog.SelectedDevice, null, null);
        }
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
      finally
      {
        if (dtmCatalog != null)
        {
          dtmCatalog.Dispose();
        }
      }
    }

    private void rootMenuProperties_Click(object sender, System.EventArgs eventArgs)
    {
      try
      {
        IPropertiesManager propertiesManager = new DialogPropertiesManager();
        propertiesManager.DisplayProjectProperties(false, _frameProject, ParentForm);
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
    }

    /// <summary>
    /// Runs the chosen function item on the selected node's DTM through a fresh proxy under the
    /// wait cursor; finally disposes the proxy and restores the cursor.
    /// </summary>
    private void OnDTMContextFunctionMenuClicked(object sender, DTMFunctionMenuClickedEventArgs e)
    {
      IDTMProxy dtmProxy = null;
      try
      {
        NetworkViewTreeNode treeNode = (NetworkViewTreeNode) m_networkView.SelectedNode;
        IDTMListItem dtmListItemItem = treeNode.DtmItem;
        StartWaitOperation(string.Empty);
        dtmProxy = dtmListItemItem.OpenDTM();
        dtmProxy.ExecuteFunction(e.FunctionItem);
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
      finally
      {
        if (dtmProxy != null)
        {
          dtmProxy.Dispose();
        }
        StopWaitOperation();
      }
    }

    /// <summary>
    /// The menu is rebuilt after the call and outside the try, so it shows the DTM's state once the
    /// upload has been requested; errors from the call itself are only logged.
    /// </summary>
    protected void m_nodemenuItem_Upload_Click(object sender, EventArgs e)
    {
      IDTMProxy dtmProxy = null;
      try
      {
        NetworkViewTreeNode networkNode = (NetworkViewTreeNode)m_networkView.SelectedNode;
        IDTMListItem dtmListItemItem = networkNode.DtmItem;
        dtmProxy = dtmListItemItem.OpenDTM();
        dtmProxy.UploadParameters();
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
      finally
      {
        if (dtmProxy != null)
        {
          dtmProxy.Dispose();
        }
      }
      AssignNodeContextMenu(m_networkView.SelectedNode);
    }

    /// <summary>
    /// Mirrors the upload handler, calling DownloadParameters instead.
    /// </summary>
    protected void m_nodemenuItem_Download_Click(object sender, EventArgs e)
    {
      IDTMProxy dtmProxy = null;
      try
      {
        NetworkViewTreeNode networkNode = (NetworkViewTreeNode)m_networkView.SelectedNode;
        IDTMListItem dtmListItemItem = networkNode.DtmItem;
        dtmProxy = dtmListItemItem.OpenDTM();
        dtmProxy.DownloadParameters();
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
      finally
      {
        if (dtmProxy != null)
        {
          dtmProxy.Dispose();
        }
      }
      AssignNodeContextMenu(m_networkView.SelectedNode);
    }

    /// <summary>
    /// Cancels the running operation on the selected DTM, then rebuilds the menu.
    /// </summary>
    private void m_nodemenuItem_UpDownloadCancel_Click(object sender, EventArgs e)
    {
      IDTMProxy dtmProxy = null;
      try
      {
        NetworkViewTreeNode networkNode = (NetworkViewTreeNode)m_networkView.SelectedNode;
        IDTMListItem dtmListItemItem = networkNode.DtmItem;
        dtmProxy = dtmListItemItem.OpenDTM();
        dtmProxy.CancelOperation();
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
      finally
      {
        if (dtmProxy != null)
        {
          dtmProxy.Dispose();
        }
      }
      AssignNodeContextMenu(m_networkView.SelectedNode);
    }

    /// <summary>
    /// The menu is rebuilt whether or not going offline succeeded.
    /// </summary>
    private void nodeMenuOffline_Click(object sender, System.EventArgs eventArgs)
    {
      try
      {
        SetDeviceOnOffline(false);
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
      AssignNodeContextMenu(m_networkView.SelectedNode);
    }

    private void nodeMenuOnline_Click(object sender, System.EventArgs eventArgs)
    {
      try
      {
        SetDeviceOnOffline(true);
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
      AssignNodeContextMenu(m_networkView.SelectedNode);
    }

    /// <summary>
    /// Drives the matching Add menu item from code. The first node is treated as the root, its
    /// first child as the environment node, and any other node uses the DTM node menu. The path is
    /// an index path such as SelectedNodePath returns; a lookup that returns null throws
    /// ArgumentException with a localized message, and every error is logged and rethrown.
    /// </summary>
    void INetworkViewControl.AddDTM(string parentNodePath)
    {
      try
      {
        TreeNode parentNode = GetNodeFromPath(parentNodePath);
        if (parentNode == null)
        {
          string txt = LoadString("NetworkViewControl_NoSuchNode");
          throw new ArgumentException(txt);
        }
        m_networkView.SelectedNode = parentNode;
        TreeNode envNode = m_networkView.Nodes[0];
        TreeNode topLevelNode = envNode.FirstNode;
        if (parentNode == envNode)
        {
          rootMenuAddDtm.PerformClick();
          return;
        }
        if (parentNode == topLevelNode)
        {
          envMenuAddDtm.PerformClick();
          return;
        }
        m_nodeMenuAddDtm.PerformClick();
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
        throw;
      }
    }

    /// <summary>
    /// Adds a given DTM type without the selection dialog. A channel prompt still appears when the
    /// parent DTM has channels, and nothing is added if it is cancelled.
    /// </summary>
    void INetworkViewControl.AddDTM(TypeInfoProvider dtmInfo, string parentNodePath)
    {
      try
      {
        if (dtmInfo == null)
        {
          throw new ArgumentNullException("dtmInfo");
        }
        TreeNode parentNode = GetNodeFromPath(parentNodePath);
        if (parentNode == null)
        {
          string txt = LoadString("NetworkViewControl_NoSuchNode");
          throw new ArgumentException(txt);
        }
        m_networkView.SelectedNode = parentNode;
        using (IDTMCatalog dtmCatalog = _container.GetDTMCatalog(DataAccessModeEnum.dataModeReadOnly, null))
        {
          string channelId;
          int result = GetChannelIdForTreeNode(dtmCatalog, parentNode, dtmInfo.RequiredProtocols, out channelId);
          if (result == 1)
          {
            AddDTMToProjectAndTopology(true, dtmInfo, channelId, parentNode);
          }
        }
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
        throw;
      }
    }

    /// <summary>
    /// Only DTM nodes can be edited; the root and environment nodes throw the localized disallowed
    /// message.
    /// </summary>
    void INetworkViewControl.EditTag(string nodePath)
    {
      try
      {
        TreeNode node = GetNodeFromPath(nodePath);
        if (node == null)
        {
          string txt = LoadString("NetworkViewControl_NoSuchNode");
          throw new ArgumentException(txt);
        }
        if (node as NetworkViewTreeNode == null)
        {
          string txt = LoadString("NetworkViewControl_OperationDisallowed");
          throw new ArgumentException(txt);
        }
        m_networkView.SelectedNode = node;
        m_nodeMenuEditTag.PerformClick();
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
        throw;
      }
    }

    /// <summary>
    /// Goes through the remove menu item, so the removal checks and the confirmation dialog still
    /// run.
    /// </summary>
    void INetworkViewControl.RemoveDTM(string nodePath)
    {
      try
      {
        TreeNode node = GetNodeFromPath(nodePath);
        if (node == null)
        {
          string txt = LoadString("NetworkViewControl_NoSuchNode");
          throw new ArgumentException(txt);
        }
        if (node as NetworkViewTreeNode == null)
        {
          string txt = LoadString("NetworkViewControl_OperationDisallowed");
          throw new ArgumentException(txt);
        }
        m_networkView.SelectedNode = node;
        m_nodeMenuRemoveDtm.PerformClick();
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
        throw;
      }
    }

    NetworkViewControlEvents INetworkViewControl.Events
    {
      get
      {
        return _events;
      }
    }

    /// <summary>
    /// Separator used in the index paths that SelectedNodePath returns and the path-taking members
    /// accept.
    /// </summary>
    string INetworkViewControl.PathSeparator
    {
      get
      {
        return m_networkView.PathSeparator;
      }
    }

    /// <summary>
    /// Topology node of the selected DTM node, or null when the root or environment node is
    /// selected.
    /// </summary>
    ITopologyNode INetworkViewControl.SelectedNode
    {
      get
      {
        ITopologyNode topologyNode = null;
        NetworkViewTreeNode treeNode = m_networkView.SelectedNode as NetworkViewTreeNode;
        if (treeNode != null)
        {
          topologyNode = treeNode.TopologyNode;
        }
        return topologyNode;
      }
    }

    /// <summary>
    /// Builds the menu for the selection, then returns a merged copy, so the caller's menu is
    /// separate from the one attached to the tree, which the next menu assignment may dispose.
    /// </summary>
    ContextMenu INetworkViewControl.SelectedNodeContextMenu
    {
      get
      {
        TreeNode selectedNode = m_networkView.SelectedNode;
        AssignNodeContextMenu(selectedNode);
        ContextMenu contextMenu = new ContextMenu();
        contextMenu.MergeMenu(m_networkView.ContextMenu);
        return contextMenu;
      }
    }

    /// <summary>
    /// Index path from the top level down; with the default backslash separator, "0\1\2" is the
    /// first top-level node, its second child, then that child's third child. GetNodeFromPath reads
    /// it back.
    /// </summary>
    string INetworkViewControl.SelectedNodePath
    {
      get
      {
        string nodePath;
        TreeNode selectedNode = m_networkView.SelectedNode;
        nodePath = FormatNodePath(selectedNode);
        return nodePath;
      }
    }

    /// <summary>
    /// Derived controls can return another menu here; DisposeDynamicCreatedContextMenu spares only
    /// the four designer menus, so any other menu returned here is disposed the next time the
    /// tree's menu is replaced.
    /// </summary>
    protected virtual ContextMenu RootContextMenu
    {
      get { return m_rootNodeContextMenu; }
    }

    /// <summary>
    /// Only top-level items are changed; submenu items keep their own state.
    /// </summary>
    protected void EnableAllMenuItems(bool enable, Menu menu)
    {
      foreach (MenuItem item in menu.MenuItems)
      {
        item.Enabled = enable;
      }
    }

    /// <summary>
    /// Channel id under which node is attached to the parent DTM, or null when the parent is not a
    /// DTM node; FormatNodeLabel shows it in brackets.
    /// </summary>
    protected string GetCommChannelIdFromParent(NetworkViewTreeNode node, TreeNode parentNode)
    {
      string deviceId = null;
      NetworkViewTreeNode parent = parentNode as NetworkViewTreeNode;
      if (parent != null)
      {
        string parentDeviceId = parent.DtmId;
        if (parentDeviceId != null)
        {
          IDTMTopologyNode topologyNode = (IDTMTopologyNode)node.TopologyNode;
          deviceId = topologyNode.GetCommChannelID(parentDeviceId);
        }
      }
      return deviceId;
    }

    /// <summary>
    /// Removes the node and inserts it again in sorted order among its siblings, between
    /// BeginUpdate and EndUpdate so the tree is not redrawn in between. The node keeps its
    /// children; callers select it again when needed, because removing it can change the selection.
    /// </summary>
    protected void ReorderNode(NetworkViewTreeNode nodeToReorder)
    {
      m_networkView.BeginUpdate();
      try
      {
        TreeNode parent = nodeToReorder.Parent;
        parent.Nodes.Remove(nodeToReorder);
        AddNodeWithSorting(parent, nodeToReorder);
      }
      finally
      {
        m_networkView.EndUpdate();
      }
    }

    /// <summary>
    /// Sorts every level depth-first with _pauseEvents set, so selection changes during reinsertion
    /// raise no selection events.
    /// </summary>
    protected void ResortTree()
    {
      m_networkView.BeginUpdate();
      try
      {
        _pauseEvents = true;
        ReorderNodeChildren(_rootNode);
      }
      finally
      {
        m_networkView.EndUpdate();
        _pauseEvents = false;
      }
    }

    /// <summary>
    /// Works on the selected DTM node only. The using block disposes the proxy on return, and
    /// finally restores the cursor.
    /// </summary>
    protected void SetDeviceOnOffline(bool online)
    {
      NetworkViewTreeNode networkNode = m_networkView.SelectedNode as NetworkViewTreeNode;
      if (networkNode != null)
      {
        string description;
        if (online)
        {
          description = UtilityManager.LoadString("NetworkViewControl_SetOnline");
        }
        else
        {
          description = UtilityManager.LoadString("NetworkViewControl_SetOffline");
        }
        StartWaitOperation(description);
        try
        {
          using (IDTMProxy dtmProxy = networkNode.DtmProxy)
          {
            if (online)
            {
              dtmProxy.GoOnline(ConnectMode.cmOnline);
              return;
            }
            dtmProxy.GoOffline(false);
            return;
          }
        }
        finally
        {
          StopWaitOperation();
        }
      }
    }

    /// <summary>
    /// Adding children is disabled for the Unknown and Gateway categories, the same ones
    /// CheckForDeviceOrModuleNode blocks as drop targets.
    /// </summary>
    protected void SetMenuItemStatus(IDTMProxy dtmProxy)
    {
      DtmCategory deviceType = dtmProxy.DTMDeviceTypeInfo.DTMType;
      if (deviceType == DtmCategory.Unknown || deviceType == DtmCategory.Gateway)
      {
        m_nodeMenuAddDtm.Enabled = false;
        return;
      }
      m_nodeMenuAddDtm.Enabled = true;
    }

    /// <summary>
    /// DTM-list handlers are detached while the project is asked to close and attached again if it
    /// stays open. Only a successful close clears the nodes under the root and the project
    /// references. Returns false when the user chose not to force the close.
    /// </summary>
    public bool CloseProject()
    {
      bool isCloseable = true;
      if (_frameProject != null)
      {
        IDTMList dtmList = _frameProject.DTMs;
        UnregisterFromDeviceStatusEvents(dtmList);
        isCloseable = TryCloseProject();
        if (!isCloseable)
        {
          RegisterForDeviceStatusEvents(dtmList);
        }
      }
      if (isCloseable)
      {
        _rootNode.Nodes.Clear();
        _environment = null;
        _envGui = null;
        _environmentNode = null;
        _frameProject = null;
        if (_topology != null)
        {
          UnregisterFromTopologyEvents();
          _topology = null;
        }
      }
      return isCloseable;
    }

    /// <summary>
    /// A DTM that is online or busy is refused with a message; otherwise it is exported and put on
    /// the clipboard as DtmNodeData.
    /// </summary>
    public void CopyDeviceToClipboard()
    {
      NetworkViewTreeNode networkNode = m_networkView.SelectedNode as NetworkViewTreeNode;
      if (networkNode != null)
      {
        bool nodeIsBusy = CheckForBusyAndDisplayMessage(networkNode);
        if (!nodeIsBusy)
        {
          ExportDtmNodeToClipboard(networkNode.DtmId);
        }
      }
    }

    /// <summary>
    /// Copies and then removes through RemoveDTMNode, which asks for confirmation; if the user
    /// declines or the removal checks fail, the node stays and the clipboard still holds the copy.
    /// </summary>
    public void CutDeviceToClipboard()
    {
      NetworkViewTreeNode networkNode = m_networkView.SelectedNode as NetworkViewTreeNode;
      if (networkNode != null)
      {
        bool nodeIsBusy = CheckForBusyAndDisplayMessage(networkNode);
        if (!nodeIsBusy)
        {
          ExportDtmNodeToClipboard(networkNode.DtmId);
          RemoveDTMNode(networkNode);
        }
      }
    }

    /// <summary>
    /// Closes any open project first; if that is refused, nothing else changes. Otherwise the image
    /// list is rebuilt, the references are stored, the environment node and the topology's root
    /// nodes are added, and events are subscribed only after the tree is built. _pauseEvents covers
    /// the build because AddNodeToTree selects each node it adds.
    /// </summary>
    public void OpenProject(IEnvironment environment, IFrameProject frameProject, IRuntimeFrame container,
                            string xmlFunctionTemplate)
    {
      _functionMenuXml = xmlFunctionTemplate;
      m_networkView.BeginUpdate();
      try
      {
        _pauseEvents = true;
        bool closed = CloseProject();
        if (closed)
        {
          RecreateImageList();
          _environment = environment;
          _envGui = environment.EnvironmentGui;
          _frameProject = frameProject;
          _container = container;
          _topology = _frameProject.Topology;
          IDTMList dtmList = _frameProject.DTMs;
          AddEnvironmentNode(dtmList);
          ITopologyNodeCollection rootNodes = _topology.RootNodes;
          AddAllChildren(dtmList, rootNodes, _rootNode);
          RegisterForDeviceStatusEvents(dtmList);
          RegisterForTopologyEvents();
        }
      }
      finally
      {
        _pauseEvents = false;
        m_networkView.EndUpdate();
        // Runs after _pauseEvents is cleared, so AfterSelect handles this selection normally.
        m_networkView.SelectedNode = _rootNode;
      }
    }

    /// <summary>
    /// Imports the clipboard DTM under the selected node after the channel prompt; when the new
    /// node ends up selected, tag editing starts so the copy can be renamed. Any failure is
    /// rethrown as ApplicationException with a localized message and the original exception inside
    /// it.
    /// </summary>
    public void PasteDeviceFromClipboard()
    {
      try
      {
        DtmNode dtmNode = GetDtmNodeFromClipboard();
        if (dtmNode == null)
        {
          return;
        }
        TreeNode parentNode = m_networkView.SelectedNode;
        using (IDTMCatalog dtmCatalog = _container.GetDTMCatalog(DataAccessModeEnum.dataModeReadOnly, null))
        {
          string channelId;
          TypeInfoProvider typeInfo = _frameProject.DTMs.GetTypeInfoProvider(dtmNode);
          int result = GetChannelIdForTreeNode(dtmCatalog, parentNode, typeInfo.RequiredProtocols, out channelId);
          if (result == 1)
          {
            string newNodeId;
            bool added = AddDTMToProjectAndTopology(true, dtmNode, channelId, parentNode, out newNodeId);
            if (added)
            {
              NetworkViewTreeNode selectedNode = m_networkView.SelectedNode as NetworkViewTreeNode;
              if (selectedNode != null && selectedNode.DtmId == newNodeId)
              {
                m_nodeMenuEditTag.PerformClick();
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        throw new ApplicationException(LoadString("NetworkViewControl_ErrorPasting"), ex);
      }
    }

    /// <summary>
    /// After saving, the whole tree is walked to remove every node's "*" marker.
    /// </summary>
    public void SaveProject(bool saveAll)
    {
      _frameProject.SaveProject(saveAll);
      ClearAllChangedNodes(m_networkView.Nodes);
    }

    public bool AllowLeftClickEdit
    {
      get { return _allowLeftClickEdit; }
      set { _allowLeftClickEdit = value; }
    }

    public bool UseDeviceIcons
    {
      get { return _useDeviceIcons; }
      set { _useDeviceIcons = value; }
    }
    
    /// <summary>
    /// Loads the message text from resources by its id and shows it through DisplayRawMessage.
    /// </summary>
    public static DTMDialog.ResultMessageEnum DisplayMessage(IEnvironmentGui envGui, DTMDialog.MessageButtonsEnum buttons,
                                                             DTMDialog.MessageTypeEnum icon, string strId)
    {
      DTMDialog.ResultMessageEnum resultMessageEnum;
      string message = LoadString(strId);
      resultMessageEnum = DisplayRawMessage(envGui, buttons, icon, message);
      return resultMessageEnum;
    }

    /// <summary>
    /// Picks a localized title for each icon kind; any other kind uses the enum name as the title.
    /// The first button is the default.
    /// </summary>
    public static DTMDialog.ResultMessageEnum DisplayRawMessage(IEnvironmentGui envGui,
                                                                DTMDialog.MessageButtonsEnum buttons,
                                                                DTMDialog.MessageTypeEnum icon, string message)
    {
      DTMDialog.ResultMessageEnum resultMessageEnum;
      string title;
      switch (icon)
      {
        case DTMDialog.MessageTypeEnum.msgExclamation:
          title = LoadString("NetworkViewControl_ExclamationIcon");
          break;
        case DTMDialog.MessageTypeEnum.msgQuestion:
          title = LoadString("NetworkViewControl_QuestionIcon");
          break;
        case DTMDialog.MessageTypeEnum.msgInformation:
          title = LoadString("NetworkViewControl_InformationIcon");
          break;
        case DTMDialog.MessageTypeEnum.msgError:
          title = LoadString("NetworkViewControl_ErrorIcon");
          break;
        default:
          title = icon.ToString();
          break;
      }
      resultMessageEnum = envGui.ShowDialog(string.Empty, message, title, buttons, icon, DTMDialog.DefaultMessageButtonsEnum.msgDefaultButtons1, null, null);
      return resultMessageEnum;
    }

    public static string LoadString(string resId)
    {
      return UtilityManager.LoadString(resId);
    }

    /// <summary>
    /// Paste is refused during a label edit and when the clipboard holds no DtmNodeData. Otherwise
    /// the topology decides whether the stored DTM type fits under the selected DTM, or at root
    /// level when the selection is not a DTM node.
    /// </summary>
    public virtual bool ValidateClipboardDataForPaste()
    {
      bool canPaste = false;
      if (!m_networkView.LabelEdit)
      {
        DtmNode dtmNode = GetDtmNodeFromClipboard();
        if (dtmNode != null)
        {
          TypeInfoProvider newDtmInfo = _frameProject.DTMs.GetTypeInfoProvider(dtmNode);
          string nodeId = null;
          NetworkViewTreeNode node = m_networkView.SelectedNode as NetworkViewTreeNode;
          if (node != null)
          {
            nodeId = node.DtmId;
          }
          canPaste = _frameProject.Topology.ValidateFitDTM(newDtmInfo, nodeId);
        }
      }
      return canPaste;
    }

    public virtual bool ValidateNetworkNodeForCopy()
    {
      bool isNetworkNode = false;
      NetworkViewTreeNode networkNode = m_networkView.SelectedNode as NetworkViewTreeNode;
      if (networkNode != null)
      {
        isNetworkNode = true;
      }
      return isNetworkNode;
    }

    /// <summary>
    /// Only DTM nodes without child nodes can be cut.
    /// </summary>
    public virtual bool ValidateNetworkNodeForCut()
    {
      bool canCut = false;
      NetworkViewTreeNode networkNode = m_networkView.SelectedNode as NetworkViewTreeNode;
      if (networkNode != null)
      {
        int nodeCount = m_networkView.SelectedNode.Nodes.Count;
        if (nodeCount == 0)
        {
          canCut = true;
        }
      }
      return canCut;
    }

    /// <summary>
    /// True when node1 sorts before or equal to node2, by logical compare of the labels without
    /// their trailing "*". AddNodeWithSorting inserts before the first sibling for which this is
    /// false, so equal labels go after existing ones. Example: "Valve - V10*" against "Valve - V9"
    /// compares "Valve - V10" with "Valve - V9"; 10 &gt; 9, so the result is false.
    /// </summary>
    protected virtual bool CompareNodes(NetworkViewTreeNode node1, NetworkViewTreeNode node2)
    {
      string label1 = node1.Text;
      string label2 = node2.Text;
      if (node1.ParameterChanged)
      {
        label1 = label1.Remove(label1.Length - 1, 1);
      }
      if (node2.ParameterChanged)
      {
        label2 = label2.Remove(label2.Length - 1, 1);
      }
      return StrCmpLogicalW(label1, label2) <= 0;
    }

    /// <summary>
    /// Shows the documentation submenu only when the DTM type has help entries, and refills it each
    /// time with one item per entry wired to that entry's handler.
    /// </summary>
    protected virtual void CustomizeAdditionalDocumentationMenu(IDTMListItem listItem, ContextMenu nodeMenu)
    {
      HelpInfo[] helpInfos = listItem.DTMTypeInfo.HelpInfos;
      bool enabled = helpInfos.Length != 0;
      m_nodeMenuDocuSeparator.Visible = enabled;
      m_nodeMenuDocumentation.Visible = enabled;
      m_nodeMenuDocumentation.MenuItems.Clear();
      if (enabled)
      {
        for (int index = 0; index < helpInfos.Length; index++)
        {
          HelpInfo helpInfo = helpInfos[index];
          m_nodeMenuDocumentation.MenuItems.Add(helpInfo.Label, helpInfo.HandleEvent);
        }
      }
    }

    /// <summary>
    /// A busy DTM gets every top-level item disabled except cancel; otherwise add and edit are
    /// enabled, and SetMenuItemStatus may disable add again. Runs on the designer menu, whose
    /// enabled states SetNormalMenu restores afterwards.
    /// </summary>
    protected virtual void CustomizeNodeMenu(IDTMProxy dtmProxy, ContextMenu nodeMenu)
    {
      UpdateOnlineOfflineMenuItemsStatus(dtmProxy);
      UpdateCommChannelMenuItemsStatus(dtmProxy);
      UpdateOnlineOperationMenuItemsStatus(dtmProxy);
      bool isBusy = dtmProxy.DTMState == DTMStateEnum.csBusy;
      if (isBusy)
      {
        EnableAllMenuItems(false, nodeMenu);
        m_nodemenuItem_UpDownCancel.Enabled = true;
        return;
      }
      m_nodeMenuAddDtm.Enabled = true;
      m_nodeMenuEditTag.Enabled = true;
      SetMenuItemStatus(dtmProxy);
    }

    /// <summary>
    /// Hook for derived controls; the base version only sets _displayReducedMenuError back to true.
    /// </summary>
    protected virtual void CustomizeReducedMenu(IDTMListItem dtmItem, ContextMenu reducedMenu)
    {
      if (!_displayReducedMenuError)
      {
        _displayReducedMenuError = true;
      }
    }

    /// <summary>
    /// Runs the DTM's default function under the wait cursor on the parent form, and restores the
    /// cursor in finally.
    /// </summary>
    protected virtual void DisplayDeviceGui(TreeNode treeNode)
    {
      NetworkViewTreeNode networkNode = treeNode as NetworkViewTreeNode;
      if (networkNode != null)
      {
        Cursor saveCursor = ParentForm.Cursor;
        ParentForm.Cursor = Cursors.WaitCursor;
        try
        {
          using (IDTMProxy dtmProxy = networkNode.DtmProxy)
          {
            dtmProxy.ExecuteDefaultFunction();
            return;
          }
        }
        finally
        {
          ParentForm.Cursor = saveCursor;
        }
      }
    }

    /// <summary>
    /// Builds "[channel] - type name - tag". The bracket part appears only when the node hangs
    /// under a DTM parent, and the literal "TAG" stands in when the tag is empty. Example: channel
    /// "CH1", type "Valve", tag "V-101" gives "[CH1] - Valve - V-101"; at root level with no tag it
    /// gives "Valve - TAG". Any "*" or progress suffix is overwritten, and callers add it back
    /// afterwards.
    /// </summary>
    protected virtual void FormatNodeLabel(NetworkViewTreeNode node, TreeNode parentNode)
    {
      IDTMListItem dtmListItem = node.DtmItem;
      string deviceName = dtmListItem.DTMTypeInfo.Name;
      string tag = dtmListItem.TAG;
      StringBuilder stringBuilder = new StringBuilder();
      string channelIdFromParent = GetCommChannelIdFromParent(node, parentNode);
      if (channelIdFromParent != null)
      {
        stringBuilder.Append("[").Append(channelIdFromParent).Append("] - ");
      }
      stringBuilder.Append(deviceName);
      if (tag != null && tag != "")
      {
        stringBuilder.Append(" - ").Append(tag);
      }
      else
      {
        stringBuilder.Append(" - TAG");
      }
      node.Text = stringBuilder.ToString();
    }

    /// <summary>
    /// The base version saves the current cursor and shows the wait cursor; the operation text is
    /// available to overrides.
    /// </summary>
    protected virtual void StartWaitOperation(string operation)
    {
      _cursorBeforeStartWaitOperation = ParentForm.Cursor;
      ParentForm.Cursor = Cursors.WaitCursor;
    }

    /// <summary>
    /// DoEvents pumps pending messages, such as repaints queued during the operation, before the
    /// saved cursor is put back.
    /// </summary>
    protected virtual void StopWaitOperation()
    {
      System.Windows.Forms.Application.DoEvents();
      ParentForm.Cursor = _cursorBeforeStartWaitOperation;
    }

    /// <summary>
    /// Busy gives grey text in the bold italic font; online or online extended gives black bold
    /// italic and a layout pass; every other state gives plain black.
    /// </summary>
    protected virtual void UpdateNodeState(DTMStateEnum dtmState, NetworkViewTreeNode node)
    {
      switch (dtmState)
      {
        case DTMStateEnum.csBusy:
          SetDeviceBusy(node);
          return;
        case DTMStateEnum.csOnlineExtended:
        case DTMStateEnum.csOnline:
          SetDeviceOnline(node);
          return;
        default:
          SetDeviceOffline(node);
          return;
      }
    }

    /// <summary>
    /// True only for the Unknown and Gateway categories; the root and environment nodes give false.
    /// </summary>
    private static bool CheckForDeviceOrModuleNode(TreeNode node)
    {
      NetworkViewTreeNode networkNode = node as NetworkViewTreeNode;
      if (networkNode != null)
      {
        IDTMListItem dtmListItem = networkNode.DtmItem;
        DtmCategory type = dtmListItem.DTMTypeInfo.DTMType;
        return type == DtmCategory.Unknown || type == DtmCategory.Gateway;
      }
      return false;
    }

    /// <summary>
    /// The menu shows the selected node only, so it is rebuilt when that node shows the DTM whose
    /// operation finished.
    /// </summary>
    private void AssignSelectedNodeContextMenu(string dtmId)
    {
      NetworkViewTreeNode selectedNode = m_networkView.SelectedNode as NetworkViewTreeNode;
      if (selectedNode != null && selectedNode.DtmId == dtmId)
      {
        AssignNodeContextMenu(selectedNode);
      }
    }

    /// <summary>
    /// Appends the "*" marker after FormatNodeLabel has rebuilt the text, so it must follow every
    /// reformat for the marker to survive.
    /// </summary>
    private static void SetParameterChangedAfterFormat(NetworkViewTreeNode node)
    {
      if (node.ParameterChanged)
      {
        string text = new StringBuilder(node.Text).Append("*").ToString();
        node.Text = text;
      }
    }

    /// <summary>
    /// Depth-first. Each topology child that is a DTM node and has an entry in the project list
    /// becomes a tree node, and its own children follow; other topology nodes and their subtrees
    /// are skipped.
    /// </summary>
    private void AddAllChildren(IDTMList dtmList, ITopologyNodeCollection children, TreeNode treeNode)
    {
      foreach (ITopologyNode node in children)
      {
        if (node is IDTMTopologyNode)
        {
          string nodeId = node.NodeID;
          IDTMListItem item = dtmList[nodeId];
          if (item != null)
          {
            TreeNode newTreeNode = AddNodeToTree(item, node, treeNode);
            ITopologyNodeCollection unitChildren = node.ChildNodes;
            AddAllChildren(dtmList, unitChildren, newTreeNode);
          }
        }
      }
    }

    /// <summary>
    /// Only children of root comm-channel nodes go under the environment node.
    /// </summary>
    private void AddAllEnvironmentNodes(IDTMList dtmList)
    {
      ITopologyNodeCollection rootNodes = _topology.RootNodes;
      foreach (ITopologyNode node in rootNodes)
      {
        if (node is ICommChannelNode)
        {
          ITopologyNodeCollection children = node.ChildNodes;
          AddAllChildren(dtmList, children, _environmentNode);
        }
      }
    }

    private bool AddDTMToProjectAndTopology(bool validateAdd, DTMCatalogData.DeviceTypeInfoEntry info, string channelId,
                                            TreeNode parentNode)
    {
      bool result;
      TypeInfoProvider deviceTypeInfo = TypeInfoProvider.Create(info);
      result = AddDTMToProjectAndTopology(validateAdd, deviceTypeInfo, channelId, parentNode);
      return result;
    }

    /// <summary>
    /// Adds the DTM to the project, waits for FDT2 items to reach the running state, then places
    /// the DTM in the topology under the parent DTM and channel. Nothing goes into the topology
    /// when the add returns null, the state is still undefined or the id already exists. If the
    /// topology add returns null or throws, the inner finally takes the DTM out of the project
    /// again. The parent proxy is opened first and disposed at the end.
    /// </summary>
    private bool AddDTMToProjectAndTopology(bool validateAdd, TypeInfoProvider info, string channelId,
                                            TreeNode parentNode)
    {
      bool result = false;
      IDTMProxy dtmProxyParent = null;
      StartWaitOperation(LoadString("NetworkViewControl_AddingNode"));
      try
      {
        NetworkViewTreeNode parent = parentNode as NetworkViewTreeNode;
        if (parent != null)
        {
          dtmProxyParent = parent.DtmProxy;
        }
        IDTMListItem listItem = _frameProject.DTMs.AddDtm(info);
        IFdt2DTMListItem item = listItem as IFdt2DTMListItem;
        if (item != null)
        {
          item.WaitForRunningState();
        }
        if ((listItem != null) && (listItem.DTMState != DTMStateEnum.csUndefined) && (!_topology.AllNodes.Contains(listItem.DTMID)))
        {
          try
          {
            string parentNodeId = (parent != null) ? parent.DtmId : null;
            // No tree node is created here; nodes are added from the topology's NodeAdded handler.
            IDTMTopologyNode topologyNode = _topology.AddDTM(listItem.DTMID, parentNodeId, channelId, validateAdd);
            if (topologyNode != null)
            {
              // FDT2 parents are given the new child's id through SetChildBusAddresses; parents
              // with an older FDT version are not.
              if (dtmProxyParent != null && dtmProxyParent.FdtVersion >= FDTVersion.FdtVersion2)
              {
                dtmProxyParent.SetChildBusAddresses(new [] {listItem.DTMID});
              }
              // Refreshes the new DTM's label and marks it changed, so it shows "*".
              DTMParameterHasChanged(null, listItem.DTMID);
              result = true;
            }
          }
          finally
          {
            if (!result)
            {
              _frameProject.DTMs.RemoveDTM(listItem.DTMID, true);
            }
          }
        }
      }
      finally
      {
        if (dtmProxyParent != null)
        {
          dtmProxyParent.Dispose();
        }
        StopWaitOperation();
      }
      return result;
    }
    /// <summary>
    /// Starts from originTag, or from the item's TAG when originTag is null or empty, cut to 256
    /// characters, and compares case-insensitively with the tags of every other DTM in the project.
    /// On each clash a number is appended to originTag, starting at 2. Example: originTag "Valve"
    /// with "VALVE" taken gives "Valve2"; with "VALVE2" also taken, "Valve3".
    /// </summary>
    private string CreateUniqueTag(IDTMListItem dtmItem, string originTag)
    {
      string uniqueTag = string.IsNullOrEmpty(originTag) ? dtmItem.TAG : originTag;
      int maxLength = 256;
      if (uniqueTag.Length > maxLength) { uniqueTag = uniqueTag.Substring(0, maxLength); } int uniquePostfixCounter = 0;
      var existingTags =
        _frameProject.DTMs.Where(item => item != dtmItem).
        Select(item => item.TAG.ToUpper()).ToList();
      while (existingTags.Contains(uniqueTag.ToUpper()))
      {
        uniquePostfixCounter++;
        uniqueTag = GenerateNameWithNumer(originTag, uniquePostfixCounter + 1, maxLength);
      }
      return uniqueTag;
    }
    /// <summary>
    /// numberLength counts digits: the loop grows it while number is at least 10 to that power, so
    /// 9 gives 1 and 12 gives 2. The base is cut so that base and digits stay within maxLength; a
    /// 256-character base with 12 keeps 254 characters and appends "12".
    /// </summary>
    private string GenerateNameWithNumer(string baseName, int number, int maxLength)
    {
      int numberLength = 1;
      for (; number >= Math.Pow(10, numberLength); numberLength++){}
      int maxBaseNameLength = Math.Min(baseName.Length + numberLength, maxLength);
      return baseName.Substring(0, maxBaseNameLength - numberLength) + number.ToString("D");
    }
    /// <summary>
    /// Same flow as the TypeInfoProvider overload for an exported DtmNode, using ImportDTM; it
    /// neither waits for the running state nor sets child bus addresses. newNodeId holds the new
    /// DTM id on success and null otherwise.
    /// </summary>
    private bool AddDTMToProjectAndTopology(bool validateAdd, DtmNode info, string channelId, TreeNode parentNode,
                                            out string newNodeId)
    {
      bool result = false;
      newNodeId = null;
      IDTMProxy dtmProxyParent = null;
      StartWaitOperation(LoadString("NetworkViewControl_AddingNode"));
      try
      {
        if (parentNode != null)
        {
          NetworkViewTreeNode parent = parentNode as NetworkViewTreeNode;
          if (parent != null)
          {
            dtmProxyParent = parent.DtmProxy;
          }
        }

        IDTMListItem listItem = _frameProject.DTMs.ImportDTM(info);
        if ((listItem != null) && (!_topology.AllNodes.Contains(listItem.DTMID)))
        {
          try
          {
            string parentNodeId = null;
            NetworkViewTreeNode parent = parentNode as NetworkViewTreeNode;
            if (parent != null)
            {
              parentNodeId = parent.DtmId;
            }
            IDTMTopologyNode topologyNode = _topology.AddDTM(listItem.DTMID, parentNodeId, channelId, validateAdd);
            if (topologyNode != null)
            {
              DTMParameterHasChanged(null, listItem.DTMID);
              result = true;
              newNodeId = listItem.DTMID;
            }
          }
          finally
          {
            if (!result)
            {
              _frameProject.DTMs.RemoveDTM(listItem.DTMID, true);
            }
          }
        }
      }
      finally
      {
        if (dtmProxyParent != null)
        {
          dtmProxyParent.Dispose();
        }
        StopWaitOperation();
      }
      return result;
    }

    /// <summary>
    /// Adds the environment node, with image 1, only when the environment exposes comm channels;
    /// otherwise _environmentNode stays null.
    /// </summary>
    private void AddEnvironmentNode(IDTMList dtmList)
    {
      IEnvironmentCommChannels commChannels = _environment.EnvironmentCommChannels;
      if (commChannels != null)
      {
        string label = LoadString("NetworkViewControl_EnvironmentNodeLabel");
        _environmentNode = new TreeNode(label, 1, 1)
                             {
                               NodeFont = _offlineFont
                             };
        _rootNode.Nodes.Add(_environmentNode);
        AddAllEnvironmentNodes(dtmList);
        _environmentNode.EnsureVisible();
      }
    }

    /// <summary>
    /// A null parent id means a root-level DTM, added under the root if it is in the project list;
    /// otherwise a copy is added under every tree node whose DTM id equals the parent id.
    /// </summary>
    private void AddNodeAfterTopologyEvent(string nodeId, string parentNodeId)
    {
      if (parentNodeId == null)
      {
        IDTMList dtmList = _frameProject.DTMs;
        IDTMListItem item = dtmList[nodeId];
        if (item != null)
        {
          FindNodeInDtmListAndAdd(nodeId, _rootNode);
        }
      }
      else
      {
        RecurseTreeAndAddNodes(nodeId, parentNodeId, m_networkView.Nodes);
      }
    }

    /// <summary>
    /// Each inserted node is scrolled into view and selected, which raises AfterSelect unless
    /// _pauseEvents is set.
    /// </summary>
    private NetworkViewTreeNode AddNodeToTree(IDTMListItem dtmItem, ITopologyNode topologyNode, TreeNode parentNode)
    {
      NetworkViewTreeNode networkNode = new NetworkViewTreeNode(dtmItem, topologyNode);
      SetNodeIcon(networkNode);
      networkNode.NodeFont = _offlineFont;
      FormatNodeLabel(networkNode, parentNode);
      AddNodeWithSorting(parentNode, networkNode);
      networkNode.EnsureVisible();
      m_networkView.SelectedNode = networkNode;
      return networkNode;
    }

    /// <summary>
    /// Scans the siblings in order and inserts before the first DTM sibling that should come after
    /// the new node, or appends at the end; plain TreeNode siblings are skipped in the comparison.
    /// The node is expanded either way.
    /// </summary>
    private void AddNodeWithSorting(TreeNode parentNode, NetworkViewTreeNode nodeToAdd)
    {
      TreeNodeCollection siblingNodes = parentNode.Nodes;
      bool nodeWasInserted = false;
      foreach (TreeNode existingNode in siblingNodes)
      {
        NetworkViewTreeNode networkNode = existingNode as NetworkViewTreeNode;
        if (networkNode != null)
        {
          bool insertSource = CompareNodes(networkNode, nodeToAdd);
          if (!insertSource)
          {
            siblingNodes.Insert(existingNode.Index, nodeToAdd);
            nodeToAdd.Expand();
            nodeWasInserted = true;
            break;
          }
        }
      }
      if (!nodeWasInserted)
      {
        siblingNodes.Add(nodeToAdd);
        nodeToAdd.Expand();
      }
    }

    /// <summary>
    /// Disposes the previously built menu, then picks the root, environment or per-DTM menu;
    /// SetNormalMenu builds the per-DTM one.
    /// </summary>
    private void AssignNodeContextMenu(TreeNode clickedNode)
    {
      DisposeDynamicCreatedContextMenu();
      if (clickedNode == _rootNode)
      {
        m_networkView.ContextMenu = RootContextMenu;
        return;
      }
      if (clickedNode == _environmentNode)
      {
        m_networkView.ContextMenu = m_environmentNodeContextMenu;
        return;
      }
      SetNormalMenu(clickedNode);
    }

    /// <summary>
    /// SetNormalMenu builds a new menu object each time. Any menu that is not one of the four
    /// designer menus is detached and disposed here, so a built menu lives until the next
    /// assignment.
    /// </summary>
    private void DisposeDynamicCreatedContextMenu()
    {
      ContextMenu contextMenu = m_networkView.ContextMenu;
      if ((contextMenu != m_rootNodeContextMenu)
          && (contextMenu != m_dtmNodeContextMenu)
          && (contextMenu != m_reducedNodeMenu)
          && (contextMenu != m_environmentNodeContextMenu))
      {
        m_networkView.ContextMenu = null;
        contextMenu.Dispose();
      }
    }

    /// <summary>
    /// Returns true and tells the user when the DTM is online, online extended or busy; any other
    /// state returns false without a message.
    /// </summary>
    private bool CheckForBusyAndDisplayMessage(NetworkViewTreeNode networkNode)
    {
      switch (networkNode.DtmItem.DTMState)
      {
        case DTMStateEnum.csOnline:
        case DTMStateEnum.csOnlineExtended:
        case DTMStateEnum.csBusy:
          DisplayMessage(_envGui, DTMDialog.MessageButtonsEnum.msgButtonsOK, DTMDialog.MessageTypeEnum.msgInformation,
                         "NetworkViewControl_NoOpAsOnline");
          return true;

        default:
          return false;
      }
    }

    /// <summary>
    /// Refuses when the source's full path text occurs inside the destination's, which covers
    /// dropping onto the source itself or onto a descendant. Otherwise the topology decides whether
    /// the source DTM's type fits under the destination DTM, or at root level for the root node.
    /// </summary>
    private bool CheckForValidDrop(NetworkViewTreeNode source, TreeNode destination)
    {
      string sourceDtmTreePath = source.FullPath;
      string destinationDtmTreePath = destination.FullPath;
      int index = destinationDtmTreePath.IndexOf(sourceDtmTreePath);
      if (index == -1)
      {
        string newParentDtmId = source.DtmId;
        string oldParentDtmId = null;
        NetworkViewTreeNode parent = destination as NetworkViewTreeNode;
        if (parent != null)
        {
          oldParentDtmId = parent.DtmId;
        }
        IDTMListItem childDtmListItem = _frameProject.DTMs[newParentDtmId];
        return _topology.ValidateFitDTM(childDtmListItem.DTMTypeInfo, oldParentDtmId);
      }
      return false;
    }

    private bool CheckForValidDropFromCatalogue(TypeInfoProvider dtmDeviceTypeInfo, TreeNode destNode)
    {
      string oldParentDtmId = null;
      NetworkViewTreeNode parent = destNode as NetworkViewTreeNode;
      if (parent != null)
      {
        oldParentDtmId = parent.DtmId;
      }
      return _topology.ValidateFitDTM(dtmDeviceTypeInfo, oldParentDtmId);
    }

    /// <summary>
    /// True only for a topology node with no parents and no children that is also not found among
    /// the root nodes, a failed lookup showing as an exception; the caller then also removes the
    /// DTM from the project list.
    /// </summary>
    private bool CheckRemoveFromDTMList(NetworkViewTreeNode node)
    {
      ITopologyNode topNode = node.TopologyNode;
      ITopologyNodeCollection parents = topNode.ParentNodes;
      ITopologyNodeCollection children = topNode.ChildNodes;
      if (parents.Count() == 0 && children.Count() == 0)
      {
        ITopologyNodeCollection rootNodes = _topology.RootNodes;
        string nodeId = topNode.NodeID;
        try
        {
          ITopologyNode rootNode = rootNodes[nodeId];
        }
        catch (Exception)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Clears the changed flag on every DTM node, which reformats each one and may re-sort it.
    /// </summary>
    private void ClearAllChangedNodes(TreeNodeCollection nodes)
    {
      foreach (TreeNode node in nodes)
      {
        NetworkViewTreeNode networkNode = node as NetworkViewTreeNode;
        if (networkNode != null)
        {
          UpdateNodeForChangedParameter(false, networkNode);
        }
        TreeNodeCollection children = node.Nodes;
        ClearAllChangedNodes(children);
      }
    }

    /// <summary>
    /// Shows the tree's current menu at the mouse position unless DisplayErrorOnReducedMenu has
    /// already shown the reduced menu.
    /// </summary>
    private void DisplayContextMenu(TreeNode node)
    {
      bool error = DisplayErrorOnReducedMenu(node);
      if (!error)
      {
        Point mousePosition = Control.MousePosition;
        mousePosition = PointToClient(mousePosition);
        m_networkView.ContextMenu.Show(this, mousePosition);
      }
    }

    /// <summary>
    /// Acts only when the current menu is the reduced menu and the flag allows it. The warning
    /// names the unavailable DTM (ProgId for FDT 1.2x type info, Name for FDT2, empty otherwise),
    /// then the reduced menu is shown here and true is returned. The cast assumes a DTM node, which
    /// holds because within this class only SetNormalMenu assigns the reduced menu.
    /// </summary>
    private bool DisplayErrorOnReducedMenu(TreeNode node)
    {
      bool rValue = false;
      if (m_networkView.ContextMenu == m_reducedNodeMenu && _displayReducedMenuError)
      {
        NetworkViewTreeNode networkNode = (NetworkViewTreeNode)node;
        Point mousePosition = Control.MousePosition;
        mousePosition = PointToClient(mousePosition);
        string dtmName = string.Empty;
        TypeInfoProvider dtmListItemTypeInfo = networkNode.DtmItem.DTMTypeInfo;
        if (dtmListItemTypeInfo is Fdt12xTypeInfoProvider) 
        {
          dtmName = ((Fdt12xTypeInfoProvider)dtmListItemTypeInfo).DtmProgId;
        }
        else if (dtmListItemTypeInfo is Fdt2TypeInfoProvider)
        {
          dtmName = ((Fdt2TypeInfoProvider)dtmListItemTypeInfo).Name;
        }
        string message = UtilityManager.LoadString("NetworkViewControl_DTMNotAvailable");
        string completeMessage = string.Format(message, dtmName);
        DisplayRawMessage(_envGui, DTMDialog.MessageButtonsEnum.msgButtonsOK, DTMDialog.MessageTypeEnum.msgExclamation, completeMessage);
        m_networkView.SelectedNode = node;
        m_reducedNodeMenu.Show(this, mousePosition);
        rValue = true;
      }
      return rValue;
    }

    /// <summary>
    /// Without Ctrl the DTM is moved in the topology; with Ctrl it is exported and imported again
    /// as a new DTM under the destination. Nothing happens unless the channel step returns 1.
    /// </summary>
    private void DropNetworkViewTreeNode(IDTMCatalog dtmCatalogue, int keyState, NetworkViewTreeNode sourceNode,
                                         TreeNode destNode)
    {
      string sourceNodeId = sourceNode.DtmId;
      string destParentId = null;
      NetworkViewTreeNode destParent = destNode as NetworkViewTreeNode;
      if (destParent != null)
      {
        destParentId = destParent.DtmId;
      }
      string channelId;
      int result = GetChannelIdForTreeNode(dtmCatalogue, destNode, sourceNode.DtmItem.DTMTypeInfo.RequiredProtocols, out channelId);
      if (result == 1)
      {
        StartWaitOperation(LoadString("NetworkViewControl_MovingNode"));
        try
        {
          // Bit 8 of DragEventArgs.KeyState is set while the Ctrl key is held.
          const int leftCtrlModifier = 8;
          if ((keyState & leftCtrlModifier) == 0)
          {
            string sourceModuleDevId = null;
            NetworkViewTreeNode sourceParent = sourceNode.Parent as NetworkViewTreeNode;
            if (sourceParent != null)
            {
              sourceModuleDevId = sourceParent.DtmId;
            }
            const bool validate = true;
            TopologyMoveDTMWrapper(sourceNodeId, sourceModuleDevId, destParentId, channelId, validate);
          }
          else
          {
            DtmNode dtmNode = _frameProject.DTMs.ExportDTM(sourceNodeId);
            string newDtmNodeId;
            // AddDTMToProjectAndTopology runs its own Start/StopWaitOperation, which overwrites
            // the saved cursor with the wait cursor; restoring it lets the outer StopWaitOperation
            // put back the cursor from before the drop.
            Cursor cursorBeforeDrop = _cursorBeforeStartWaitOperation;
            try
            {
              AddDTMToProjectAndTopology(false, dtmNode, channelId, destNode, out newDtmNodeId);
            }
            finally
            {
              _cursorBeforeStartWaitOperation = cursorBeforeDrop;
            }
          }
        }
        finally
        {
          StopWaitOperation();
        }
      }
    }

    /// <summary>
    /// Walks down from the top-level collection, parsing each component as an index into the
    /// current level. Example: "0\2" takes the first top-level node, then its third child. A
    /// non-numeric component throws FormatException.
    /// </summary>
    private TreeNode FindNodeByIndex(IEnumerable<string> pathComponents)
    {
      TreeNode node = null;
      TreeNodeCollection nodes = m_networkView.Nodes;
      foreach (string pathComponent in pathComponents)
      {
        int index = int.Parse(pathComponent);
        node = nodes[index];
        if (node == null)
        {
          break;
        }
        nodes = node.Nodes;
      }
      return node;
    }

    /// <summary>
    /// Adds the DTM and its whole topology subtree under parentNode with redrawing suspended.
    /// </summary>
    private void FindNodeInDtmListAndAdd(string nodeId, TreeNode parentNode)
    {
      IDTMList dtmList = _frameProject.DTMs;
      IDTMListItem listItem = dtmList[nodeId];
      ITopologyNodeCollection allNodes = _topology.AllNodes;
      ITopologyNode topologyNode = allNodes[nodeId];
      m_networkView.BeginUpdate();
      try
      {
        NetworkViewTreeNode childTreeNode = AddNodeToTree(listItem, topologyNode, parentNode);
        ITopologyNodeCollection nodeChildren = topologyNode.ChildNodes;
        AddAllChildren(dtmList, nodeChildren, childTreeNode);
      }
      finally
      {
        m_networkView.EndUpdate();
      }
    }

    /// <summary>
    /// Builds the index path from the node up to the top level; see PrependPathComponent.
    /// </summary>
    private string FormatNodePath(TreeNode node)
    {
      int index = node.Index;
      string nodePath = index.ToString();
      TreeNode parentNode = node.Parent;
      if (parentNode != null)
      {
        PrependPathComponent(parentNode, ref nodePath);
      }
      return nodePath;
    }

    /// <summary>
    /// A DTM destination prompts for a channel through GetCommChannelId; any other node returns 1
    /// with a null channel id, meaning root level. The parent's proxy is disposed after the prompt.
    /// </summary>
    private int GetChannelIdForTreeNode(IDTMCatalog dtmCatalogue, TreeNode destNode, Fdt.BusCategory[] requiredProtocols, out string channelId)
    {
      int result = 1;
      channelId = null;
      NetworkViewTreeNode parentNetworkNode = destNode as NetworkViewTreeNode;
      if (parentNetworkNode != null)
      {
        using (IDTMProxy dtmOfParent = parentNetworkNode.DtmProxy)
        {
          result = GetCommChannelId(dtmCatalogue, dtmOfParent, requiredProtocols, out channelId);
        }
      }
      return result;
    }

    /// <summary>
    /// Returns 1 with the chosen channel id after OK, -1 on Cancel, and 0 with an empty id when the
    /// DTM has no channels or the dialog ends any other way. Only 1 leads to an add.
    /// </summary>
    private int GetCommChannelId(IDTMCatalog dtmCatalogue, IDTMProxy dtmProxy, Fdt.BusCategory[] requiredProtocols, out string channelId)
    {
      int result = 0;
      channelId = string.Empty;
      int channelCount = dtmProxy.CommChannels.Count();
      if (channelCount != 0)
      {
        DTMChannelSelectionDialog dtmSelectionDialog = new DTMChannelSelectionDialog();
        DialogResult dialogResult = dtmSelectionDialog.ShowDialog(Parent, dtmCatalogue, dtmProxy, requiredProtocols);
        if (dialogResult == DialogResult.OK)
        {
          channelId = dtmSelectionDialog.SelectedChannelId;
          result = 1;
        }
        else
        {
          if (dialogResult == DialogResult.Cancel)
          {
            result = -1;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// The separator is replaced by a newline before splitting, so a separator longer than one
    /// character still splits correctly with a char split.
    /// </summary>
    private TreeNode GetNodeFromPath(string nodePath)
    {
      string tmpNodePath = nodePath;
      string pathSeparator = m_networkView.PathSeparator;
      tmpNodePath = tmpNodePath.Replace(pathSeparator, "\n");
      char[] pathSeparators = new[] { '\n' };
      string[] pathComponents = tmpNodePath.Split(pathSeparators);
      return FindNodeByIndex(pathComponents);
    }

    /// <summary>
    /// Index of the first item whose text matches the Channels item text, ignoring case, or -1 when
    /// none matches.
    /// </summary>
    private int GetInsertionIndex(ContextMenu contextMenu)
    {
      int result = -1;
      string searchString = m_nodeMenuChannels.Text;
      Menu.MenuItemCollection collection = contextMenu.MenuItems;
      foreach (MenuItem menuItem in collection)
      {
        if (string.Compare(menuItem.Text, searchString, true) == 0)
        {
          result = menuItem.Index;
          break;
        }
      }
      return result;
    }

    /// <summary>
    /// Creates a new controller on every call and keeps it in _menuCtrl. A template load error is
    /// logged and the menu is still built; the click handler is attached after building.
    /// </summary>
    private ContextMenu GetMenuFromDevice(IDTMProxy dtmProxy)
    {
      _menuCtrl = new DTMFunctionMenuCtrl();
      ContextMenu deviceContextMenu;
      try
      {
        _menuCtrl.LoadMenuTemplate(_functionMenuXml);
      }
      catch (Exception ex)
      {
        UtilityManager.LogEntryPointError(ex, ParentForm);
      }
      deviceContextMenu = _menuCtrl.BuildMenu(dtmProxy);
      _menuCtrl.DTMContextFunctionMenuClicked += OnDTMContextFunctionMenuClicked;
      return deviceContextMenu;
    }

    /// <summary>
    /// Builds a fresh menu from the standard node menu and puts the device's function items in
    /// front of the Channels entry. Each pass moves item 0 of deviceMenu: it is taken out of
    /// deviceMenu before it is added (Mono's Add does not do that itself). count is read before the loop.
    /// </summary>
    private ContextMenu InsertDeviceMenuToStandardMenu(ContextMenu deviceMenu)
    {
      ContextMenu resultMenu = new ContextMenu();
      resultMenu.MergeMenu(m_dtmNodeContextMenu);
      Menu.MenuItemCollection menuItemCollection = resultMenu.MenuItems;
      // Device items go just before Channels in the merged copy; MergeMenu adds copies of the
      // designer items, so the designer menu itself is unchanged.
      int index = GetInsertionIndex(resultMenu);
      int count = deviceMenu.MenuItems.Count;
      for (int i = 0; i < count; i++)
      {
        MenuItem item = deviceMenu.MenuItems[0];
        deviceMenu.MenuItems.RemoveAt(0);
        menuItemCollection.Add(index, item);
        index++;
      }
      return resultMenu;
    }

    /// <summary>
    /// Copy, paste and cut each ask the matching Validate method first and show an information
    /// message when refused.
    /// </summary>
    private void OnKeyPressCtrlC()
    {
      bool canCopy = ValidateNetworkNodeForCopy();
      if (canCopy)
      {
        CopyDeviceToClipboard();
        return;
      }
      DisplayMessage(_envGui, DTMDialog.MessageButtonsEnum.msgButtonsOK,
                     DTMDialog.MessageTypeEnum.msgInformation, "NetworkViewControl_CantCopy");
    }

    private void OnKeyPressCtrlV()
    {
      bool canPaste = ValidateClipboardDataForPaste();
      if (canPaste)
      {
        PasteDeviceFromClipboard();
        return;
      }
      DisplayMessage(_envGui, DTMDialog.MessageButtonsEnum.msgButtonsOK,
                     DTMDialog.MessageTypeEnum.msgInformation, "NetworkViewControl_CantPaste");
    }

    private void OnKeyPressCtrlX()
    {
      bool canCut = ValidateNetworkNodeForCut();
      if (canCut)
      {
        CutDeviceToClipboard();
        return;
      }
      DisplayMessage(_envGui, DTMDialog.MessageButtonsEnum.msgButtonsOK,
                     DTMDialog.MessageTypeEnum.msgInformation, "NetworkViewControl_CantCut");
    }

    /// <summary>
    /// Delete goes through the same confirmed removal as the menu; non-DTM nodes are ignored.
    /// </summary>
    private void OnKeyPressDelete()
    {
      NetworkViewTreeNode networkNode = m_networkView.SelectedNode as NetworkViewTreeNode;
      if (networkNode != null)
      {
        RemoveDTMNode(networkNode);
      }
    }

    /// <summary>
    /// Recurses upward and puts each ancestor's index in front. Example: a node at index 2 under a
    /// node at index 1 under the root at index 0 ends as "0\1\2" with the default separator.
    /// </summary>
    private void PrependPathComponent(TreeNode node, ref string nodePath)
    {
      int index = node.Index;
      nodePath = new StringBuilder(index.ToString()).Append(m_networkView.PathSeparator).Append(nodePath).ToString();
      TreeNode parentNode = node.Parent;
      if (parentNode != null)
      {
        PrependPathComponent(parentNode, ref nodePath);
      }
    }

    /// <summary>
    /// Visits the whole tree without stopping at the first match, so the node is added under every
    /// parent that matches.
    /// </summary>
    private void RecurseTreeAndAddNodes(string nodeId, string parentNodeId, TreeNodeCollection nodes)
    {
      foreach (TreeNode node in nodes)
      {
        NetworkViewTreeNode networkNode = node as NetworkViewTreeNode;
        if (networkNode != null)
        {
          string currDtmId = networkNode.DtmId;
          if (parentNodeId == currDtmId)
          {
            FindNodeInDtmListAndAdd(nodeId, networkNode);
          }
        }
        TreeNodeCollection nodeChildren = node.Nodes;
        RecurseTreeAndAddNodes(nodeId, parentNodeId, nodeChildren);
      }
    }

    /// <summary>
    /// Replaces the image list with a fresh copy of the resource images, dropping the device icons
    /// that SetNodeIcon appended for an earlier project, so new icon indices start right after the
    /// resource images.
    /// </summary>
    private void RecreateImageList()
    {
      m_networkViewImages.Dispose();
      m_networkViewImages = null;
      ResourceManager resources = new ResourceManager(typeof (NetworkViewControl));
      m_networkViewImages = new ImageList(components)
                              {
                                ColorDepth = ColorDepth.Depth8Bit,
                                ImageSize = new Size(16, 16),
                                ImageStream = ((ImageListStreamer)(resources.GetObject("m_networkViewImages.ImageStream"))),
                                TransparentColor = Color.Transparent
                              };
      m_networkView.ImageList = m_networkViewImages;
    }

    /// <summary>
    /// Mirror of RecurseTreeAndAddNodes: under every tree node whose DTM id equals parentNodeId,
    /// the children with nodeId are removed.
    /// </summary>
    private void RecurseTreeAndRemoveNodes(string nodeId, string parentNodeId, TreeNodeCollection nodes)
    {
      foreach (TreeNode node in nodes)
      {
        NetworkViewTreeNode networkNode = node as NetworkViewTreeNode;
        if (networkNode != null)
        {
          string currDtmId = networkNode.DtmId;
          if (parentNodeId == currDtmId)
          {
            RemoveAllChildrenWithSameId(nodeId, networkNode);
          }
        }
        TreeNodeCollection nodeChildren = node.Nodes;
        RecurseTreeAndRemoveNodes(nodeId, parentNodeId, nodeChildren);
      }
    }

    /// <summary>
    /// Depth-first: each child's own children are sorted before the child is removed and inserted
    /// again in order.
    /// </summary>
    private void ReorderNodeChildren(TreeNode node)
    {
      TreeNodeCollection children = node.Nodes;
      IEnumerator childEnum = children.GetEnumerator();
      while (childEnum.MoveNext())
      {
        TreeNode treeNode = (TreeNode)childEnum.Current;
        ReorderNodeChildren(treeNode);
        NetworkViewTreeNode networkNode = treeNode as NetworkViewTreeNode;
        if (networkNode != null)
        {
          node.Nodes.Remove(networkNode);
          AddNodeWithSorting(node, networkNode);
        }
      }
    }

    /// <summary>
    /// DTMChanged and DTMParameterChanged share one handler; every handler attached here is
    /// detached again in UnregisterFromDeviceStatusEvents.
    /// </summary>
    private void RegisterForDeviceStatusEvents(IDTMList dtmList)
    {
      DTMListEvents events = dtmList.Events;
      events.DTMChanged += DTMParameterHasChanged;
      events.DTMDownloadFinished += DTMDownloadHasFinished;
      events.DTMParameterChanged += DTMParameterHasChanged;
      events.DTMProgress += DTMProgressHasChanged;
      events.DTMStateChanged += DTMStateHasChanged;
      events.DTMUploadFinished += DTMUploadHasFinished;
    }

    private void RegisterForTopologyEvents()
    {
      TopologyEvents topologyEvents = _topology.Events;
      topologyEvents.NodeAdded += OnTopologyNodeAdded;
      topologyEvents.NodeMoved += OnTopologyNodeMoved;
      topologyEvents.NodeRemoved += OnTopologyNodeRemoved;
      topologyEvents.Progress += OnTopologyProgress;
    }

    /// <summary>
    /// Removes every child whose DTM id is nodeId. count is the starting number of children, and
    /// numRemoved is the index of the next unchecked child; it advances only past kept children,
    /// because removing one shifts the rest down. Example: children A, X, B with X removed: index 0
    /// keeps A, index 1 removes X, then index 1 keeps B.
    /// </summary>
    private void RemoveAllChildrenWithSameId(string nodeId, TreeNode parent)
    {
      TreeNodeCollection childrenNodes = parent.Nodes;
      int count = childrenNodes.Count;
      int numRemoved = 0;
      for (int i = 0; i < count; i++)
      {
        NetworkViewTreeNode networkNode = childrenNodes[numRemoved] as NetworkViewTreeNode;
        if ((networkNode != null) && (networkNode.DtmId == nodeId))
        {
          bool removeCompletely = CheckRemoveFromDTMList(networkNode);
          if (removeCompletely)
          {
            IDTMList dtmList = _frameProject.DTMs;
            try
            {
              // A DTMStartException on the first removal is logged, and the removal is tried again
              // with the flag set to true.
              dtmList.RemoveDTM(nodeId, false);
            }
            catch (DTMStartException exe)
            {
              UtilityManager.LogEntryPointError(exe, ParentForm);
              dtmList.RemoveDTM(nodeId, true);
            }
          }
          networkNode.Remove();
        }
        else
        {
          numRemoved++;
        }
      }
    }

    /// <summary>
    /// Checks the whole subtree under the wait cursor, then asks for confirmation. 1 allows
    /// removal, -2 means a DTM's GUI is open and gets its own message, and any other result gets
    /// the general cannot-remove message. On Yes the subtree is removed bottom-up and the parent
    /// becomes the selection.
    /// </summary>
    private void RemoveDTMNode(NetworkViewTreeNode networkNode)
    {
      StartWaitOperation(UtilityManager.LoadString("NetworkViewControl_RemovingNode")); int validRespValue;
      try
      {
        validRespValue = ValidateRemovalOfNodeAndAllChildren(networkNode);
      }
      finally
      {
        StopWaitOperation();
      }
      if (validRespValue > 0)
      {
        DTMDialog.ResultMessageEnum result = DisplayMessage(_envGui,
                                                            DTMDialog.MessageButtonsEnum.msgButtonsYesNo,
                                                            DTMDialog.MessageTypeEnum.msgQuestion,
                                                            "NetworkViewControl_ConfirmRemoval");
        if (result == DTMDialog.ResultMessageEnum.msgResultYes)
        {
          StartWaitOperation(UtilityManager.LoadString("NetworkViewControl_RemovingNode"));
          try
          {
            TreeNode parent = networkNode.Parent;
            RemoveDTMNodeAndAllChildren(networkNode);
            m_networkView.SelectedNode = parent;
          }
          finally
          {
            StopWaitOperation();
          }
        }
      }
      else
      {
        if (validRespValue == -2)
        {
          DisplayMessage(_envGui,
                         DTMDialog.MessageButtonsEnum.msgButtonsOK,
                         DTMDialog.MessageTypeEnum.msgError,
                         "NetworkViewControl_CantRemoveGui");
          return;
        }
        DisplayMessage(_envGui,
                       DTMDialog.MessageButtonsEnum.msgButtonsOK,
                       DTMDialog.MessageTypeEnum.msgError,
                       "NetworkViewControl_CantRemove");
      }
    }

    /// <summary>
    /// Removes the children before the parent, each through the topology with its parent id. Each
    /// pass reads Nodes[0], so the loop expects the previous child's tree node to have left the
    /// collection; in this class that happens in RemoveAllChildrenWithSameId, reached from the
    /// NodeRemoved handler.
    /// </summary>
    private void RemoveDTMNodeAndAllChildren(NetworkViewTreeNode networkNode)
    {
      int totalChildren = networkNode.Nodes.Count;
      for (int i = 0; i < totalChildren; i++)
      {
        NetworkViewTreeNode childNode =
          (NetworkViewTreeNode) networkNode.Nodes[0];
        RemoveDTMNodeAndAllChildren(childNode);
      }
      _topology.RemoveDTM(networkNode.DtmId, networkNode.ParentNodeId, true);
    }

    /// <summary>
    /// A null parent id removes the root-level copies under the root if the DTM is in the project
    /// list; otherwise removal happens under every matching parent.
    /// </summary>
    private void RemoveNodeAfterTopologyEvent(string nodeId, string parentNodeId)
    {
      if (parentNodeId == null)
      {
        IDTMList dtmList = _frameProject.DTMs;
        IDTMListItem item = dtmList[nodeId];
        if (item != null)
        {
          RemoveAllChildrenWithSameId(nodeId, _rootNode);
        }
      }
      else
      {
        RecurseTreeAndRemoveNodes(nodeId, parentNodeId, m_networkView.Nodes);
      }
    }

    private void SetDeviceBusy(NetworkViewTreeNode node)
    {
      node.ForeColor = Color.Gray;
      node.NodeFont = _onlineFont;
    }

    private void SetDeviceOffline(NetworkViewTreeNode node)
    {
      node.NodeFont = _offlineFont;
      node.ForeColor = Color.Black;
    }

    private void SetDeviceOnline(NetworkViewTreeNode node)
    {
      node.NodeFont = _onlineFont;
      node.ForeColor = Color.Black;
      node.TreeView.PerformLayout();
    }

    /// <summary>
    /// With device icons on and an icon present, the icon is resized to the list's image size and
    /// appended, and its new index is used for both states. Otherwise the category picks one of the
    /// resource images, and any other category keeps the default index.
    /// </summary>
    private void SetNodeIcon(NetworkViewTreeNode networkNode)
    {
      IDTMListItem dtmItem = networkNode.DtmItem;
      int imageNumber = -1;
      if (_useDeviceIcons)
      {
        Icon icon = dtmItem.DeviceIcon;
        if (icon != null)
        {
          imageNumber = m_networkViewImages.Images.Count;
          m_networkViewImages.Images.Add(new Icon(icon, m_networkViewImages.ImageSize));
        }
      }
      if (imageNumber > -1)
      {
        networkNode.ImageIndex = imageNumber;
        networkNode.SelectedImageIndex = imageNumber;
        return;
      }
      DtmCategory dtmType = dtmItem.DTMTypeInfo.DTMType;
      switch (dtmType)
      {
        case DtmCategory.Host:
          networkNode.ImageIndex = 4;
          networkNode.SelectedImageIndex = 4;
          return;

        case DtmCategory.Communication:
          networkNode.ImageIndex = 2;
          networkNode.SelectedImageIndex = 2;
          return;

        case DtmCategory.Gateway:
          networkNode.ImageIndex = 5;
          networkNode.SelectedImageIndex = 5;
          return;

        case DtmCategory.Unknown:
          networkNode.ImageIndex = 3;
          networkNode.SelectedImageIndex = 3;
          break;
        default:
          return;
      }
    }

    /// <summary>
    /// Attaches the designer menu first, records its items' enabled states, customizes it for the
    /// DTM, builds the device function menu (all disabled when busy) and merges both into a new
    /// menu that becomes the tree's menu. The finally block restores the recorded states so the
    /// designer menu stays as designed. If opening the proxy or any of these steps fails, the
    /// reduced menu is used instead; the cursor is restored in every case.
    /// </summary>
    private void SetNormalMenu(TreeNode treeNode)
    {
      NetworkViewTreeNode networkNode = (NetworkViewTreeNode)treeNode;
      m_networkView.ContextMenu = m_dtmNodeContextMenu;
      Cursor saveCursor = Cursor.Current;
      try
      {
        Cursor.Current = Cursors.WaitCursor;
        try
        {
          using (IDTMProxy dtmProxy = networkNode.DtmProxy)
          {
            ContextMenu resultMenu;
            bool[] designerStates = m_dtmNodeContextMenu.MenuItems.Cast<MenuItem>().Select(item => item.Enabled).ToArray();
            try
            {
              CustomizeNodeMenu(dtmProxy, m_dtmNodeContextMenu);
              CustomizeAdditionalDocumentationMenu(networkNode.DtmItem, m_dtmNodeContextMenu);
              using (ContextMenu deviceMenu = GetMenuFromDevice(dtmProxy))
              {
                if (dtmProxy.DTMState == DTMStateEnum.csBusy)
                {
                  EnableAllMenuItems(false, deviceMenu);
                }
                resultMenu = InsertDeviceMenuToStandardMenu(deviceMenu);
              }
            }
            finally
            {
              for (int i = 0; i < designerStates.Length; i++)
              {
                m_dtmNodeContextMenu.MenuItems[i].Enabled = designerStates[i];
              }
            }
            m_networkView.ContextMenu = resultMenu;
          }
        }
        catch
        {
          CustomizeReducedMenu(networkNode.DtmItem, m_reducedNodeMenu);
          m_networkView.ContextMenu = m_reducedNodeMenu;
        }
      }
      catch (Exception exception)
      {
        UtilityManager.LogEntryPointError(exception, ParentForm);
      }
      finally
      {
        Cursor.Current = saveCursor;
      }
    }

    /// <summary>
    /// Sets _blockTopologyEvents while the topology moves the DTM, so add and remove notifications
    /// are skipped, then marks the DTM changed; the flag is cleared in finally.
    /// </summary>
    private void TopologyMoveDTMWrapper(string dtmId, string fromParentId, string toParentId, string toChannelId, bool validate)
    {
      _blockTopologyEvents = true;
      try
      {
        _topology.MoveDTM(dtmId, fromParentId, toParentId, toChannelId, validate);
        DTMParameterHasChanged(null, dtmId);
      }
      finally
      {
        _blockTopologyEvents = false;
      }
    }

    /// <summary>
    /// Asks the project to close normally. On failure the user sees the error and chooses: No, the
    /// default, keeps the project open and returns false; Yes forces the close.
    /// </summary>
    private bool TryCloseProject()
    {
      bool successful = true;
      try
      {
        _frameProject.DisposeRequest(false);
      }
      catch (Exception ex)
      {
        string message = new StringBuilder(LoadString("NetworkViewControl_CantCloseProject"))
          .Append(" ").Append(ex.Message).Append("\n\n")
          .Append(LoadString("NetworkViewControl_ForceProjectClose")).ToString();        
        DialogResult dialogResult = MessageBox.Show(message, LoadString("NetworkViewControl_ErrorIcon"), MessageBoxButtons.YesNo, MessageBoxIcon.Hand,
                                                    MessageBoxDefaultButton.Button2);
        if (dialogResult == DialogResult.No)
        {
          successful = false;
        }
        else
        {
          _frameProject.DisposeRequest(true);
        }
      }
      return successful;
    }

    private void UnregisterFromDeviceStatusEvents(IDTMList dtmList)
    {
      DTMListEvents events = dtmList.Events;
      if (events != null)
      {
        events.DTMChanged -= DTMParameterHasChanged;
        events.DTMDownloadFinished -= DTMDownloadHasFinished;
        events.DTMParameterChanged -= DTMParameterHasChanged;
        events.DTMProgress -= DTMProgressHasChanged;
        events.DTMStateChanged -= DTMStateHasChanged;
        events.DTMUploadFinished -= DTMUploadHasFinished;
      }
    }

    private void UnregisterFromTopologyEvents()
    {
      TopologyEvents events = _topology.Events;
      if (events != null)
      {
        events.NodeAdded -= OnTopologyNodeAdded;
        events.NodeMoved -= OnTopologyNodeMoved;
        events.NodeRemoved -= OnTopologyNodeRemoved;
        events.Progress -= OnTopologyProgress;
      }
    }

    /// <summary>
    /// Compares the label without "*" before and after reformatting and re-sorts only when the text
    /// changed, so toggling the marker alone keeps the node in place. A selected node is selected
    /// again because ReorderNode takes it out of the tree.
    /// </summary>
    private void UpdateNodeForChangedParameter(bool parameterChanged, NetworkViewTreeNode node)
    {
      bool nIsSelected = node.IsSelected;
      string oldLabel = node.Text;
      if (node.ParameterChanged)
      {
        oldLabel = oldLabel.Remove(oldLabel.Length - 1, 1);
      }
      node.ParameterChanged = parameterChanged;
      FormatNodeLabel(node, node.Parent);
      string label = node.Text;
      SetParameterChangedAfterFormat(node);
      if (string.Compare(oldLabel, label, false) != 0)
      {
        ReorderNode(node);
      }
      if (nIsSelected)
      {
        m_networkView.SelectedNode = node;
      }
    }

    /// <summary>
    /// Skipped entirely while a label edit is completing; walks the whole tree because one DTM can
    /// appear under several parents.
    /// </summary>
    private void UpdateNodesForChangedParameter(bool parameterChanged, string nodeId, TreeNodeCollection nodes)
    {
      if (!_editInProgress)
      {
        foreach (TreeNode node in nodes)
        {
          NetworkViewTreeNode networkNode = node as NetworkViewTreeNode;
          if (networkNode != null)
          {
            string currDtmId = networkNode.DtmId;
            if (nodeId == currDtmId)
            {
              UpdateNodeForChangedParameter(parameterChanged, networkNode);
            }
          }
          TreeNodeCollection children = node.Nodes;
          UpdateNodesForChangedParameter(parameterChanged, nodeId, children);
        }
      }
    }

    /// <summary>
    /// Rebuilds the label, adds " (n%)" when a message is given, then adds the "*". Example: "Valve
    /// - V1" at 40% with changes becomes "Valve - V1 (40%)*"; a null message gives the plain label.
    /// </summary>
    private void UpdateNodeProgress(int progress, NetworkViewTreeNode node, string message)
    {
      FormatNodeLabel(node, node.Parent);
      if (message != null)
      {
        string text = new StringBuilder(node.Text).Append(" (").Append(progress).Append("%)").ToString();
        node.Text = text;
      }
      SetParameterChangedAfterFormat(node);
    }

    private void UpdateProgressOfNodes(int progress, string message, string nodeId, TreeNodeCollection nodes)
    {
      foreach (TreeNode node in nodes)
      {
        NetworkViewTreeNode networkNode = node as NetworkViewTreeNode;
        if (networkNode != null)
        {
          string currDtmId = networkNode.DtmId;
          if (nodeId == currDtmId)
          {
            UpdateNodeProgress(progress, networkNode, message);
          }
        }
        TreeNodeCollection children = node.Nodes;
        UpdateProgressOfNodes(progress, message, nodeId, children);
      }
    }

    private void UpdateStatusOfNodes(DTMStateEnum dtmState, string nodeId, TreeNodeCollection nodes)
    {
      foreach (TreeNode node in nodes)
      {
        NetworkViewTreeNode networkNode = node as NetworkViewTreeNode;
        if (networkNode != null)
        {
          string currDtmId = networkNode.DtmId;
          if (nodeId == currDtmId)
          {
            UpdateNodeState(dtmState, networkNode);
          }
        }
        TreeNodeCollection children = node.Nodes;
        UpdateStatusOfNodes(dtmState, nodeId, children);
      }
    }

    /// <summary>
    /// Every left click enables dragging again. LabelEdit ends up true only when left-click editing
    /// is allowed, the node is neither the root nor the environment node, and it was already
    /// selected before this click.
    /// </summary>
    private void UpdateTreeNodeSettings(TreeNode clickedNode)
    {
      _draggable = true;
      if (!_allowLeftClickEdit)
      {
        m_networkView.LabelEdit = false;
        return;
      }
      if (clickedNode == _rootNode)
      {
        m_networkView.LabelEdit = false;
        return;
      }
      if (clickedNode == _environmentNode)
      {
        m_networkView.LabelEdit = false;
        return;
      }
      m_networkView.LabelEdit = false;
      if (m_networkView.SelectedNode == clickedNode)
      {
        m_networkView.LabelEdit = true;
      }
    }

    /// <summary>
    /// Returns 1 when the node and all its descendants may be removed, -1 when the topology refuses
    /// one, and -2 when a DTM's GUI is open. Children are checked first, and the first negative
    /// result stops the walk and is returned. The GUI check opens a proxy only when the DTM's state
    /// is defined.
    /// </summary>
    private int ValidateRemovalOfNodeAndAllChildren(NetworkViewTreeNode networkNode)
    {
      int removed = 1;
      TreeNodeCollection nodes = networkNode.Nodes;
      foreach (TreeNode node in nodes)
      {
        removed = ValidateRemovalOfNodeAndAllChildren((NetworkViewTreeNode) node);
        if (removed < 0)
        {
          break;
        }
      }
      if (removed > 0)
      {
        removed = -1;
        bool canRemove = _topology.ValidateRemoveDTM(networkNode.DtmId, networkNode.ParentNodeId);
        if (canRemove)
        {
          removed = 1;
          IDTMListItem currentItem = networkNode.DtmItem;
          if (currentItem.DTMState != DTMStateEnum.csUndefined)
          {
            using (IDTMProxy dtmProxy = networkNode.DtmProxy)
            {
              bool isActive = dtmProxy.IsGUIOpened;
              if (isActive)
              {
                removed = -2;
              }
            }
          }
        }
      }
      return removed;
    }

    /// <summary>
    /// Upload and download show only when supported and the DTM is not busy; while it is busy,
    /// cancel alone shows for any supported transfer. With no supported transfer, all three items
    /// and the separator are hidden.
    /// </summary>
    private void UpdateOnlineOperationMenuItemsStatus(IDTMProxy dtmProxy)
    {
      bool isModuleSupported = false;
      bool isUploadSupported = false;
      bool isDownloadSupported = false;
      bool isUpDownBusy = false;
      bool isBusy = dtmProxy.DTMState == DTMStateEnum.csBusy;
      SupportedTransfer supporteds = dtmProxy.SupportedOnlineTransfer;
      switch (supporteds)
      {
        case SupportedTransfer.Upload:
          isModuleSupported = true;
          isUploadSupported = true && (!isBusy);
          isUpDownBusy = isBusy;
          break;
        case SupportedTransfer.Download:
          isModuleSupported = true;
          isDownloadSupported = true && (!isBusy);
          isUpDownBusy = isBusy;
          break;
        case SupportedTransfer.Both:
          isModuleSupported = true;
          isUploadSupported = (!isBusy);
          isDownloadSupported = (!isBusy);
          isUpDownBusy = isBusy;
          break;
      }
      m_parSeparator.Visible = isModuleSupported;
      m_nodemenuItem_Download.Visible = isDownloadSupported;
      m_nodemenuItem_Download.Enabled = isDownloadSupported;
      m_nodemenuItem_Upload.Visible = isUploadSupported;
      m_nodemenuItem_Upload.Enabled = isUploadSupported;
      m_nodemenuItem_UpDownCancel.Visible = isUpDownBusy;
      m_nodemenuItem_UpDownCancel.Enabled = isUpDownBusy;
    }

    /// <summary>
    /// Without channels the separator and the Channels item are hidden, and their enabled state is
    /// left as it was.
    /// </summary>
    private void UpdateCommChannelMenuItemsStatus(IDTMProxy dtmProxy)
    {
      bool channelsSupported = dtmProxy.HasCommChannels;
      if (channelsSupported)
      {
        m_nodeMenuChannelsSeparator.Visible = true;
        m_nodeMenuChannels.Visible = true;
        m_nodeMenuChannels.Enabled = true;
        return;
      }
      m_nodeMenuChannelsSeparator.Visible = false;
      m_nodeMenuChannels.Visible = false;
    }

    /// <summary>
    /// Online is enabled when the numeric DTM state is below 3, and Offline is always the opposite.
    /// </summary>
    private void UpdateOnlineOfflineMenuItemsStatus(IDTMProxy dtmProxy)
    {
      bool onlineState = (int) dtmProxy.DTMState < 3;
      m_nodeMenuOnline.Enabled = onlineState;
      m_nodeMenuOffline.Enabled = !m_nodeMenuOnline.Enabled;
    }

    /// <summary>
    /// Wraps the export in DtmNodeData, so the clipboard holds the DTM as XML text.
    /// </summary>
    private void ExportDtmNodeToClipboard(string dtmId)
    {
      var dtmNode = _frameProject.DTMs.ExportDTM(dtmId);
      var dtmNodeData = new DtmNodeData
                          {
                            DtmNode = dtmNode
                          };
      Clipboard.SetDataObject(new DataObject(dtmNodeData));
    }
    
    /// <summary>
    /// Returns null when the clipboard is empty, holds no DtmNodeData or yields some other object;
    /// otherwise returns the deserialized DtmNode.
    /// </summary>
    private DtmNode GetDtmNodeFromClipboard()
    {
      IDataObject clipboardData = Clipboard.GetDataObject();
      if (clipboardData == null)
      {
        return null;
      }
      bool isDtmNodeData = clipboardData.GetDataPresent(typeof(DtmNodeData));
      if (!isDtmNodeData)
      {
        return null;
      }
      var dtmNodeData = clipboardData.GetData(typeof(DtmNodeData)) as DtmNodeData;
      if (dtmNodeData == null)
      {
        return null;
      }
      return dtmNodeData.DtmNode;
    }
    
    /// <summary>
    /// Creates the tree, menus, image list and timers from resources and wires their handlers. Both
    /// label-edit timers use a 1 ms interval, so their Tick runs on the next message-loop pass
    /// after the event that armed them.
    /// </summary>
    private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NetworkViewControl));
            this.m_networkView = new System.Windows.Forms.TreeView();
            this.m_rootNodeContextMenu = new System.Windows.Forms.ContextMenu();
            this.rootMenuAddDtm = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.rootMenuProperties = new System.Windows.Forms.MenuItem();
            this.m_networkViewImages = new System.Windows.Forms.ImageList(this.components);
            this.m_dtmNodeContextMenu = new System.Windows.Forms.ContextMenu();
            this.m_nodeMenuAddDtm = new System.Windows.Forms.MenuItem();
            this.m_nodeMenuRemoveDtm = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.m_nodeMenuEditTag = new System.Windows.Forms.MenuItem();
            this.menuItem15 = new System.Windows.Forms.MenuItem();
            this.m_nodeMenuOnline = new System.Windows.Forms.MenuItem();
            this.m_nodeMenuOffline = new System.Windows.Forms.MenuItem();
            this.m_parSeparator = new System.Windows.Forms.MenuItem();
            this.m_nodemenuItem_Upload = new System.Windows.Forms.MenuItem();
            this.m_nodemenuItem_Download = new System.Windows.Forms.MenuItem();
            this.m_nodemenuItem_UpDownCancel = new System.Windows.Forms.MenuItem();
            this.m_nodeMenuChannelsSeparator = new System.Windows.Forms.MenuItem();
            this.m_nodeMenuChannels = new System.Windows.Forms.MenuItem();
            this.m_nodeMenuDocuSeparator = new System.Windows.Forms.MenuItem();
            this.m_nodeMenuDocumentation = new System.Windows.Forms.MenuItem();
            this.menuitem5 = new System.Windows.Forms.MenuItem();
            this.m_nodeMenuProperties = new System.Windows.Forms.MenuItem();
            this.m_environmentNodeContextMenu = new System.Windows.Forms.ContextMenu();
            this.envMenuAddDtm = new System.Windows.Forms.MenuItem();
            this.m_eventLog = new System.Diagnostics.EventLog();
            this.m_lableEditTimer = new System.Windows.Forms.Timer(this.components);
            this.m_labelEditCompleteTimer = new System.Windows.Forms.Timer(this.components);
            this.m_reducedNodeMenu = new System.Windows.Forms.ContextMenu();
            this.m_reducedMenuProperties = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_eventLog)).BeginInit();
            this.SuspendLayout();
            // 
            // m_networkView
            // 
            this.m_networkView.AccessibleDescription = resources.GetString("m_networkView.AccessibleDescription");
            this.m_networkView.AccessibleName = resources.GetString("m_networkView.AccessibleName");
            this.m_networkView.AllowDrop = true;
            this.m_networkView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_networkView.Anchor")));
            this.m_networkView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_networkView.BackgroundImage")));
            this.m_networkView.ContextMenu = this.m_rootNodeContextMenu;
            this.m_networkView.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_networkView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_networkView.Dock")));
            this.m_networkView.Enabled = ((bool)(resources.GetObject("m_networkView.Enabled")));
            this.m_networkView.Font = ((System.Drawing.Font)(resources.GetObject("m_networkView.Font")));
            this.m_networkView.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_networkView.HideSelection = false;
            this.m_networkView.ImageIndex = ((int)(resources.GetObject("m_networkView.ImageIndex")));
            this.m_networkView.ImageList = this.m_networkViewImages;
            this.m_networkView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_networkView.ImeMode")));
            this.m_networkView.Indent = ((int)(resources.GetObject("m_networkView.Indent")));
            this.m_networkView.ItemHeight = ((int)(resources.GetObject("m_networkView.ItemHeight")));
            this.m_networkView.Location = ((System.Drawing.Point)(resources.GetObject("m_networkView.Location")));
            this.m_networkView.Name = "m_networkView";
            this.m_networkView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
                                                                                      ((System.Windows.Forms.TreeNode)(resources.GetObject("m_networkView.Nodes")))});
            this.m_networkView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_networkView.RightToLeft")));
            this.m_networkView.SelectedImageIndex = ((int)(resources.GetObject("m_networkView.SelectedImageIndex")));
            this.m_networkView.Size = ((System.Drawing.Size)(resources.GetObject("m_networkView.Size")));
            this.m_networkView.TabIndex = ((int)(resources.GetObject("m_networkView.TabIndex")));
            this.m_networkView.Text = resources.GetString("m_networkView.Text");
            this.m_networkView.Visible = ((bool)(resources.GetObject("m_networkView.Visible")));
            this.m_networkView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.networkView_KeyDown);
            this.m_networkView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.networkView_MouseDown);
            this.m_networkView.DragOver += new System.Windows.Forms.DragEventHandler(this.networkView_DragOver);
            this.m_networkView.DoubleClick += new System.EventHandler(this.networkView_DoubleClick);
            this.m_networkView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.networkView_AfterSelect);
            this.m_networkView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.networkView_AfterLabelEdit);
            this.m_networkView.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.networkView_BeforeCollapse);
            this.m_networkView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.networkView_BeforeExpand);
            this.m_networkView.DragEnter += new System.Windows.Forms.DragEventHandler(this.networkView_DragEnter);
            this.m_networkView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.networkView_ItemDrag);
            this.m_networkView.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.m_networkView_BeforeLabelEdit);
            this.m_networkView.DragDrop += new System.Windows.Forms.DragEventHandler(this.networkView_DragDrop);
            // 
            // m_rootNodeContextMenu
            // 
            this.m_rootNodeContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                  this.rootMenuAddDtm,
                                                                                                  this.menuItem2,
                                                                                                  this.rootMenuProperties});
            this.m_rootNodeContextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_rootNodeContextMenu.RightToLeft")));
            // 
            // rootMenuAddDtm
            // 
            this.rootMenuAddDtm.Enabled = ((bool)(resources.GetObject("rootMenuAddDtm.Enabled")));
            this.rootMenuAddDtm.Index = 0;
            this.rootMenuAddDtm.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("rootMenuAddDtm.Shortcut")));
            this.rootMenuAddDtm.ShowShortcut = ((bool)(resources.GetObject("rootMenuAddDtm.ShowShortcut")));
            this.rootMenuAddDtm.Text = resources.GetString("rootMenuAddDtm.Text");
            this.rootMenuAddDtm.Visible = ((bool)(resources.GetObject("rootMenuAddDtm.Visible")));
            this.rootMenuAddDtm.Click += new System.EventHandler(this.rootMenuAddDtm_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Enabled = ((bool)(resources.GetObject("menuItem2.Enabled")));
            this.menuItem2.Index = 1;
            this.menuItem2.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem2.Shortcut")));
            this.menuItem2.ShowShortcut = ((bool)(resources.GetObject("menuItem2.ShowShortcut")));
            this.menuItem2.Text = resources.GetString("menuItem2.Text");
            this.menuItem2.Visible = ((bool)(resources.GetObject("menuItem2.Visible")));
            // 
            // rootMenuProperties
            // 
            this.rootMenuProperties.Enabled = ((bool)(resources.GetObject("rootMenuProperties.Enabled")));
            this.rootMenuProperties.Index = 2;
            this.rootMenuProperties.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("rootMenuProperties.Shortcut")));
            this.rootMenuProperties.ShowShortcut = ((bool)(resources.GetObject("rootMenuProperties.ShowShortcut")));
            this.rootMenuProperties.Text = resources.GetString("rootMenuProperties.Text");
            this.rootMenuProperties.Visible = ((bool)(resources.GetObject("rootMenuProperties.Visible")));
            this.rootMenuProperties.Click += new System.EventHandler(this.rootMenuProperties_Click);
            // 
            // m_networkViewImages
            // 
            this.m_networkViewImages.ImageSize = ((System.Drawing.Size)(resources.GetObject("m_networkViewImages.ImageSize")));
            this.m_networkViewImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_networkViewImages.ImageStream")));
            this.m_networkViewImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_dtmNodeContextMenu
            // 
            this.m_dtmNodeContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                  this.m_nodeMenuAddDtm,
                                                                                                  this.m_nodeMenuRemoveDtm,
                                                                                                  this.menuItem1,
                                                                                                  this.m_nodeMenuEditTag,
                                                                                                  this.menuItem15,
                                                                                                  this.m_nodeMenuOnline,
                                                                                                  this.m_nodeMenuOffline,
                                                                                                  this.m_parSeparator,
                                                                                                  this.m_nodemenuItem_Upload,
                                                                                                  this.m_nodemenuItem_Download,
                                                                                                  this.m_nodemenuItem_UpDownCancel,
                                                                                                  this.m_nodeMenuChannelsSeparator,
                                                                                                  this.m_nodeMenuChannels,
                                                                                                  this.m_nodeMenuDocuSeparator,
                                                                                                  this.m_nodeMenuDocumentation,
                                                                                                  this.menuitem5,
                                                                                                  this.m_nodeMenuProperties});
            this.m_dtmNodeContextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_dtmNodeContextMenu.RightToLeft")));
            // 
            // m_nodeMenuAddDtm
            // 
            this.m_nodeMenuAddDtm.Enabled = ((bool)(resources.GetObject("m_nodeMenuAddDtm.Enabled")));
            this.m_nodeMenuAddDtm.Index = 0;
            this.m_nodeMenuAddDtm.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_nodeMenuAddDtm.Shortcut")));
            this.m_nodeMenuAddDtm.ShowShortcut = ((bool)(resources.GetObject("m_nodeMenuAddDtm.ShowShortcut")));
            this.m_nodeMenuAddDtm.Text = resources.GetString("m_nodeMenuAddDtm.Text");
            this.m_nodeMenuAddDtm.Visible = ((bool)(resources.GetObject("m_nodeMenuAddDtm.Visible")));
            this.m_nodeMenuAddDtm.Click += new System.EventHandler(this.nodeMenuAddDtm_Click);
            // 
            // m_nodeMenuRemoveDtm
            // 
            this.m_nodeMenuRemoveDtm.Enabled = ((bool)(resources.GetObject("m_nodeMenuRemoveDtm.Enabled")));
            this.m_nodeMenuRemoveDtm.Index = 1;
            this.m_nodeMenuRemoveDtm.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_nodeMenuRemoveDtm.Shortcut")));
            this.m_nodeMenuRemoveDtm.ShowShortcut = ((bool)(resources.GetObject("m_nodeMenuRemoveDtm.ShowShortcut")));
            this.m_nodeMenuRemoveDtm.Text = resources.GetString("m_nodeMenuRemoveDtm.Text");
            this.m_nodeMenuRemoveDtm.Visible = ((bool)(resources.GetObject("m_nodeMenuRemoveDtm.Visible")));
            this.m_nodeMenuRemoveDtm.Click += new System.EventHandler(this.nodeMenuRemoveDtm_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Enabled = ((bool)(resources.GetObject("menuItem1.Enabled")));
            this.menuItem1.Index = 2;
            this.menuItem1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem1.Shortcut")));
            this.menuItem1.ShowShortcut = ((bool)(resources.GetObject("menuItem1.ShowShortcut")));
            this.menuItem1.Text = resources.GetString("menuItem1.Text");
            this.menuItem1.Visible = ((bool)(resources.GetObject("menuItem1.Visible")));
            // 
            // m_nodeMenuEditTag
            // 
            this.m_nodeMenuEditTag.Enabled = ((bool)(resources.GetObject("m_nodeMenuEditTag.Enabled")));
            this.m_nodeMenuEditTag.Index = 3;
            this.m_nodeMenuEditTag.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_nodeMenuEditTag.Shortcut")));
            this.m_nodeMenuEditTag.ShowShortcut = ((bool)(resources.GetObject("m_nodeMenuEditTag.ShowShortcut")));
            this.m_nodeMenuEditTag.Text = resources.GetString("m_nodeMenuEditTag.Text");
            this.m_nodeMenuEditTag.Visible = ((bool)(resources.GetObject("m_nodeMenuEditTag.Visible")));
            this.m_nodeMenuEditTag.Click += new System.EventHandler(this.nodeMenuEditTag_Click);
            // 
            // menuItem15
            // 
            this.menuItem15.Enabled = ((bool)(resources.GetObject("menuItem15.Enabled")));
            this.menuItem15.Index = 4;
            this.menuItem15.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem15.Shortcut")));
            this.menuItem15.ShowShortcut = ((bool)(resources.GetObject("menuItem15.ShowShortcut")));
            this.menuItem15.Text = resources.GetString("menuItem15.Text");
            this.menuItem15.Visible = ((bool)(resources.GetObject("menuItem15.Visible")));
            // 
            // m_nodeMenuOnline
            // 
            this.m_nodeMenuOnline.Enabled = ((bool)(resources.GetObject("m_nodeMenuOnline.Enabled")));
            this.m_nodeMenuOnline.Index = 5;
            this.m_nodeMenuOnline.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_nodeMenuOnline.Shortcut")));
            this.m_nodeMenuOnline.ShowShortcut = ((bool)(resources.GetObject("m_nodeMenuOnline.ShowShortcut")));
            this.m_nodeMenuOnline.Text = resources.GetString("m_nodeMenuOnline.Text");
            this.m_nodeMenuOnline.Visible = ((bool)(resources.GetObject("m_nodeMenuOnline.Visible")));
            this.m_nodeMenuOnline.Click += new System.EventHandler(this.nodeMenuOnline_Click);
            // 
            // m_nodeMenuOffline
            // 
            this.m_nodeMenuOffline.Enabled = ((bool)(resources.GetObject("m_nodeMenuOffline.Enabled")));
            this.m_nodeMenuOffline.Index = 6;
            this.m_nodeMenuOffline.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_nodeMenuOffline.Shortcut")));
            this.m_nodeMenuOffline.ShowShortcut = ((bool)(resources.GetObject("m_nodeMenuOffline.ShowShortcut")));
            this.m_nodeMenuOffline.Text = resources.GetString("m_nodeMenuOffline.Text");
            this.m_nodeMenuOffline.Visible = ((bool)(resources.GetObject("m_nodeMenuOffline.Visible")));
            this.m_nodeMenuOffline.Click += new System.EventHandler(this.nodeMenuOffline_Click);
            // 
            // m_parSeparator
            // 
            this.m_parSeparator.Enabled = ((bool)(resources.GetObject("m_parSeparator.Enabled")));
            this.m_parSeparator.Index = 7;
            this.m_parSeparator.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_parSeparator.Shortcut")));
            this.m_parSeparator.ShowShortcut = ((bool)(resources.GetObject("m_parSeparator.ShowShortcut")));
            this.m_parSeparator.Text = resources.GetString("m_parSeparator.Text");
            this.m_parSeparator.Visible = ((bool)(resources.GetObject("m_parSeparator.Visible")));
            // 
            // m_nodemenuItem_Upload
            // 
            this.m_nodemenuItem_Upload.Enabled = ((bool)(resources.GetObject("m_nodemenuItem_Upload.Enabled")));
            this.m_nodemenuItem_Upload.Index = 8;
            this.m_nodemenuItem_Upload.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_nodemenuItem_Upload.Shortcut")));
            this.m_nodemenuItem_Upload.ShowShortcut = ((bool)(resources.GetObject("m_nodemenuItem_Upload.ShowShortcut")));
            this.m_nodemenuItem_Upload.Text = resources.GetString("m_nodemenuItem_Upload.Text");
            this.m_nodemenuItem_Upload.Visible = ((bool)(resources.GetObject("m_nodemenuItem_Upload.Visible")));
            this.m_nodemenuItem_Upload.Click += new System.EventHandler(this.m_nodemenuItem_Upload_Click);
            // 
            // m_nodemenuItem_Download
            // 
            this.m_nodemenuItem_Download.Enabled = ((bool)(resources.GetObject("m_nodemenuItem_Download.Enabled")));
            this.m_nodemenuItem_Download.Index = 9;
            this.m_nodemenuItem_Download.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_nodemenuItem_Download.Shortcut")));
            this.m_nodemenuItem_Download.ShowShortcut = ((bool)(resources.GetObject("m_nodemenuItem_Download.ShowShortcut")));
            this.m_nodemenuItem_Download.Text = resources.GetString("m_nodemenuItem_Download.Text");
            this.m_nodemenuItem_Download.Visible = ((bool)(resources.GetObject("m_nodemenuItem_Download.Visible")));
            this.m_nodemenuItem_Download.Click += new System.EventHandler(this.m_nodemenuItem_Download_Click);
            // 
            // m_nodemenuItem_UpDownCancel
            // 
            this.m_nodemenuItem_UpDownCancel.Enabled = ((bool)(resources.GetObject("m_nodemenuItem_UpDownCancel.Enabled")));
            this.m_nodemenuItem_UpDownCancel.Index = 10;
            this.m_nodemenuItem_UpDownCancel.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_nodemenuItem_UpDownCancel.Shortcut")));
            this.m_nodemenuItem_UpDownCancel.ShowShortcut = ((bool)(resources.GetObject("m_nodemenuItem_UpDownCancel.ShowShortcut")));
            this.m_nodemenuItem_UpDownCancel.Text = resources.GetString("m_nodemenuItem_UpDownCancel.Text");
            this.m_nodemenuItem_UpDownCancel.Visible = ((bool)(resources.GetObject("m_nodemenuItem_UpDownCancel.Visible")));
            this.m_nodemenuItem_UpDownCancel.Click += new System.EventHandler(this.m_nodemenuItem_UpDownloadCancel_Click);
            // 
            // m_nodeMenuChannelsSeparator
            // 
            this.m_nodeMenuChannelsSeparator.Enabled = ((bool)(resources.GetObject("m_nodeMenuChannelsSeparator.Enabled")));
            this.m_nodeMenuChannelsSeparator.Index = 11;
            this.m_nodeMenuChannelsSeparator.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_nodeMenuChannelsSeparator.Shortcut")));
            this.m_nodeMenuChannelsSeparator.ShowShortcut = ((bool)(resources.GetObject("m_nodeMenuChannelsSeparator.ShowShortcut")));
            this.m_nodeMenuChannelsSeparator.Text = resources.GetString("m_nodeMenuChannelsSeparator.Text");
            this.m_nodeMenuChannelsSeparator.Visible = ((bool)(resources.GetObject("m_nodeMenuChannelsSeparator.Visible")));
            // 
            // m_nodeMenuChannels
            // 
            this.m_nodeMenuChannels.Enabled = ((bool)(resources.GetObject("m_nodeMenuChannels.Enabled")));
            this.m_nodeMenuChannels.Index = 12;
            this.m_nodeMenuChannels.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_nodeMenuChannels.Shortcut")));
            this.m_nodeMenuChannels.ShowShortcut = ((bool)(resources.GetObject("m_nodeMenuChannels.ShowShortcut")));
            this.m_nodeMenuChannels.Text = resources.GetString("m_nodeMenuChannels.Text");
            this.m_nodeMenuChannels.Visible = ((bool)(resources.GetObject("m_nodeMenuChannels.Visible")));
            this.m_nodeMenuChannels.Click += new System.EventHandler(this.dtmNodeMenuChannels_Click);
            // 
            // m_nodeMenuDocuSeparator
            // 
            this.m_nodeMenuDocuSeparator.Enabled = ((bool)(resources.GetObject("m_nodeMenuDocuSeparator.Enabled")));
            this.m_nodeMenuDocuSeparator.Index = 13;
            this.m_nodeMenuDocuSeparator.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_nodeMenuDocuSeparator.Shortcut")));
            this.m_nodeMenuDocuSeparator.ShowShortcut = ((bool)(resources.GetObject("m_nodeMenuDocuSeparator.ShowShortcut")));
            this.m_nodeMenuDocuSeparator.Text = resources.GetString("m_nodeMenuDocuSeparator.Text");
            this.m_nodeMenuDocuSeparator.Visible = ((bool)(resources.GetObject("m_nodeMenuDocuSeparator.Visible")));
            // 
            // m_nodeMenuDocumentation
            // 
            this.m_nodeMenuDocumentation.Enabled = ((bool)(resources.GetObject("m_nodeMenuDocumentation.Enabled")));
            this.m_nodeMenuDocumentation.Index = 14;
            this.m_nodeMenuDocumentation.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_nodeMenuDocumentation.Shortcut")));
            this.m_nodeMenuDocumentation.ShowShortcut = ((bool)(resources.GetObject("m_nodeMenuDocumentation.ShowShortcut")));
            this.m_nodeMenuDocumentation.Text = resources.GetString("m_nodeMenuDocumentation.Text");
            this.m_nodeMenuDocumentation.Visible = ((bool)(resources.GetObject("m_nodeMenuDocumentation.Visible")));
            // 
            // menuitem5
            // 
            this.menuitem5.Enabled = ((bool)(resources.GetObject("menuitem5.Enabled")));
            this.menuitem5.Index = 15;
            this.menuitem5.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuitem5.Shortcut")));
            this.menuitem5.ShowShortcut = ((bool)(resources.GetObject("menuitem5.ShowShortcut")));
            this.menuitem5.Text = resources.GetString("menuitem5.Text");
            this.menuitem5.Visible = ((bool)(resources.GetObject("menuitem5.Visible")));
            // 
            // m_nodeMenuProperties
            // 
            this.m_nodeMenuProperties.Enabled = ((bool)(resources.GetObject("m_nodeMenuProperties.Enabled")));
            this.m_nodeMenuProperties.Index = 16;
            this.m_nodeMenuProperties.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_nodeMenuProperties.Shortcut")));
            this.m_nodeMenuProperties.ShowShortcut = ((bool)(resources.GetObject("m_nodeMenuProperties.ShowShortcut")));
            this.m_nodeMenuProperties.Text = resources.GetString("m_nodeMenuProperties.Text");
            this.m_nodeMenuProperties.Visible = ((bool)(resources.GetObject("m_nodeMenuProperties.Visible")));
            this.m_nodeMenuProperties.Click += new System.EventHandler(this.m_nodeMenuProperties_Click);
            // 
            // m_environmentNodeContextMenu
            // 
            this.m_environmentNodeContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                          this.envMenuAddDtm});
            this.m_environmentNodeContextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_environmentNodeContextMenu.RightToLeft")));
            // 
            // envMenuAddDtm
            // 
            this.envMenuAddDtm.Enabled = ((bool)(resources.GetObject("envMenuAddDtm.Enabled")));
            this.envMenuAddDtm.Index = 0;
            this.envMenuAddDtm.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("envMenuAddDtm.Shortcut")));
            this.envMenuAddDtm.ShowShortcut = ((bool)(resources.GetObject("envMenuAddDtm.ShowShortcut")));
            this.envMenuAddDtm.Text = resources.GetString("envMenuAddDtm.Text");
            this.envMenuAddDtm.Visible = ((bool)(resources.GetObject("envMenuAddDtm.Visible")));
            this.envMenuAddDtm.Click += new System.EventHandler(this.envMenuAddDtm_Click);
            // 
            // m_eventLog
            // 
            this.m_eventLog.Log = "Application";
            this.m_eventLog.Source = "NetworkViewControl";
            this.m_eventLog.SynchronizingObject = this;
            // 
            // m_lableEditTimer
            // 
            this.m_lableEditTimer.Interval = 1;
            this.m_lableEditTimer.Tick += new System.EventHandler(this.m_lableEditTimer_Tick);
            // 
            // m_labelEditCompleteTimer
            // 
            this.m_labelEditCompleteTimer.Interval = 1;
            this.m_labelEditCompleteTimer.Tick += new System.EventHandler(this.labelEditCompleteTimer_Tick);
            // 
            // m_reducedNodeMenu
            // 
            this.m_reducedNodeMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                              this.m_reducedMenuProperties});
            this.m_reducedNodeMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_reducedNodeMenu.RightToLeft")));
            // 
            // m_reducedMenuProperties
            // 
            this.m_reducedMenuProperties.Enabled = ((bool)(resources.GetObject("m_reducedMenuProperties.Enabled")));
            this.m_reducedMenuProperties.Index = 0;
            this.m_reducedMenuProperties.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_reducedMenuProperties.Shortcut")));
            this.m_reducedMenuProperties.ShowShortcut = ((bool)(resources.GetObject("m_reducedMenuProperties.ShowShortcut")));
            this.m_reducedMenuProperties.Text = resources.GetString("m_reducedMenuProperties.Text");
            this.m_reducedMenuProperties.Visible = ((bool)(resources.GetObject("m_reducedMenuProperties.Visible")));
            this.m_reducedMenuProperties.Click += new System.EventHandler(this.m_reducedMenuProperties_Click);
            // 
            // NetworkViewControl
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.m_networkView);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "NetworkViewControl";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Load += new System.EventHandler(this.NetworkViewControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_eventLog)).EndInit();
            this.ResumeLayout(false);
        }

    /// <summary>
    /// components owns the image lists and timers created with it, so disposing it here releases
    /// them with the control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
