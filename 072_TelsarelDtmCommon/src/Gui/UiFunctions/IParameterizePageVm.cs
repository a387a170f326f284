using System.Windows;
using System.Windows.Controls;

namespace Telsarel.Dtm.Common.Gui.UiFunctions
{
    /// <summary>
    /// UI view model holding a <see cref="ScreenItem"/> hierarchy for parameter display.
    /// </summary>
    public interface IParameterizePageVm
    {
        /// <summary>
        /// Gets a value indicating whether the UI is in edit mode.
        /// </summary>
        /// <value>
        /// <c>true</c> if edit mode is active; otherwise, <c>false</c>.
        /// </value>
        bool IsInEditMode { get; }

        /// <summary>
        /// Gets the template selector for the read-only views of <see cref="ScreenItem"/>s.
        /// </summary>
        /// <value>
        /// The template selector.
        /// </value>
        DataTemplateSelector ReadOnlyDataTemplateSelector { get; }
    }
}
