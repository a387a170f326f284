// Stand-in for the FDT 2 standard's Cynorix.Dtm.Ui.IDtmUiControlFunction interface: a user interface
// function that hands out a control (WinForms Control or WPF UIElement) for the frame to host.
namespace Cynorix.Dtm.Ui
{
    public interface IDtmUiControlFunction : IDtmUiFunction
    {
        object CreateControl();

        void ControlLoaded();
    }
}
