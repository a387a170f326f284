// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Fdt.Deployment
{
    /// <summary>The kind of control a DTM user interface function provides.</summary>
    public enum UiControlType
    {
        Wpf,
        WPF,
        ActiveX,
        Modal,
        UserControl,
        /// <summary>A dialog window inside the frame's MDI area.</summary>
        MdiDialogWindow,
        Externalfunction,
        POPUP_DIALOG
    }
}
