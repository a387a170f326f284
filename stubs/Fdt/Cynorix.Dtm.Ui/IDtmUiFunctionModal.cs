// Stand-in for the FDT 2 standard's Cynorix.Dtm.Ui.IDtmUiFunctionModal interface.
namespace Cynorix.Dtm.Ui
{
    public interface IDtmUiFunctionModal : IDtmUiControlFunction
    {
    }
}
