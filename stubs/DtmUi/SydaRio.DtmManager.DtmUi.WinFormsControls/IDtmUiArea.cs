// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): a WinForms part bound to one view model element.
namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public interface IDtmUiArea<T> : IDtmUiArea
    {
        void AttachViewModelElement(T viewModelElement);
    }
}
