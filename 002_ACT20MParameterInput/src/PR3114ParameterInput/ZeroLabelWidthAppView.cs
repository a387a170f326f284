/*
 * Implements IApplicationView so labels get no width: GetLabelWidth ignores the suggested default
 * and returns 0, while SetTooltip forwards to the ToolTip instance supplied at construction.
 */
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using System.Windows.Forms;

namespace ACT20MParameterInput.PR3114ParameterInput
{
    class ZeroLabelWidthAppView : IApplicationView
    {
        private ToolTip _toolTipController;

        public ZeroLabelWidthAppView(ToolTip toolTipController)
        {
            _toolTipController = toolTipController;
        }

        int IApplicationView.GetLabelWidth(int defaultWidth)
        {
            return 0;
        }

        void IApplicationView.SetTooltip(Control control, string caption)
        {
            _toolTipController.SetToolTip(control, caption);
        }
    }
}
