// Stand-in for the FDT 2 standard's Cynorix.Dtm.Ui.IDtmUiFunction interface.
namespace Cynorix.Dtm.Ui
{
    public interface IDtmUiFunction
    {
    }
}
