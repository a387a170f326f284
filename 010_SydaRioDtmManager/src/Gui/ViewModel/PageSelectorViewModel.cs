/*
 * Keeps a tree of page entries for a selector, tracks which entry is selected and rolls page state
 * up into summary flags. The constructor subscribes to the root collection. Each added entry, its
 * page view model and its child collections are then subscribed recursively, so changes anywhere
 * in the tree reach HandleNodesCollectionChanged or HandleNodePropertyChanged. Those handlers call
 * the Refresh methods, which recompute a value by walking the tree and raise the matching event
 * only when it differs from the stored one. At most one entry stays selected, because a refresh
 * clears any extra selected entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;


namespace SydaRio.DtmManager.Gui.ViewModel
{
    public class PageSelectorViewModel : ViewModelElement
    {
        private bool _visible;


        public static class PropertyNames
        {
            public const string Visible = "Visible";
        }

        /// <summary>
        /// The summary starts at Normal and unmodified, which matches an empty tree, so the first
        /// refresh after pages are added raises events only if some page differs.
        /// </summary>
        public PageSelectorViewModel()
        {
            this.Nodes = new ObservableCollection<PageSelectorItemViewModel>();
            this.Nodes.CollectionChanged += this.HandleNodesCollectionChanged;

            this.ParameterSummaryState = Parameter.Types.Core.ParameterState.Normal;
            this.IsModified = false;

            _visible = true;
        }

        /// <summary>
        /// These events carry no data, so listeners read the matching properties after an event
        /// fires.
        /// </summary>
        public event EventHandler SelectedNodeChanged;
        public event EventHandler ParameterSummaryStateChanged;
        public event EventHandler IsModifiedChanged;
        public event EventHandler HasInvalidValueChanged;


        public ObservableCollection<PageSelectorItemViewModel> Nodes { get; private set; }

        public PageSelectorItemViewModel SelectedNode { get; private set; }

        public Parameter.Types.Core.ParameterState ParameterSummaryState { get; private set; }

        public bool IsModified { get; private set; }

        public bool SelectedPageIsModified { get; private set; }

        public bool HasInvalidValue { get; private set; }

        public bool SelectedPageHasInvalidValue { get; private set; }

        public bool Visible
        {
            get { return _visible; }
            set { this.SetProperty(ref _visible, value, PropertyNames.Visible); }
        }

        /// <summary>
        /// Visits every entry depth-first, each parent before its children, and passes the same
        /// state object to every call.
        /// </summary>
        public void Iterate(Action<PageSelectorItemViewModel, object> func, object state)
        {
            this.Iterate(this.Nodes, func, state);
        }

        public void Iterate(Action<PageSelectorItemViewModel, object> func)
        {
            this.Iterate(func, null);
        }

        private void Iterate(IEnumerable<PageSelectorItemViewModel> nodes, Action<PageSelectorItemViewModel, object> func, object state)
        {
            foreach (PageSelectorItemViewModel node in nodes)
            {
                func(node, state);

                if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    this.Iterate(node.Nodes, func, state);
                }
            }
        }

        /// <summary>
        /// Handles both the root collection and every subscribed child collection, so NewItems or
        /// OldItems may be entries at any depth. Added entries are subscribed before the refreshes,
        /// so later changes are seen. Removed entries are unsubscribed together with their
        /// subtrees. The four refreshes then rescan the whole tree. For example, removing the
        /// selected entry leaves no selected entry, so SelectedNode drops to null.
        /// </summary>
        private void HandleNodesCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            if (args.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (PageSelectorItemViewModel selectorItem in args.NewItems)
                {
                    this.ConnectEventHandlers(selectorItem, true);
                }

                this.RefreshSelectedNode();
                this.RefreshParameterSummaryState();
                this.RefreshIsModified();
                this.RefreshHasInvalidValue();
            }

            if (args.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (PageSelectorItemViewModel selectorItem in args.OldItems)
                {
                    this.ConnectEventHandlers(selectorItem, false);
                }

                this.RefreshSelectedNode();
                this.RefreshParameterSummaryState();
                this.RefreshIsModified();
                this.RefreshHasInvalidValue();
            }
        }

        /// <summary>
        /// Subscribes (connect true) or unsubscribes the handlers for an entry, its page view model
        /// if it has one, and then all its descendants. PageViewModel is set only in the entry's
        /// constructor, so the object unsubscribed here is the same one that was subscribed.
        /// </summary>
        private void ConnectEventHandlers(PageSelectorItemViewModel selectorItem, bool connect)
        {
            if (connect == true)
            {
                selectorItem.PropertyChanged += this.HandleNodePropertyChanged;

                if (selectorItem.PageViewModel != null)
                {
                    selectorItem.PageViewModel.PropertyChanged += this.HandleNodePropertyChanged;
                }
            }
            else
            {
                selectorItem.PropertyChanged -= this.HandleNodePropertyChanged;

                if (selectorItem.PageViewModel != null)
                {
                    selectorItem.PageViewModel.PropertyChanged -= this.HandleNodePropertyChanged;
                }
            }

            // Do children (recursively)
            foreach (PageSelectorItemViewModel item in selectorItem.Nodes)
            {
                this.ConnectEventHandlers(item, connect);
            }

            if (connect == true)
            {
                // Listening to the child collection lets entries added below this one be
                // subscribed and trigger the same refreshes as root additions.
                selectorItem.Nodes.CollectionChanged += this.HandleNodesCollectionChanged;
            }
            else
            {
                selectorItem.Nodes.CollectionChanged -= this.HandleNodesCollectionChanged;
            }
        }

        /// <summary>
        /// One handler serves both entries and page view models, told apart by sender type. Only an
        /// IsSelected change to true moves the selection. A false value is ignored, which also
        /// absorbs notifications raised when SetSelectedNode clears the old entry. Page property
        /// names are compared as string literals, so they must match the names the page view model
        /// reports.
        /// </summary>
        private void HandleNodePropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (sender is PageSelectorItemViewModel && args.PropertyName == PageSelectorItemViewModel.PropertyNames.IsSelected)
            {
                PageSelectorItemViewModel item = (PageSelectorItemViewModel)sender;
                if (item.IsSelected == true)
                {
                    this.SetSelectedNode(item);
                }
            }

            if (sender is PageViewModel && args.PropertyName == "ParameterSummaryState")
            {
                this.RefreshParameterSummaryState();
            }

            if (sender is PageViewModel && args.PropertyName == "IsModified")
            {
                this.RefreshIsModified();
            }

            if (sender is PageViewModel && args.PropertyName == "HasInvalidValue")
            {
                this.RefreshHasInvalidValue();
            }
        }

        /// <summary>
        /// SelectedNode is assigned before the IsSelected flags are toggled. If setting
        /// node.IsSelected notifies back into HandleNodePropertyChanged, the nested call finds node
        /// equal to SelectedNode and does nothing.
        /// </summary>
        private void SetSelectedNode(PageSelectorItemViewModel node)
        {
            if (node != this.SelectedNode)
            {
                PageSelectorItemViewModel oldNode = this.SelectedNode;
                this.SelectedNode = node;

                if (oldNode != null && oldNode.IsSelected == true)
                {
                    oldNode.IsSelected = false;
                }

                if (node != null)
                {
                    node.IsSelected = true;
                }

                // The selected-page flags depend on SelectedNode, so both are recomputed before
                // listeners hear of the new selection.
                this.RefreshIsModified();
                this.RefreshHasInvalidValue();

                this.RaiseSelectedNodeChanged();
            }
        }

        /// <summary>
        /// Copies the delegate to a local so the null check and the call use the same handler list.
        /// </summary>
        private void RaiseSelectedNodeChanged()
        {
            EventHandler handler = this.SelectedNodeChanged;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void RaiseParameterSummaryStateChanged()
        {
            EventHandler handler = this.ParameterSummaryStateChanged;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void RaiseIsModifiedChanged()
        {
            EventHandler handler = this.IsModifiedChanged;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void RaiseHasInvalidValueChanged()
        {
            EventHandler handler = this.HasInvalidValueChanged;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Collects selected entries in depth-first order and keeps the first one. For example, if
        /// a parent and its grandchild are both selected, the parent wins and the grandchild is
        /// cleared.
        /// </summary>
        private void RefreshSelectedNode()
        {
            List<PageSelectorItemViewModel> selectedNodes = new List<PageSelectorItemViewModel>();
            this.FindSelectedNodes(this.Nodes, selectedNodes);

            if (selectedNodes.Count == 0)
            {
                this.SetSelectedNode(null);
            }
            else if (selectedNodes.Count > 0)
            {
                this.SetSelectedNode(selectedNodes[0]);

                // Any IsSelected notifications from this clearing carry false, which
                // HandleNodePropertyChanged ignores, so the loop cannot move the selection.
                for (int i = 1; i < selectedNodes.Count; ++i)
                {
                    selectedNodes[i].IsSelected = false;
                }
            }
        }

        private void FindSelectedNodes(IEnumerable<PageSelectorItemViewModel> nodes, List<PageSelectorItemViewModel> selectedNodes)
        {
            foreach (PageSelectorItemViewModel node in nodes)
            {
                if (node.IsSelected)
                {
                    selectedNodes.Add(node);
                }

                if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    this.FindSelectedNodes(node.Nodes, selectedNodes);
                }
            }
        }

        /// <summary>
        /// Raises ParameterSummaryStateChanged only when the recomputed value differs, so repeated
        /// refreshes from several triggers stay silent.
        /// </summary>
        private void RefreshParameterSummaryState()
        {
            Parameter.Types.Core.ParameterState previousState = this.ParameterSummaryState;

            this.ParameterSummaryState = this.GetParameterSummaryState(this.Nodes);

            if (this.ParameterSummaryState != previousState)
            {
                this.RaiseParameterSummaryStateChanged();
            }
        }

        /// <summary>
        /// One IsModifiedChanged event covers both the whole-tree flag and the selected-page flag,
        /// and it fires if either one changed. For example, selecting an unmodified page while
        /// another page stays modified changes only SelectedPageIsModified but still raises the
        /// event.
        /// </summary>
        private void RefreshIsModified()
        {
            bool previousState = this.IsModified;
            this.IsModified = this.GetIsModifiedState(this.Nodes);

            bool previousSelectedPageState = this.SelectedPageIsModified;
            // This is refreshed when a page's IsModified changes and when the selection changes.
            this.SelectedPageIsModified = this.GetSelectedPageIsModifiedState();

            if (this.IsModified != previousState || this.SelectedPageIsModified != previousSelectedPageState)
            {
                this.RaiseIsModifiedChanged();
            }
        }

        /// <summary>
        /// Works like RefreshIsModified for invalid values: one event covers the tree flag and the
        /// selected-page flag together.
        /// </summary>
        private void RefreshHasInvalidValue()
        {
            bool previousState = this.HasInvalidValue;
            this.HasInvalidValue = this.GetHasInvalidValueState(this.Nodes);

            bool previousSelectedPageState = this.SelectedPageHasInvalidValue;
            this.SelectedPageHasInvalidValue = this.GetSelectedPageHasInvalidValueState();

            if (this.HasInvalidValue != previousState || this.SelectedPageHasInvalidValue != previousSelectedPageState)
            {
                this.RaiseHasInvalidValueChanged();
            }
        }

        /// <summary>
        /// Returns the greatest ParameterState across all pages in the subtree, using the enum's
        /// ordering and starting from Normal. A tree with no pages, or with only values at or below
        /// Normal, yields Normal. Entries without a page add nothing themselves, but their children
        /// still count.
        /// </summary>
        private Parameter.Types.Core.ParameterState GetParameterSummaryState(IEnumerable<PageSelectorItemViewModel> nodes)
        {
            Parameter.Types.Core.ParameterState state = Parameter.Types.Core.ParameterState.Normal;

            foreach (PageSelectorItemViewModel node in nodes)
            {
                if (node.PageViewModel != null && node.PageViewModel.ParameterSummaryState > state)
                {
                    state = node.PageViewModel.ParameterSummaryState;
                }

                if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    Parameter.Types.Core.ParameterState childState = this.GetParameterSummaryState(node.Nodes);
                    if (childState > state)
                    {
                        state = childState;
                    }
                }
            }

            return state;
        }

        /// <summary>
        /// Stops at the first modified page found depth-first. Entries without a page view model
        /// are skipped, but their children are still searched.
        /// </summary>
        private bool GetIsModifiedState(IEnumerable<PageSelectorItemViewModel> nodes)
        {
            foreach (PageSelectorItemViewModel node in nodes)
            {
                if (node.PageViewModel != null && node.PageViewModel.IsModified == true)
                {
                    return true;
                }

                if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    if (this.GetIsModifiedState(node.Nodes) == true)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Looks only at the selected entry's own page, not its children. A selected entry without
        /// a page counts as unmodified.
        /// </summary>
        private bool GetSelectedPageIsModifiedState()
        {
            if (this.SelectedNode == null)
            {
                return false;
            }

            if (this.SelectedNode.PageViewModel != null && this.SelectedNode.PageViewModel.IsModified == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the same depth-first early return as GetIsModifiedState, but tests HasInvalidValue.
        /// </summary>
        private bool GetHasInvalidValueState(IEnumerable<PageSelectorItemViewModel> nodes)
        {
            foreach (PageSelectorItemViewModel node in nodes)
            {
                if (node.PageViewModel != null && node.PageViewModel.HasInvalidValue == true)
                {
                    return true;
                }

                if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    if (this.GetHasInvalidValueState(node.Nodes) == true)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Like GetSelectedPageIsModifiedState, this ignores the selected entry's children. It
        /// returns false when no entry is selected or the selected entry has no page.
        /// </summary>
        private bool GetSelectedPageHasInvalidValueState()
        {
            if (this.SelectedNode == null)
            {
                return false;
            }

            if (this.SelectedNode.PageViewModel != null && this.SelectedNode.PageViewModel.HasInvalidValue == true)
            {
                return true;
            }

            return false;
        }
    }
}
