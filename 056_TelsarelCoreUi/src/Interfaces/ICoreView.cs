using System.Windows.Controls;

namespace Telsarel.Core.Ui.Interfaces
{
    /// <summary>A page of a user interface function: the control shown and the view model behind it.</summary>
    public interface ICoreView
    {
        UserControl View { get; }

        ICoreViewModel ViewModel { get; }
    }
}
