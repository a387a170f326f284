// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): the standard buttons of the action area.
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public enum StandardActionButtonId
    {
        OK,
        Cancel,
        Apply,
        Help
    }
}
