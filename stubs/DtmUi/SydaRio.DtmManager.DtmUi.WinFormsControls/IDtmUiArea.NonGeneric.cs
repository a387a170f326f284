// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): a WinForms part that can let go of its view model element.
namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public interface IDtmUiArea
    {
        void ReleaseViewModelElement();
    }
}
