// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): what UiManager keeps for each registered view model type.
using System;
using System.Windows.Forms;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public interface IUiTemplate
    {
        Type ViewModelType { get; }

        /// <summary>Creates the WinForms part and binds it to the view model.</summary>
        Control Create(object viewModel);
    }
}
