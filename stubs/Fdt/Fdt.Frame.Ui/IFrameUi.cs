// Stand-in for the FDT 2 standard's Fdt.Frame.Ui.IFrameUi interface: the frame's user interface services (message boxes).
using System.Windows;

namespace Fdt.Frame.Ui
{
    public interface IFrameUi
    {
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon);
    }
}
