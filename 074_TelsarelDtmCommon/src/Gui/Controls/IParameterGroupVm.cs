namespace Telsarel.Dtm.Common.Gui.Controls
{
    using System.ComponentModel;

    /// <summary>
    /// Interfface for view-models of parameter groups.
    /// </summary>
    public interface IParameterGroupVm : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the ID of the parameter group.
        /// </summary>
        string Id { get; }
        /// <summary>
        /// Gets the status whether the parameter group is visible or not.
        /// </summary>
        bool Visible { get; }

        /// <summary>
        /// Nesting depth of the group.
        /// </summary>
        int Level { get; }
    }
}
