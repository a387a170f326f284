// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): the view a control sits on; it sets label widths and tooltips.
using System.Windows.Forms;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public interface IApplicationView
    {
        int GetLabelWidth(int defaultWidth);

        void SetTooltip(Control control, string caption);
    }
}
