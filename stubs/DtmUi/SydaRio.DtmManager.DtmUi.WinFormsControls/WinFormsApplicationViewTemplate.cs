// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): creates the view of type TView for an application view model TViewModel.
using System;
using System.Windows.Forms;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class WinFormsApplicationViewTemplate<TViewModel, TView> : IUiTemplate
        where TView : Control, IDtmUiArea<TViewModel>, new()
    {
        public Type ViewModelType => typeof(TViewModel);

        public Control Create(object viewModel)
        {
            var control = new TView();
            control.AttachViewModelElement((TViewModel)viewModel);
            return control;
        }
    }
}
