// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): creates a control of type TControl for a TViewModel.
using System;
using System.Windows.Forms;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class WinFormsControlTemplate<TViewModel, TControl> : IUiTemplate
        where TControl : Control, IDtmUiArea<TViewModel>, new()
    {
        public Type ViewModelType => typeof(TViewModel);

        public Control Create(object viewModel)
        {
            var control = new TControl();
            control.AttachViewModelElement((TViewModel)viewModel);
            return control;
        }
    }
}
