/*
 * Combo box parameter control that, after the base attach lays it out, hides the unit label and
 * narrows itself by that label's width.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace Act20cParameterUI.Controls
{
    [System.Runtime.InteropServices.ComVisible(false)]
	public class FdtComboBoxControlWithoutUnit : FdtCustomComboBoxControl
	{
		public void AttachViewModelElement(ComboBoxControlViewModel viewModelElement)
		{
			base.AttachViewModelElement(viewModelElement);

			this.UnitControl.Visible = false;
			this.Width -= this.UnitControl.Width;
		}
	}
}
