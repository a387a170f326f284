// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): base of the parameter controls: label, state icon and unit,
// taken from a ParameterControlViewModel.
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class FdtParameterControl : FdtControl
    {
        private readonly Label _unit;
        private readonly ParameterStateIcon _stateIcon;

        public FdtParameterControl()
        {
            _stateIcon = new ParameterStateIcon { Name = "_stateIcon", Location = new Point(160, 0), Size = new Size(16, 16) };
            _unit = new Label { Name = "_unit", TextAlign = ContentAlignment.MiddleLeft, Size = new Size(30, 24) };
            Controls.Add(_stateIcon);
            Controls.Add(_unit);
        }

        protected Label UnitControl => _unit;

        protected ParameterStateIcon StateIconControl => _stateIcon;

        /// <summary>Takes unit and tooltip; a null or empty name means all.</summary>
        protected void OnParameterControlPropertyChanged(ParameterControlViewModel viewModel, string propertyName)
        {
            if (viewModel == null) return;
            bool all = string.IsNullOrEmpty(propertyName);

            if (all || propertyName == "Unit")
                _unit.Text = viewModel.Unit ?? string.Empty;
            if (all || propertyName == "Tooltip")
                Tooltip = viewModel.Tooltip;
        }
    }
}
