// Stand-in for Cynorix.Dtm.Ui.UiOperationMode, an enum of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.Ui
{
    public enum UiOperationMode
    {

    }
}
