/*
 * Text parameter control that lays out a label, state icon, text box and unit label in one row
 * starting at the top-left corner. It lays the row out again after attaching a view model and
 * whenever the label width, text width or unit visibility is set. The text box can widen to fit
 * MaxLength characters. The control's own width ends at the unit label or at the text box,
 * depending on UnitVisible.
 */
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace Act20cParameterUI.Controls
{
    [System.Runtime.InteropServices.ComVisible(false)]
	public class FdtCustomTextControl : FdtTextControl
    {
        private bool unitVisible = false;
        /// <summary>
        /// Zero means ResizeControls falls back to a 150 pixel text box.
        /// </summary>
        private int textControlWidth = 0;
        /// <summary>
        /// Used as the label width with no fallback, so at the default 0 the label has no width and
        /// the state icon starts at x 0.
        /// </summary>
        private int labelWidth;

        /// <summary>
        /// Layout runs after the base attach, so it reads TextBoxAutoSize, MaxLength and
        /// ControlHeight only after that attach.
        /// </summary>
        public void AttachViewModelElement(TextControlViewModel viewModelElement)
        {
            base.AttachViewModelElement(viewModelElement);
            this.ResizeControls();
        }

        #region Public Methods and Properties

        public int TextControlWidth
        {
            get => textControlWidth;
            set
            {
                textControlWidth = value;
                ResizeControls();
            }
        }
        public int LabelWidth
        {
            get => labelWidth;
            set
            {
                labelWidth = value;
                ResizeControls();
            }
        }
        public bool TextControlReadOnly
        {
            get => this.TextControl.ReadOnly;
            set => this.TextControl.ReadOnly = value;
        }

        public HorizontalAlignment TextControlAlignment
        {
            get => this.TextControl.TextAlign;
            set => this.TextControl.TextAlign = value;
        }

        public ContentAlignment LabelAlignment
        {
            get => this.LabelControl.TextAlign;
            set => this.LabelControl.TextAlign = value;
        }

        /// <summary>
        /// Only decides where the control's width ends. The unit label keeps its position, and when
        /// this is false it lies past the right edge, where the parent clips it.
        /// </summary>
        public bool UnitVisible
        {
            get => unitVisible;
            set
            {
                unitVisible = value;
                ResizeControls();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Each child sits at top 0: icon directly right of the label, text box 10 px past the
        /// icon, unit 10 px past the text box. The height is the tallest child.
        /// </summary>
        private void ResizeControls()
		{
			Label labelCtrl  = base.LabelControl;
			Label unitCtrl   = base.UnitControl;
			TextBox  textCtrl   = base.TextControl;
			ParameterStateIcon iconCtrl = base.StateIconControl;
			var height       = 0;

			labelCtrl.Location  = Point.Empty;
			labelCtrl.Size      = new Size(labelWidth, 24);
			labelCtrl.TextAlign = this.LabelAlignment;
			height              = labelCtrl.Height;

			iconCtrl.Left       = labelCtrl.Right;
			iconCtrl.Top        = 0;
			iconCtrl.Size       = new Size(16, 16);
			height              = height > iconCtrl.Height ? height : iconCtrl.Height;

			int controlWidth    = (this.textControlWidth != 0) ? this.textControlWidth : 150;
			int textWidth       = controlWidth;

			// The character width is truncated before it is multiplied, and the result never drops
			// below controlWidth. With a width of 7.6 and MaxLength 32, the box is 7 * 32 = 224;
			// with MaxLength 10, 70 is raised to 150.
			if (this.TextBoxAutoSize && this.MaxLength > 0)
			{
                textWidth       = (int)this.CalculateCharSize().Width * this.MaxLength;
				textWidth       = textWidth > controlWidth ? textWidth : controlWidth;
			}

			textCtrl.Left    = iconCtrl.Right + 10;
			textCtrl.Top     = 0;
			int controlHeight;
			controlHeight    = this.ControlHeight != 0 ? this.ControlHeight : 24;
			textCtrl.Size    = new Size(textWidth, controlHeight);
			height           = height > textCtrl.Height ? height : textCtrl.Height;

			unitCtrl.Left    = textCtrl.Right + 10;
			unitCtrl.Top     = 0;
			unitCtrl.Size    = new Size(30, 24);
			height           = height > unitCtrl.Height ? height : unitCtrl.Height;

			// With labelWidth 100 and default sizes, the text box spans 126–276 and the unit spans
			// 286–316, so the width is 316 if UnitVisible is true, else 276.
			this.Size        = new Size(this.UnitVisible ? unitCtrl.Right : textCtrl.Right, height);
        }

        #endregion
    }
}
