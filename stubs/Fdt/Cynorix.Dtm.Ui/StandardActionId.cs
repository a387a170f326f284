// Stand-in for the FDT 2 standard's Cynorix.Dtm.Ui.StandardActionId type.
namespace Cynorix.Dtm.Ui
{
    public enum StandardActionId
    {
        Close,
        Apply,
        Help
    }
}
