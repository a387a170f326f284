using Act20cParameterUI.Controls.TableControl;
using Act20cParameterUI.DtmIntegration;
using Act20cParameterUI.DtmIntegration.Mapping;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace Act20cParameterUI
{
    /// <summary>
    /// The view model mapper of the ParameterView: the kit's controls plus the diagnosis table
    /// controls (table header and status rows) of this DTM.
    /// </summary>
    internal class ParameterViewModelMapper : ViewModelMapper
    {
        public ParameterViewModelMapper(DtmUiViewModel viewModel, TextResources textResources)
            : base(viewModel, textResources)
        {
        }

        protected override void RegisterControlMappers()
        {
            base.RegisterControlMappers();
            this.ControlMappers.AddControlMapper(new TableHeaderControlViewModelMapper());
            this.ControlMappers.AddControlMapper(new MultiRadioControlViewModelMapper());
        }
    }
}
