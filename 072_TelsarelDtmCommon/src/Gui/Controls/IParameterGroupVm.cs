using System.ComponentModel;

namespace Telsarel.Dtm.Common.Gui.Controls
{
    /// <summary>
    /// Represents a hierarchy of parameters with a header according to the DTMManager group hierarchy specification document.
    /// </summary>
    public interface IParameterGroupVm : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets a value indicating whether this <see cref="ParameterHierarchyVm"/> is expanded.
        /// </summary>
        bool Visible { get;}

        /// <summary>
        /// Gets the unique id of this <see cref="ParameterHierarchyVm"/>.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets the ordinal level in the hierarchy tree.
        /// </summary>
        int Level { get; }
    }
}
