#region Using Directives

using System.Windows.Forms;
using OEMFDTContainer.Runtime;

#endregion

namespace OEMFDTContainer.Controls
{
    /// <summary>
    /// Interface of the network view control.
    /// </summary>
    public interface INetworkViewControl
    {
        #region Interface

        /// <summary>
        /// Adds the DTM at the given parent node.
        /// </summary>
        /// <param name="parentNodePath">Path of the parent node</param>
        void AddDTM(string parentNodePath);

        /// <summary>
        /// Adds the DTM at the given parent node.
        /// </summary>
        /// <param name="dtmInfo">DTM catalog info</param>
        /// <param name="parentNodePath">Path of the parent node</param>
        void AddDTM(TypeInfoProvider dtmInfo, string parentNodePath);

        /// <summary>
        /// Edits the tag for the dtm node.
        /// </summary>
        /// <param name="nodePath">Path of the dtm node</param>
        void EditTag(string nodePath);

        /// <summary>
        /// Removes the DTM for the dtm node.
        /// </summary>
        /// <param name="nodePath">Path of the dtm node</param>
        void RemoveDTM(string nodePath);

        #endregion

        #region Properties

        /// <summary>
        /// Gets the events of the network view control.
        /// </summary>
        /// <value>Network view control events</value>
        NetworkViewControlEvents Events { get; }

        /// <summary>
        /// Gets the path separator string.
        /// </summary>
        string PathSeparator { get; }

        /// <summary>
        /// Gets the selected node.
        /// </summary>
        /// <value>Selected node</value>
        ITopologyNode SelectedNode { get; }

        /// <summary>
        /// Gets the selected node context menu.
        /// </summary>
        /// <value>Selected node context menu</value>
        ContextMenu SelectedNodeContextMenu { get; }

        /// <summary>
        /// Gets the path of the selected node.
        /// </summary>
        /// <value>Path of the selected node</value>
        string SelectedNodePath { get; }

        #endregion
    }
}
