// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): a caption over a group of controls.
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class CaptionControlViewModel : ControlViewModel
    {
    }
}
