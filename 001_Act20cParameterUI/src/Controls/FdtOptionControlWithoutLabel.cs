/*
 * Radio-button option control that hides its label and unit label and puts the state icon at the
 * origin. It stacks the radio buttons vertically to the icon's right. Every button gets the widest
 * caption's width plus 50, and its height and spacing follow the screen's vertical DPI. The
 * control's size comes from the first button's right edge and the taller of the icon and the
 * button stack.
 */
using System.Windows.Forms;
using System.Drawing;

using SydaRio.DtmManager.DtmUi.WinFormsControls;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace Act20cParameterUI.Controls
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class FdtOptionControlWithoutLabel : FdtOptionControl
	{
		private string optionTooltip;

		public string OptionTooltip 
		{
			get { return optionTooltip; }
			set
			{	
				optionTooltip = value;
				// The tooltip is applied to the whole control each time this is set.
				SetTooltip(this,optionTooltip);
			}
		}
		
		
		public void AttachViewModelElement(OptionControlViewModel viewModelElement)
		{
			base.AttachViewModelElement(viewModelElement);
			this.ResizeControls();
		}

		public void ResizeControls() 
		{
			this.LabelControl.Visible = false;
			this.UnitControl.Visible = false;

			var stateIconControl = this.StateIconControl;
            stateIconControl.Location = Point.Empty;
			var height = stateIconControl.Height;
			
			var maxRadioButtonWidth = 0;

			var buttons = GetRadioButtonsFromControlCollection();

			if (buttons != null) 
			{
				foreach (RadioButton button in buttons) 
				{
					var buttonStateIconSize = Utility.MeasureButtonBaseString(button, button.Text);

					if (buttonStateIconSize.Width > maxRadioButtonWidth) 
					{
						maxRadioButtonWidth = buttonStateIconSize.Width;
					}
				}

				// Only the horizontal gap between the icon and the buttons; vertical spacing uses
				// newButtonGap.
				var buttonGap     = 5;

				float dpiScaling;

				using (Graphics g = this.CreateGraphics()) 
				{
					dpiScaling = g.DpiY;
				}

				// Below 100 dpi, such as 96, buttons are 16 high with 5 px gaps; at 120 dpi they
				// are 20 high with 10 px gaps.
				int newButtonGap = dpiScaling < 100 ? 5 : 10;

				var radioButtonHeight = dpiScaling < 100 ? 16 : 20;
				var buttonLeft = stateIconControl.Right + buttonGap;
				var buttonTop = 0;

				foreach (RadioButton button in buttons) 
				{
					button.Left = buttonLeft;
					button.Top = buttonTop;
					button.Size = new Size(maxRadioButtonWidth + 50 , radioButtonHeight);
					buttonTop = buttonTop + button.Height + newButtonGap;
				}

				// Drops the gap added after the last button. At 96 dpi, three buttons put tops at
				// 0, 21 and 42, so buttonTop ends at 63 and the stack is 58 high.
				var controlHeight = buttonTop - newButtonGap;
				
				height = height > controlHeight ? height : controlHeight;
			}

			Control rightMostAnchor;

            // All buttons share the same left edge and width, so the first button's right edge
            // stands for all of them.
            rightMostAnchor = buttons == null || buttons.Length == 0 ?
			                     	  stateIconControl :
			                     	  buttons[0];

			this.Size = new Size(rightMostAnchor.Right, height);
		}

		RadioButton[] GetRadioButtonsFromControlCollection()
		{
			// The array length follows the view model's choice count and is filled with
			// RadioButton children in Controls order.
			var buttons = new RadioButton[this.ViewModelElement.Choices.Count];
			var i = 0;
			
			foreach (object o in this.Controls) 
			{
				var button = o as RadioButton;

				if (button != null) 
				{
					buttons[i++] = button;
				}
			}

			return buttons;
		}
	}
}
