// Stand-in for the FDT 2 standard's Cynorix.Dtm.Ui.IDtmUiFunctionNonModal interface.
namespace Cynorix.Dtm.Ui
{
    public interface IDtmUiFunctionNonModal : IDtmUiControlFunction
    {
    }
}
