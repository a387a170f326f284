// Stand-in for the FDT 2 standard's Cynorix.Dtm.Ui.IDtmUiFunctionDualMode interface: a user interface
// that can run modal and non-modal.
namespace Cynorix.Dtm.Ui
{
    public interface IDtmUiFunctionDualMode : IDtmUiFunctionNonModal, IDtmUiFunctionModal
    {
    }
}
