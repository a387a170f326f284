// Stand-in for the FDT 2 standard's Cynorix.Dtm.Ui.IDtmUiControlFunction interface.
namespace Cynorix.Dtm.Ui
{
    public interface IDtmUiControlFunction : IDtmUiFunction
    {
    }
}
