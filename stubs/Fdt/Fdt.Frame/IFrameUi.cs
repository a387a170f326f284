// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using System.Windows;
using Cynorix.Dtm.Functions;

namespace Fdt.Frame
{

    /// <summary>The frame's user interface as a DTM can use it.</summary>
    public interface IFrameUi
    {
        /// <summary>Opens one of the DTM's own user interface functions as a modal dialog.</summary>
        IAsyncResult BeginOpenDtmUiModal(UiFunction function, AsyncCallback callback, object asyncState);

        FunctionResult EndOpenDtmUiModal(IAsyncResult asyncResult);

        /// <summary>Asks the user; the default result is returned where the frame cannot ask.</summary>
        MessageBoxResult ShowMessageBox(string text, string caption, MessageBoxButton buttons, MessageBoxImage image, MessageBoxResult defaultResult = MessageBoxResult.None);
    }
}
