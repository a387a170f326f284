using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace Act20cParameterUI.Controls.ProcessValueDisplay
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ProcessValueDisplay : FdtControl, IDtmUiArea<ProcessValueDisplayViewModel>
    {
        private ProcessValueDisplayViewModel viewModel;

        private IContainer components = null;

        private TextBox ValueControl;

        private Label UnitControl;
        private Panel ErrorMessagePanel;
        private Label ErrorMessageLabel;

        public ProcessValueDisplay()
        {
            this.InitializeComponent();
        }

        public void ReleaseViewModelElement()
        {
            if (viewModel == null)
                return;

            this.viewModel.PropertyChanged -= this.HandleViewModelPropertyChanged;
            this.viewModel = null;
        }

        public void AttachViewModelElement(ProcessValueDisplayViewModel viewModelElement)
        {
            this.ReleaseViewModelElement();

            this.viewModel = viewModelElement;
            this.viewModel.PropertyChanged += this.HandleViewModelPropertyChanged;

            this.UpdateProperty(null);
        }

        public ProcessValueDisplayViewModel ViewModelElement
        {
            get
            {
                return viewModel;
            }
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.UpdateProperty(e.PropertyName);
        }

        private void UpdateProperty(string propertyName)
        {
            bool allProperties = string.IsNullOrEmpty(propertyName);

            if (allProperties || propertyName == ProcessValueDisplayViewModel.PropertyNames.ErrorMessage)
            {
                string value = viewModel.ErrorMessage;

                if (string.IsNullOrEmpty(value))
                {
                    this.ValueControl.Visible = true;
                    this.UnitControl.Visible = true;
                    this.ErrorMessagePanel.Visible = false;
                }
                else
                {
                    this.ValueControl.Visible = false;
                    this.UnitControl.Visible = false;
                    this.ErrorMessagePanel.Visible = true;
                    this.ErrorMessageLabel.Text = value;
                }
            }

            if (allProperties || propertyName == ProcessValueDisplayViewModel.PropertyNames.ProcessValue)
            {
                this.ValueControl.Text = viewModel.ProcessValue;
            }

            if (allProperties || propertyName == ProcessValueDisplayViewModel.PropertyNames.Unit)
            {
                this.UnitControl.Text = viewModel.Unit;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ValueControl = new System.Windows.Forms.TextBox();
            this.UnitControl = new System.Windows.Forms.Label();
            this.ErrorMessagePanel = new System.Windows.Forms.Panel();
            this.ErrorMessageLabel = new System.Windows.Forms.Label();
            this.ErrorMessagePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ValueControl
            // 
            this.ValueControl.Font = new System.Drawing.Font("Segoe UI Semibold", 39.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ValueControl.Location = new System.Drawing.Point(0, 0);
            this.ValueControl.Name = "ValueControl";
            this.ValueControl.ReadOnly = true;
            this.ValueControl.Size = new System.Drawing.Size(368, 78);
            this.ValueControl.TabIndex = 0;
            this.ValueControl.Text = "567";
            this.ValueControl.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // UnitControl
            // 
            this.UnitControl.AutoSize = true;
            this.UnitControl.Font = new System.Drawing.Font("Segoe UI Light", 39.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitControl.Location = new System.Drawing.Point(374, 3);
            this.UnitControl.Name = "UnitControl";
            this.UnitControl.Size = new System.Drawing.Size(162, 71);
            this.UnitControl.TabIndex = 1;
            this.UnitControl.Text = "label1";
            // 
            // ErrorMessagePanel
            // 
            this.ErrorMessagePanel.Controls.Add(this.ErrorMessageLabel);
            this.ErrorMessagePanel.Location = new System.Drawing.Point(0, 0);
            this.ErrorMessagePanel.Name = "ErrorMessagePanel";
            this.ErrorMessagePanel.Size = new System.Drawing.Size(368, 78);
            this.ErrorMessagePanel.TabIndex = 2;
            this.ErrorMessagePanel.Visible = false;
            // 
            // ErrorMessageLabel
            // 
            this.ErrorMessageLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ErrorMessageLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ErrorMessageLabel.Location = new System.Drawing.Point(0, 0);
            this.ErrorMessageLabel.Name = "ErrorMessageLabel";
            this.ErrorMessageLabel.Size = new System.Drawing.Size(368, 78);
            this.ErrorMessageLabel.TabIndex = 0;
            this.ErrorMessageLabel.Text = "Error Message";
            this.ErrorMessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ProcessValueDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.ErrorMessagePanel);
            this.Controls.Add(this.UnitControl);
            this.Controls.Add(this.ValueControl);
            this.Name = "ProcessValueDisplay";
            this.Size = new System.Drawing.Size(539, 81);
            this.ErrorMessagePanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
