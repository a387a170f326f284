// Stand-in for the FDT 2 standard's Cynorix.Dtm.Ui.UiOperationMode: how a user interface is shown.
namespace Cynorix.Dtm.Ui
{
    public enum UiOperationMode
    {
        Modal,
        NonModal,
        Online,
        Offline,
        None,
        Embedded,
        Basic,
        Expert,
        SnapIn,
        PopUpAssetManagement,
        Passive,
        Active,
        InteractiveAndResponsiveUi,
        Parameterization,
        Connection
    }
}
