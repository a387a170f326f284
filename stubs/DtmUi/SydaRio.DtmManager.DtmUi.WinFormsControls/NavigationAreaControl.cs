// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): the navigation tree; selecting a node activates its element.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class NavigationAreaControl : UserControl, IDtmUiArea<NavigationViewModel>
    {
        private readonly TreeView _tree = new TreeView { Name = "NavigationTree", Dock = DockStyle.Fill, HideSelection = false };
        private bool _updating;

        public NavigationAreaControl()
        {
            _tree.AfterSelect += HandleAfterSelect;
            Controls.Add(_tree);
        }

        public NavigationViewModel ViewModelElement { get; private set; }

        public TreeView Tree => _tree;

        public void AttachViewModelElement(NavigationViewModel viewModelElement)
        {
            if (viewModelElement == null) throw new ArgumentNullException("viewModelElement");
            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandlePropertyChanged;
            BuildTree();
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement == null) return;
            ViewModelElement.PropertyChanged -= HandlePropertyChanged;
            _tree.Nodes.Clear();
            ViewModelElement = null;
        }

        public void ExpandAll()
        {
            _tree.ExpandAll();
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "RootElements") BuildTree();
            if (e.PropertyName == "ActiveElement") SelectActive();
        }

        private void BuildTree()
        {
            _updating = true;
            try
            {
                _tree.BeginUpdate();
                _tree.Nodes.Clear();
                foreach (var element in ViewModelElement.RootElements)
                    _tree.Nodes.Add(CreateNode(element));
                _tree.EndUpdate();
                SelectActive();
            }
            finally
            {
                _updating = false;
            }
        }

        private static TreeNode CreateNode(NavigationElementViewModel element)
        {
            var node = new TreeNode(element.Label) { Tag = element };
            element.PropertyChanged += (s, e) => { if (e.PropertyName == "Label") node.Text = element.Label; };
            foreach (var child in element.ChildItems)
                node.Nodes.Add(CreateNode(child));
            return node;
        }

        private IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (var child in AllNodes(node.Nodes)) yield return child;
            }
        }

        private void SelectActive()
        {
            var node = AllNodes(_tree.Nodes).FirstOrDefault(n => n.Tag == ViewModelElement.ActiveElement);
            if (node != null && _tree.SelectedNode != node)
            {
                bool updating = _updating;
                _updating = true;
                _tree.SelectedNode = node;
                _updating = updating;
            }
        }

        private void HandleAfterSelect(object sender, TreeViewEventArgs e)
        {
            var element = e.Node == null ? null : e.Node.Tag as NavigationElementViewModel;
            if (!_updating && element != null && element != ViewModelElement.ActiveElement)
                element.Activate();
        }
    }
}
