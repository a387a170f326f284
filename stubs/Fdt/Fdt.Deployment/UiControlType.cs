// Stand-in for the FDT 2 standard's Fdt.Deployment.UiControlType: the kind of control a DTM user interface function provides (the values the parts name).
namespace Fdt.Deployment
{
    public enum UiControlType
    {
        Wpf,
        WPF,
        ActiveX,
        Modal,
        UserControl,
        Control,
        UcAsyncFdt,
        POPUP_DIALOG,
        MdiDialogWindow,
        RemoteControl,
        Externalfunction,
    }
}
