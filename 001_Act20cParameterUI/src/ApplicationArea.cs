/*
 * Hosts a navigation tree on the left of a split panel and shows the selected page on the right,
 * for one DTM reached through DtmAccess. Initialize creates one page per ViewType, then builds the
 * tree for the current online or offline state and the user role read from the DTM info, and
 * selects the page mapped from the function id. Selecting a node swaps the page in the right
 * panel. Page state changes update node icons and roll up into ApplicationAreaState, which
 * reflects invalid or user-changed values on any page listed in the tree. UpdateUi notices rebuild
 * the tree when the online state changes and reload pages after successful reads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using System.Windows.Forms;
using Act20cParameterUI.FdtActiveX;
using Act20cParameterUI.UiAdditionalFunctions;
using Act20cParameterUI.UiDiagnosis;
using Act20cParameterUI.UiIdentification;
using Act20cParameterUI.UiInformation;
using Act20cParameterUI.UiObserve;
using Act20cParameterUI.UiParameter;
using Act20cParameterUI.UiParameterCommunication;
using Act20cParameterUI.UiParameterInput;
using Act20cParameterUI.UiParameterOutput;
using Act20cParameterUI.DtmIntegration;

using SydaRio.DtmManager.DtmUi.ViewModel;


namespace Act20cParameterUI
{
  /// <summary>
  /// The tree nodes and the Pages dictionary are linked only by the ViewType stored in each node's
  /// Tag.
  /// </summary>
  internal class ApplicationArea : UserControl, IApplicationAreaModel
  {

    #region Nested types

    /// <summary>
    /// Keys both the Pages dictionary and each tree node's Tag; a page can be shown only if a node
    /// carrying its value exists in the tree.
    /// </summary>
    public enum ViewType
    {
      Information,
      Identification,
      CommunicationParameters,
      ParametersOffline,
      ParametersOfflineInput,
      ParametersOfflineOutput,
      ParametersOnline,
      ParametersOnlineInput,
      ParametersOnlineOutput,
      Observe,
      Diagnosis,
      AdditionalFunctions,
      EmptyAdditionalFunctions,
      ProcessAlarms,
      ConditionMonitoring
    }

    #endregion

    #region Events

    /// <summary>
    /// Raised from UpdateApplicationAreaState only when the rolled-up state differs from the
    /// previous one.
    /// </summary>
    public event EventHandler<EventArgs> ApplicationAreaStateChanged;

    /// <summary>
    /// Raised whenever any registered page reports a state change, not only the page on display.
    /// </summary>
    public event EventHandler<EventArgs> CurrentPageStateChanged;

    /// <summary>
    /// Raised after a new page has been docked in the right panel and activated.
    /// </summary>
    public event EventHandler<EventArgs> PageChanged;

    #endregion

    #region Constructor

    public ApplicationArea()
    {
      InitializeComponent();
      NavigationAreaVisible = true;
      NavigationTree.ItemHeight += 2;
      // Must follow InitializeComponent, which creates the ImageList and the tree it is assigned
      // to.
      ConfigureImageList();
    }

    #endregion

    #region IApplicationAreaModel implementation

    /// <summary>
    /// Holds the enum's default value until Initialize calls UpdateApplicationAreaState.
    /// </summary>
    public ParameterState ApplicationAreaState
    {
      get; private set;
    }

    public bool NavigationAreaVisible
    {
      get
      {
        // In WinForms, Visible also reads false while the control itself is not shown.
        return SplitContainer.Panel1.Visible;
      }

      set
      {
        // The collapsed flag and the panel's visibility are set together so the layout and the
        // getter agree.
        if (value)
        {
          SplitContainer.Panel1Collapsed = false;
          SplitContainer.Panel1.Show();
        }
        else
        {
          SplitContainer.Panel1Collapsed = true;
          SplitContainer.Panel1.Hide();
        }
      }
    }

    public ParameterState CurrentPageState
    {
      get
      {
        // Neutral is reported while no node has been selected yet.
        if (CurrentPage != null)
          return CurrentPage.PageState;

        return ParameterState.Neutral;
      }
    }

    /// <summary>
    /// Gates OpenHelp: while false, help requests are left unhandled.
    /// </summary>
    public bool PrivateDialogEnabled { get; set; }

    #endregion

    #region Public methods

    /// <summary>
    /// Must run once before use, as a second call would make Pages.Add throw on keys that already
    /// exist. Pages must be created before the tree is built, because AddPage reads them.
    /// </summary>
    public void Initialize(DtmAccess dtmAccess, string functionId, bool isDataSetLocked)
    {
      DataSetLocked = isDataSetLocked;

      // Subscribed before the tree is built so that the selection made while building it already
      // swaps in a page.
      NavigationTree.AfterSelect += NavigationTreeAfterSelect;

      DtmAccess = dtmAccess;

      Pages.Add(ViewType.Information, new InformationUi(dtmAccess));
      Pages.Add(ViewType.Identification, new IdentificationUi(dtmAccess));
      Pages.Add(ViewType.CommunicationParameters, new CommunicationParameterUi(dtmAccess));
      // Offline and online variants are separate instances of the same page types, told apart by
      // the boolean flag.
      Pages.Add(ViewType.ParametersOffline, new ParameterUi(dtmAccess, false));
      Pages.Add(ViewType.ParametersOfflineInput, new InputParameterUi(dtmAccess, false));
      Pages.Add(ViewType.ParametersOfflineOutput, new OutputParameterUi(dtmAccess, false));
      Pages.Add(ViewType.ParametersOnline, new ParameterUi(dtmAccess, true));
      Pages.Add(ViewType.ParametersOnlineInput, new InputParameterUi(dtmAccess, true));
      Pages.Add(ViewType.ParametersOnlineOutput, new OutputParameterUi(dtmAccess, true));
      Pages.Add(ViewType.Observe, new ObserveUi(dtmAccess));
      Pages.Add(ViewType.Diagnosis, new DiagnosisUi(dtmAccess));
      Pages.Add(ViewType.AdditionalFunctions, new AdditionalFunctionsUi(dtmAccess));
      Pages.Add(ViewType.EmptyAdditionalFunctions, new EmptyAdditionalFunctionsUi(dtmAccess));
      Pages.Add(ViewType.ProcessAlarms, new UiProcessAlarms.ProcessAlarmsUi(dtmAccess));
      Pages.Add(ViewType.ConditionMonitoring, new UIConditionMonitoring.ConditionMonitoringUi(dtmAccess));

      // Each page's state changes feed the tree icons and the rolled-up state.
      foreach (var item in Pages.Values)
      {
        item.PageStateChanged += OnPageStateChanged;
      }

      // try to get DTM online state
      Interop.dtmMANAGERSatellite_01.IDTMBaseServices baseServices = DtmAccess.DtmCore as Interop.dtmMANAGERSatellite_01.IDTMBaseServices;
      // If the online state cannot be read, IsOnline keeps its default false and the offline
      // layout is built.
      if (baseServices != null)
      {
        bool? isDtmOnline = Helper.IsDtmOnline(baseServices.GetDTMInfo());
        if (isDtmOnline != null)
        {
          IsOnline = isDtmOnline.Value;
        }
      }
      OnlineStateChanged(IsOnline);

      // Applies the requested start page; when its view type is not in the tree, e.g.
      // ParametersOnline while offline, the selection made by OnlineStateChanged stays.
      SelectNode(NavigationTree.Nodes, MapFunctionIdToPage(functionId));

      // Subscribing last means update notices are handled only once pages and tree exist.
      DtmAccess.UpdateUi += (sender, args) => OnUpdateUi(args);

      UpdateApplicationAreaState();
    }

    public void ApplyChangesToAllPages()
    {
      // Applies only pages that are both listed in the tree and marked ValueIsChangedByUser; e.g.
      // while offline, edits held on the online pages are not applied because their nodes are
      // absent.
      foreach (var item in Pages)
      {
        var viewType = item.Key;
        var page = item.Value;

        foreach (TreeNode rootNode in NavigationTree.Nodes)
        {
          if (SearchTreeNode(rootNode, viewType) != null)
          {
            if (page.PageState == ParameterState.ValueIsChangedByUser)
            {
              item.Value.ApplyChanges();
            }

            // A view type appears at most once in the tree, so the search stops at the first root
            // that contains it.
            break;
          }
        }
      }

      UpdateApplicationAreaState();
    }

    /// <summary>
    /// Applies the shown page whatever its state, then recomputes the rolled-up state.
    /// </summary>
    public void ApplyChangesToCurrentPage()
    {
      if (CurrentPage != null)
      {
        CurrentPage.ApplyChanges();
      }

      UpdateApplicationAreaState();
    }

    /// <summary>
    /// Returns true when help was shown, which the HelpRequested handler uses to mark the event
    /// handled. Returns false without showing anything when disabled or when no node or page is
    /// current.
    /// </summary>
    public bool OpenHelp()
    {
      if(!PrivateDialogEnabled)
      {
        return false;
      }

      var selectedNode = NavigationTree.SelectedNode;
      if (selectedNode == null || CurrentPage == null)
      {
        return false;
      }

      string chmPath = HelpFileFullPath;
      ViewType viewType = (ViewType)selectedNode.Tag;

      // Each ViewType maps to a topic id inside the help file; offline and online variants of a
      // page share one topic.
      string topicId = string.Empty;
      switch (viewType)
      {
      case ViewType.Information:
        topicId = "10000";
        break;
      case ViewType.Identification:
        topicId = "10100";
        break;
      case ViewType.ParametersOffline:
      case ViewType.ParametersOnline:
        topicId = "10300";
        break;
      case ViewType.ParametersOfflineInput:
      case ViewType.ParametersOnlineInput:
        topicId = "10301";
        break;
      case ViewType.ParametersOfflineOutput:
      case ViewType.ParametersOnlineOutput:
        topicId = "10302";
        break;
      case ViewType.Observe:
        topicId = "10505";
        break;
      case ViewType.Diagnosis:
        topicId = "10600";
        break;
      case ViewType.AdditionalFunctions:
      case ViewType.EmptyAdditionalFunctions:
        topicId = "10700";
        break;
      case ViewType.ConditionMonitoring:
        topicId = "10800";
        break;
      case ViewType.ProcessAlarms:
        topicId = "10900";
        break;
      case ViewType.CommunicationParameters:
        topicId = "11000";
        break;
      }

      var userControl = CurrentPage.Control;

      if (!string.IsNullOrEmpty(topicId))
      {
        // Opens the help file at the given topic, with the current page's control as parent of the
        // help window.
        Help.ShowHelp(userControl, chmPath, HelpNavigator.TopicId, topicId);
      }
      else
      {
        // Without a topic id the help file opens at its default page.
        Help.ShowHelp(userControl, chmPath);
      }

      // True is returned even when the help path could not be resolved and is empty.
      return true;
    }

    #endregion

    #region Private properties

    /// <summary>
    /// Built lazily and cached in HelpFilePath: the DTM's DllPath item joined with the translated
    /// HELPFILE_NAME text. While either part is missing, the lookup is retried on each access and
    /// an empty string is returned.
    /// </summary>
    private string HelpFileFullPath
    {
      get
      {
        if(string.IsNullOrEmpty(HelpFilePath))
        {
          Interop.dtmMANAGERSatellite_01.IDTMBaseServices baseServices = DtmAccess.DtmCore as Interop.dtmMANAGERSatellite_01.IDTMBaseServices;
          if(baseServices != null)
          {
            string dtmDllPath = baseServices.GetItem("DllPath") as string;
            // A null translation becomes empty so the check below treats it as missing.
            string helpFileName = DtmAccess.TextResources.TranslateText("HELPFILE_NAME") ?? string.Empty;

            if(!string.IsNullOrEmpty(dtmDllPath) && !string.IsNullOrEmpty(helpFileName))
            {
              HelpFilePath = System.IO.Path.Combine(dtmDllPath, helpFileName);
            }
          }
        }

        return HelpFilePath;
      }
    }

    /// <summary>
    /// Set from Initialize; when true, every page is disabled after each tree rebuild.
    /// </summary>
    private bool DataSetLocked { get; set; }

    #endregion

    #region Private methods

    private void NavigationTreeAfterSelect(object sender, TreeViewEventArgs e)
    {
      var treeNode = NavigationTree.SelectedNode;

      if (treeNode != null)
      {
        // Node Tags hold the ViewType set by AddPage, so the cast picks the matching page.
        ViewType viewType = (ViewType)treeNode.Tag;
        ChangeCurrentPage(viewType);
      }
    }

    /// <summary>
    /// Handles three kinds of notice independently; each reads Details as a string.
    /// </summary>
    private void OnUpdateUi(UpdateUiEventArgs args)
    {
      if (args.UpdateUiArgs.Reason == Constants.UpdateReason.DtmStatusChanged)
      {
        // online/offline mode changed
        var isOnline = Helper.IsDtmOnline(args.UpdateUiArgs.Details.ToString());
        // Ignores unreadable states and repeats of the current state, so the tree is rebuilt only
        // on a real transition.
        if (isOnline != null && IsOnline != isOnline.Value)
        {
          IsOnline = isOnline.Value;
          OnlineStateChanged(IsOnline);
          UpdateApplicationAreaState();
        }
      }

      if (args.UpdateUiArgs.Reason == 20003)
      {
        // device data is read from device
        if (string.Compare(args.UpdateUiArgs.Details.ToString(), "Success", StringComparison.OrdinalIgnoreCase) == 0)
        {
          // The comparison above ignores case; only the pages holding stored offline data are
          // reloaded here.
          ReloadPage(ViewType.Information);
          ReloadPage(ViewType.Identification);
          ReloadPage(ViewType.CommunicationParameters);
          ReloadPage(ViewType.ParametersOffline);
          ReloadPage(ViewType.ParametersOfflineInput);
          ReloadPage(ViewType.ParametersOfflineOutput);
        }
      }

      if (args.UpdateUiArgs.Reason == 20004)
      {
        // online parameters are transfered from device
        if (string.Compare(args.UpdateUiArgs.Details.ToString(), "Success", StringComparison.OrdinalIgnoreCase) == 0)
        {
          // Only the online-side pages are reloaded for this notice.
          ReloadPage(ViewType.ParametersOnline);
          ReloadPage(ViewType.ParametersOnlineInput);
          ReloadPage(ViewType.ParametersOnlineOutput);
        }
      }
    }

    private void ReloadPage(ViewType viewType)
    {
      // Unknown view types are skipped, so calls before Initialize has filled Pages do nothing.
      if (Pages.ContainsKey(viewType))
      {
        Pages[viewType].ReloadData();
      }
    }

    /// <summary>
    /// Rebuilds the whole tree for the new mode while keeping the user's place: the shown view type
    /// is remembered, nodes are recreated, then the same view type is reselected if the new layout
    /// has it. Example: going offline while ParametersOnlineInput is shown finds no such node, so
    /// the first root node, Information, is selected.
    /// </summary>
    private void OnlineStateChanged(bool isOnline)
    {
      // Information is the fallback when nothing is selected yet, as on the first call from
      // Initialize.
      ViewType selectedView = ViewType.Information;
      var selectedNode = NavigationTree.SelectedNode;
      if (selectedNode != null && selectedNode.Tag != null)
        selectedView = (ViewType)selectedNode.Tag;

      // BeginUpdate and EndUpdate suppress repainting while nodes are cleared and re-added.
      NavigationTree.BeginUpdate();
      NavigationTree.Nodes.Clear();

      if (isOnline)
      {
        InitializeOnlineNodes();
      }
      else
      {
        InitializeOfflineNodes();
      }

      NavigationTree.ExpandAll();
      NavigationTree.EndUpdate();

      SelectNode(NavigationTree.Nodes, selectedView);

      if (NavigationTree.SelectedNode == null && NavigationTree.Nodes.Count > 0)
      {
        NavigationTree.SelectedNode = NavigationTree.Nodes[0];
      }
    }

    private void OnPageStateChanged(object sender, EventArgs e)
    {
      var parameterView = sender as IParameterView;
      // Senders that are not IParameterView are ignored.
      if (parameterView == null)
      {
        return;
      }

      UpdateTreeIcon(parameterView);

      if (CurrentPageStateChanged != null)
      {
        CurrentPageStateChanged(this, EventArgs.Empty);
      }

      UpdateApplicationAreaState();
    }

    /// <summary>
    /// Finds the view type whose page control is the same object as the given view, then sets that
    /// node's icon to the image key named after the page state; e.g. InvalidValue selects the icon
    /// registered under "InvalidValue" in ConfigureImageList. Views not in Pages, or view types
    /// absent from the tree, leave all icons unchanged.
    /// </summary>
    private void UpdateTreeIcon(IParameterView parameterView)
    {
      bool found = false;
      ViewType searchPageType = ViewType.Information;
      foreach (var item in Pages)
      {
        if (item.Value.Control == parameterView)
        {
          searchPageType = item.Key;
          found = true;
          break;
        }
      }

      if (!found)
      {
        return;
      }

      foreach (TreeNode rootNode in NavigationTree.Nodes)
      {
        TreeNode searchNode = SearchTreeNode(rootNode, searchPageType);
        if (searchNode != null)
        {
          var key = parameterView.PageState.ToString("G");
          searchNode.ImageKey = key;
          searchNode.SelectedImageKey = key;
        }
      }
    }

    /// <summary>
    /// Handler for F1 help requests; Handled is set only when help was actually shown.
    /// </summary>
    private void OnApplicationAreaHelpRequested(object sender, HelpEventArgs hlpevent)
    {
      hlpevent.Handled = OpenHelp();
    }

    /// <summary>
    /// Depth-first search of the nodes for the one tagged with viewType; the match becomes the
    /// selection, which raises AfterSelect and swaps the page. If no node matches, the selection is
    /// left as it was.
    /// </summary>
    private void SelectNode(TreeNodeCollection parentNodes, ViewType viewType)
    {
      if (parentNodes == null)
      {
        return;
      }

      foreach (TreeNode item in parentNodes)
      {
        if (item.Tag != null && (ViewType)item.Tag == viewType)
        {
          NavigationTree.SelectedNode = item;
          return;
        }

        SelectNode(item.Nodes, viewType);
      }
    }

    /// <summary>
    /// Builds the online layout, choosing one of three trees from the role flags read from the DTM
    /// info string; a null flag counts as false. Observers get no parameter pages, while operators
    /// and the default role get offline and online parameter trees. Observer and operator branches
    /// disable every page in Pages, shown or not. Without base services the tree stays empty.
    /// </summary>
    private void InitializeOnlineNodes()
    {
      Interop.dtmMANAGERSatellite_01.IDTMBaseServices baseServices = DtmAccess.DtmCore as Interop.dtmMANAGERSatellite_01.IDTMBaseServices;

      // create layout
      if (baseServices != null)
      {
        string dllPath = baseServices.GetDTMInfo();
        var isObserver = Helper.IsObserver(dllPath);
        var isOperator = Helper.IsOperator(dllPath);

        if (isObserver != null && isObserver.Value)
        {
          AddPage(null, ViewType.Information);
          AddPage(null, ViewType.Identification);
          AddPage(null, ViewType.Observe);
          AddPage(null, ViewType.Diagnosis);
          TreeNode additionalFunctionsNode = AddPage(null, ViewType.EmptyAdditionalFunctions);
          AddPage(additionalFunctionsNode, ViewType.ConditionMonitoring);
          AddPage(additionalFunctionsNode, ViewType.ProcessAlarms);
          foreach (var item in Pages)
          {
            item.Value.EnableView(false);
          }
        }
        else if (isOperator != null && isOperator.Value)
        {
          AddPage(null, ViewType.Information);
          AddPage(null, ViewType.Identification);
          AddPage(null, ViewType.CommunicationParameters);
          TreeNode offlineParametersNode = AddPage(null, ViewType.ParametersOffline);
          AddPage(offlineParametersNode, ViewType.ParametersOfflineInput);
          AddPage(offlineParametersNode, ViewType.ParametersOfflineOutput);
          TreeNode onlineParametersNode = AddPage(null, ViewType.ParametersOnline);
          AddPage(onlineParametersNode, ViewType.ParametersOnlineInput);
          AddPage(onlineParametersNode, ViewType.ParametersOnlineOutput);
          AddPage(null, ViewType.Observe);
          AddPage(null, ViewType.Diagnosis);
          TreeNode additionalFunctionsNode = AddPage(null, ViewType.EmptyAdditionalFunctions);
          AddPage(additionalFunctionsNode, ViewType.ConditionMonitoring);
          AddPage(additionalFunctionsNode, ViewType.ProcessAlarms);
          foreach (var item in Pages)
          {
            item.Value.EnableView(false);
          }
        }
        else
        {
          AddPage(null, ViewType.Information);
          AddPage(null, ViewType.Identification);
          AddPage(null, ViewType.CommunicationParameters);
          TreeNode offlineParametersNode = AddPage(null, ViewType.ParametersOffline);
          AddPage(offlineParametersNode, ViewType.ParametersOfflineInput);
          AddPage(offlineParametersNode, ViewType.ParametersOfflineOutput);
          TreeNode onlineParametersNode = AddPage(null, ViewType.ParametersOnline);
          AddPage(onlineParametersNode, ViewType.ParametersOnlineInput);
          AddPage(onlineParametersNode, ViewType.ParametersOnlineOutput);
          AddPage(null, ViewType.Observe);
          AddPage(null, ViewType.Diagnosis);
          // Only this branch uses the full AdditionalFunctions page as parent; the other roles get
          // EmptyAdditionalFunctions.
          TreeNode additionalFunctionsNode = AddPage(null, ViewType.AdditionalFunctions);
          AddPage(additionalFunctionsNode, ViewType.ConditionMonitoring);
          AddPage(additionalFunctionsNode, ViewType.ProcessAlarms);
        }
      }

      // disable if DataSet is locked
      if (DataSetLocked)
      {
        // Applies whatever the role, to every page in Pages.
        foreach (var item in Pages)
        {
          item.Value.EnableView(false);
        }
      }
    }

    /// <summary>
    /// Builds the offline layout: observers see only Information and Identification, other roles
    /// also get the communication and offline parameter pages, and operators have every page
    /// disabled. Online-only pages such as Observe and Diagnosis do not appear in this layout.
    /// </summary>
    private void InitializeOfflineNodes()
    {
      Interop.dtmMANAGERSatellite_01.IDTMBaseServices baseServices = DtmAccess.DtmCore as Interop.dtmMANAGERSatellite_01.IDTMBaseServices;

      // create layout
      if (baseServices != null)
      {
        string dllPath = baseServices.GetDTMInfo();
        var isObserver = Helper.IsObserver(dllPath);
        var isOperator = Helper.IsOperator(dllPath);

        if (isObserver != null && isObserver.Value)
        {
          AddPage(null, ViewType.Information);
          AddPage(null, ViewType.Identification);

          foreach (var item in Pages)
          {
            item.Value.EnableView(false);
          }
        }
        else
        {
          AddPage(null, ViewType.Information);
          AddPage(null, ViewType.Identification);
          AddPage(null, ViewType.CommunicationParameters);
          TreeNode offlineParametersNode = AddPage(null, ViewType.ParametersOffline);
          AddPage(offlineParametersNode, ViewType.ParametersOfflineInput);
          AddPage(offlineParametersNode, ViewType.ParametersOfflineOutput);

          if (isOperator != null && isOperator.Value)
          {
            foreach (var item in Pages)
            {
              item.Value.EnableView(false);
            }
          }
        }
      }

      // disable if DataSet is locked
      if (DataSetLocked)
      {
        foreach (var item in Pages)
        {
          item.Value.EnableView(false);
        }
      }
    }

    /// <summary>
    /// Creates a node labelled with the page's NavigationText, tagged with viewType and showing the
    /// icon for the page's current state, and adds it under parentNode or as a root when parentNode
    /// is null. Returns the node so children can be added to it; throws KeyNotFoundException if
    /// viewType has no page.
    /// </summary>
    private TreeNode AddPage(TreeNode parentNode, ViewType viewType)
    {
      var page = Pages[viewType];
      var imageKey = page.PageState.ToString("G");
      TreeNode node = new TreeNode(page.NavigationText)
      {
        Tag = viewType,
        ImageKey = imageKey,
        SelectedImageKey = imageKey
      };

      if (parentNode == null)
      {
        NavigationTree.Nodes.Add(node);
      }
      else
      {
        parentNode.Nodes.Add(node);
      }

      return node;
    }

    /// <summary>
    /// Recursive depth-first lookup starting at parentNode itself; returns null when neither it nor
    /// any descendant carries viewType.
    /// </summary>
    private TreeNode SearchTreeNode(TreeNode parentNode, ViewType viewType)
    {
      if (parentNode.Tag != null && viewType == (ViewType)parentNode.Tag)
      {
        return parentNode;
      }

      foreach (TreeNode node in parentNode.Nodes)
      {
        TreeNode result = SearchTreeNode(node, viewType);

        if (result != null)
        {
          return result;
        }
      }

      return null;
    }

    /// <summary>
    /// Swaps the right panel: the view docked there is deactivated and removed, the new page's icon
    /// is refreshed from its state, the page is docked to fill the panel and activated once in
    /// place, and PageChanged follows.
    /// </summary>
    private void ChangeCurrentPage(ViewType newPage)
    {
      var controls = SplitContainer.Panel2.Controls;

      if (controls.Count > 0)
      {
        var parameterView = controls[0] as IParameterView;
        if (parameterView != null)
        {
          parameterView.Deactivate();
        }
      }
      controls.Clear();

      CurrentPage = Pages[newPage];
      UpdateTreeIcon(CurrentPage);

      UserControl parametrView = CurrentPage.Control;
      parametrView.Dock = DockStyle.Fill;
      controls.Add(parametrView);

      CurrentPage.Activate();

      if (PageChanged != null)
      {
        PageChanged(this, EventArgs.Empty);
      }
    }

    private void ConfigureImageList()
    {
      // blank icon -> to overlay transparent icon by default to avoid missing indent
      Blank.MakeTransparent(Blank.GetPixel(0, 0));
      // Image keys are the enum member names, the same strings AddPage and UpdateTreeIcon derive
      // with ToString("G").
      ImageList.Images.Add(ParameterState.Neutral.ToString("G"), Blank);
      ImageList.Images.Add(ParameterState.InsecureValue.ToString("G"), SydaRio.DtmManager.DtmUi.Resources.Icons.StatusIcons.InsecureValue);
      ImageList.Images.Add(ParameterState.InvalidValue.ToString("G"), SydaRio.DtmManager.DtmUi.Resources.Icons.StatusIcons.InvalidValue);
      ImageList.Images.Add(ParameterState.ValueIsChangedByUser.ToString("G"), SydaRio.DtmManager.DtmUi.Resources.Icons.StatusIcons.ValueIsChangedByUser);
      ImageList.Images.Add(ParameterState.DynamicValue.ToString("G"), SydaRio.DtmManager.DtmUi.Resources.Icons.StatusIcons.DynamicValue);

      NavigationTree.ImageList = ImageList;
    }

    /// <summary>
    /// Rolls page states into one value over pages listed in the tree: any InvalidValue wins and
    /// ends the scan, otherwise any ValueIsChangedByUser, otherwise Neutral; InsecureValue and
    /// DynamicValue do not count. Example: pages in states Neutral, ValueIsChangedByUser and
    /// InvalidValue give InvalidValue. The event fires only when the result differs from the
    /// previous state.
    /// </summary>
    private void UpdateApplicationAreaState()
    {
      var oldState = ApplicationAreaState;
      var newState = ParameterState.Neutral;

      foreach (var item in Pages)
      {
        IParameterView page = item.Value;
        ViewType viewType = item.Key;

        bool isShownInNavBar = false;
        foreach (TreeNode node in NavigationTree.Nodes)
        {
          TreeNode searchNode = SearchTreeNode(node, viewType);
          if (searchNode != null)
          {
            isShownInNavBar = true;
            break;
          }
        }

        if (isShownInNavBar)
        {
          if (page.PageState == ParameterState.InvalidValue)
          {
            newState = ParameterState.InvalidValue;
            break;
          }

          if (page.PageState == ParameterState.ValueIsChangedByUser)
          {
            newState = ParameterState.ValueIsChangedByUser;
          }
        }
      }

      ApplicationAreaState = newState;

      if (ApplicationAreaStateChanged != null)
      {
        if (oldState != newState)
        {
          ApplicationAreaStateChanged(this, EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Turns the start function id into a view type; null, empty and unlisted ids, e.g. "8", fall
    /// back to Information. "1" gives ParametersOffline and "11" gives ProcessAlarms.
    /// </summary>
    private ViewType MapFunctionIdToPage(string functionId)
    {
      if (string.IsNullOrEmpty(functionId))
      {
        return ViewType.Information;
      }
      switch (functionId)
      {
        case "1":
          return ViewType.ParametersOffline;

        case "2":
          return ViewType.ParametersOnline;

        case "3":
          return ViewType.Observe;

        case "4":
          return ViewType.Diagnosis;

        case "5":
          return ViewType.Information;

        case "6":
          return ViewType.CommunicationParameters;

        case "7":
          return ViewType.ConditionMonitoring;

        case "11":
          return ViewType.ProcessAlarms;

        default:
          return ViewType.Information;
      }
    }

    /// <summary>
    /// Draws each node's text, as the tree uses OwnerDrawText: the selected node gets the highlight
    /// background and a focus rectangle, others the window background. Text colour falls back from
    /// the node's ForeColor to the tree's, and the font from NodeFont to the tree font.
    /// </summary>
    private void OnNavigationTreeDrawNode(object sender, DrawTreeNodeEventArgs e)
    {
      var treeView = sender as TreeView;
      if (treeView == null)
      {
        return;
      }

      Color textColor;
      if (e.Node == treeView.SelectedNode)
      {
        textColor = SystemColors.HighlightText;

        e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
        ControlPaint.DrawFocusRectangle(e.Graphics, e.Bounds, textColor, SystemColors.Highlight);
      }
      else
      {
        textColor = e.Node.ForeColor == Color.Empty ? treeView.ForeColor : e.Node.ForeColor;
        e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
      }

      TextRenderer.DrawText(e.Graphics, e.Node.Text, (e.Node.NodeFont) ?? e.Node.TreeView.Font, e.Bounds, textColor, TextFormatFlags.Default);
    }

    #endregion

    #region Private fields

    /// <summary>
    /// Null until the first node is selected; after that, the page shown in the right panel.
    /// </summary>
    private IParameterView CurrentPage;

    /// <summary>
    /// Holds one page per ViewType for the control's lifetime, whether or not the tree lists it;
    /// rebuilding the tree does not recreate pages.
    /// </summary>
    private readonly Dictionary<ViewType, IParameterView> Pages = new Dictionary<ViewType, IParameterView>();

    private DtmAccess DtmAccess;

    /// <summary>
    /// Transparent image used for the Neutral state; disposed with the control.
    /// </summary>
    private readonly Bitmap Blank = new Bitmap(16, 16);

    /// <summary>
    /// Cache for HelpFileFullPath; empty means not yet resolved.
    /// </summary>
    private string HelpFilePath = string.Empty;

    /// <summary>
    /// Last known online state; false by default, which selects the offline layout.
    /// </summary>
    private bool IsOnline;

    #endregion

    #region Code for control resource disposal

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }

        // Pages not currently shown are not children of this control, so base disposal would not
        // reach their controls; each is disposed here unless already disposed.
        if (Pages != null)
        {
          foreach (var item in Pages.Values)
          {
            var control = item.Control;
            if(!control.IsDisposed)
            {
              control.Dispose();
            }
          }
        }

        if(Blank != null)
        {
          Blank.Dispose();
        }
      }

      base.Dispose(disposing);
    }

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.SplitContainer = new System.Windows.Forms.SplitContainer();
      this.NavigationTree = new System.Windows.Forms.TreeView();
      this.ImageList = new System.Windows.Forms.ImageList(this.components);
      this.SplitContainer.Panel1.SuspendLayout();
      this.SplitContainer.SuspendLayout();
      this.SuspendLayout();
      // 
      // SplitContainer
      // 
      this.SplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.SplitContainer.Location = new System.Drawing.Point(0, 0);
      this.SplitContainer.Name = "SplitContainer";
      // 
      // SplitContainer.Panel1
      // 
      this.SplitContainer.Panel1.Controls.Add(this.NavigationTree);
      this.SplitContainer.Size = new System.Drawing.Size(597, 353);
      this.SplitContainer.SplitterDistance = 140;
      this.SplitContainer.TabIndex = 0;
      // 
      // NavigationTree
      // 
      this.NavigationTree.Dock = System.Windows.Forms.DockStyle.Fill;
      this.NavigationTree.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
      this.NavigationTree.Location = new System.Drawing.Point(0, 0);
      this.NavigationTree.Name = "NavigationTree";
      this.NavigationTree.Size = new System.Drawing.Size(140, 353);
      this.NavigationTree.TabIndex = 0;
      this.NavigationTree.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.OnNavigationTreeDrawNode);
      // 
      // ImageList
      // 
      this.ImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      this.ImageList.ImageSize = new System.Drawing.Size(16, 16);
      this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // ApplicationArea
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.SplitContainer);
      this.Name = "ApplicationArea";
      this.Size = new System.Drawing.Size(597, 353);
      this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnApplicationAreaHelpRequested);
      this.SplitContainer.Panel1.ResumeLayout(false);
      this.SplitContainer.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    private SplitContainer SplitContainer;
    private TreeView NavigationTree;
    private ImageList ImageList;
    private System.ComponentModel.IContainer components;

    #endregion
  }
}
