/*
 * Contract for host UI services: opening and closing UIs, modal functions that return a result,
 * message boxes and progress displays.
 */
using System.Threading.Tasks;

using System.Windows;
using Fdt;
using Cynorix.Dtm.Functions;
using Fdt.Frame.Ui;

namespace Telsarel.Dtm.Common.TapApm.TapDtmComponent
{
    public interface IFrameUiAsync
    {

        /// <summary>
        /// Closing addresses a UI by invoke id, not by the function that opened it.
        /// </summary>
        Task CloseDtmUiAsync(InvokeId invokeId);
        Task OpenDtmUiAsync(UiFunction function);
        Task<FunctionResult> OpenDtmUiModalAsync(UiFunction function);
        MessageBoxResult ShowMessageBox(string messageBoxText);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon);
        /// <summary>
        /// Each message box overload adds one more setting: caption, buttons, icon, then default
        /// result.
        /// </summary>
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult);
        /// <summary>
        /// Returns a progress display object, and the handler is passed for cancellation.
        /// </summary>
        IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback);
    }
}
