/*
 * Shows a status light picture after the base control's label and state icon, driven by a
 * StateControlViewModel. AttachViewModelElement drops any earlier view model and pushes every
 * property once through UpdateProperty(null). It then subscribes to PropertyChanged, so later
 * changes flow through the same UpdateProperty path. The view model's Value string picks one of
 * three light images, and Enabled together with ReadOnly decides whether the picture is enabled.
 * ResizeControls lays out the label, state icon and picture from left to right and sizes the whole
 * control to end at the picture.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using System;
using System.ComponentModel;

namespace Act20cParameterUI.Controls.FdtStateControl
{
    /// <summary>
    /// Members are selected by name or number through Enum.TryParse in UpdatePictureBox, so renaming
    /// one changes which view model strings pick it.
    /// </summary>
    public enum DeviceStatus
    {
        On = 0,
        GreenOn = 1,
        RedOn = 2
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class FdtStateControl : FdtParameterControl, IDtmUiArea<StateControlViewModel>
    {
        public FdtStateControl()
        {
            InitializeComponent();
        }

        public void ReleaseViewModelElement()
        {
            // Calling this when nothing is attached does nothing, which lets
            // AttachViewModelElement call it unconditionally.
            if (this.ViewModelElement == null)
                return;

            this.StateIconControl.ReleaseViewModelElement();

            // Unsubscribing before clearing the reference stops a released view model from still
            // driving this control.
            this.ViewModelElement.PropertyChanged -= this.HandleViewModelElementPropertyChanged;
            this.ViewModelElement = null;
        }

        private void HandleViewModelElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.UpdateProperty(e.PropertyName);
        }

        private void UpdateProperty(string propertyName)
        {
            this.OnControlPropertyChanged(this.ViewModelElement, propertyName);
            this.OnParameterControlPropertyChanged(this.ViewModelElement, propertyName);
            this.OnOptionParameterControlPropertyChanged(propertyName);
        }

        private void OnOptionParameterControlPropertyChanged(string propertyName)
        {
            // A null or empty name means refresh everything, which is what AttachViewModelElement
            // requests by passing null.
            bool allProperties = string.IsNullOrEmpty(propertyName);

            if (allProperties ||
                propertyName == "Enabled" ||
                propertyName == "ReadOnly")
            {
                this.EnableControls();
            }

            if (allProperties || propertyName == "Value")
            {
                this.UpdatePictureBox(this.ViewModelElement.Value);
            }
        }

        private void UpdatePictureBox(string value)
        {
            DeviceStatus stateValue = DeviceStatus.On;

            if (!string.IsNullOrEmpty(value))
            {
                // Enum.TryParse takes a member name or a number; other text keeps the plain On
                // light, and "7" parses without error and lands in the default case.
                DeviceStatus parsed;
                if (Enum.TryParse(value, out parsed))
                    stateValue = parsed;
            }

            switch (stateValue)
            {
                case DeviceStatus.RedOn: this.stateImg.Image = global::Act20cParameterUI.Resources.LightAlarm.RedOn;
                    break;
                case DeviceStatus.GreenOn: this.stateImg.Image = global::Act20cParameterUI.Resources.LightAlarm.GreenOn;
                    break;
                case DeviceStatus.On: this.stateImg.Image = global::Act20cParameterUI.Resources.LightAlarm.On;
                    break;
                default: this.stateImg.Image = global::Act20cParameterUI.Resources.LightAlarm.On;
                    break;
            }
        }

        private void EnableControls()
        {            
            // The picture is enabled only when the view model is enabled and not read-only;
            // Enabled true with ReadOnly true still gives false.
            bool enabled = this.ViewModelElement.Enabled && !this.ViewModelElement.ReadOnly;

            this.stateImg.Enabled = enabled;
        }

        public void AttachViewModelElement(StateControlViewModel viewModelElement)
        {
            if (viewModelElement == null)
                throw new ArgumentNullException("viewModelElement");

            // Releasing first keeps a second attach from leaving the earlier view model
            // subscribed.
            this.ReleaseViewModelElement();

            this.ViewModelElement = viewModelElement;
            // Filling every property before subscribing shows the current state at once; the null
            // check above guarantees ViewModelElement is set here.
            this.UpdateProperty(null);
            this.ViewModelElement.PropertyChanged += this.HandleViewModelElementPropertyChanged;

            this.StateIconControl.AttachViewModelElement(viewModelElement);

            this.ResizeControls();
        }

        private void ResizeControls()
        {
            var labelControl = this.LabelControl;
            var stateIconControl = this.StateIconControl;

            labelControl.Location = System.Drawing.Point.Empty;
            // The literal 80 is not tied to UIControlConstants.FdtShortLabelWidth, though both are
            // 80.
            labelControl.Size = this.CalculateLabelSize(80, 24);
            labelControl.TextAlign = System.Drawing.ContentAlignment.TopLeft;

            int height = labelControl.Height;

            stateIconControl.Left = labelControl.Right;
            stateIconControl.Top = 0;
            stateIconControl.Size = new System.Drawing.Size(16, 16);

            height = height > stateIconControl.Height ? height : stateIconControl.Height;

            stateImg.Left = stateIconControl.Right;
            stateImg.Top = 0;
            stateImg.Size = new System.Drawing.Size(16, 16);

            height = height > labelControl.Height ? height : labelControl.Height;

            this.UnitControl.Visible = false;

            // With the label at 0, the picture ends at the label width plus 32; a label 80 wide
            // gives a control 112 wide, as tall as the taller of the label and 16.
            this.Size = new System.Drawing.Size(this.stateImg.Right, height);
        }

        public StateControlViewModel ViewModelElement
        {
            get;
            private set;
        }
    }
}
