namespace Act20cParameterUI.Controls.PercentProgressBar
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Runtime.CompilerServices;

    using SydaRio.DtmManager.DtmUi.WinFormsControls;

    /// <summary>
    /// Provides a progress bar with a visible percentage value.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class PercentProgressBarControl : FdtControl, IDtmUiArea<PercentProgressBarViewModel>
    {
        /// <summary>
        /// Gets the associated <see cref="PercentProgressBarViewModel"/>.
        /// </summary>
        private PercentProgressBarViewModel ViewModel;

        /// <summary>
        /// Initializes a new instance of the progress bar with percentage values and UI.
        /// Uses default values for:
        /// <list type="bullet">
        /// <item>MinValue = 0</item>
        /// <item>MaxValue = 100</item>
        /// <item>UseGradient = true</item>
        /// </list>
        /// </summary>
        public PercentProgressBarControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Releases all references on the associated <see cref="PercentProgressBarViewModel"/>.
        /// </summary>
        public void ReleaseViewModelElement()
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.PropertyChanged -= this.HandleViewModelPropertyChanged;
                this.ViewModel = null;
            }
        }

        /// <summary>
        /// Updates this instance with the specified view model.
        /// </summary>
        /// <param name="viewModelElement">The <see cref="PercentProgressBarViewModel"/> to attach.</param>
        /// <remarks>
        /// Updates this instance base on the view model.
        /// </remarks>
        public void AttachViewModelElement(PercentProgressBarViewModel viewModelElement)
        {
            ((IDtmUiArea<PercentProgressBarViewModel>)this).ReleaseViewModelElement();

            this.ViewModel = viewModelElement;
            this.ViewModel.PropertyChanged += this.HandleViewModelPropertyChanged;

            this.UpdateProperty(null);
        }

        /// <summary>
        /// Handles the property changed event from the view model.
        /// </summary>
        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.UpdateProperty(e.PropertyName);
        }

        /// <summary>
        /// Update the local property if the value of the specified <paramref name="propertyName"/> is changed.
        /// </summary>
        /// <param name="propertyName">Name of the property which value has changed.</param>
        private void UpdateProperty(string propertyName)
        {
            bool update = string.IsNullOrEmpty(propertyName);

            if (update || propertyName == PercentProgressBarViewModel.PropertyNames.ProgressValue)
            {
                // Update progress value.
                this.PpbValue.ValidatedValue = Convert.ToInt32(this.ViewModel.ProgressValue, System.Globalization.CultureInfo.InvariantCulture);
            }

            if (update || propertyName == PercentProgressBarViewModel.PropertyNames.LabelLowLimit)
            {
                // Update label low limit.
                this.LabelLowLimit.Text = this.ViewModel.LabelLowLimit;
            }

            if (update || propertyName == PercentProgressBarViewModel.PropertyNames.LabelHighLimit)
            {
                // Update label high limit.
                this.LabelHighLimit.Text = this.ViewModel.LabelHighLimit;
            }
        }

        /// <summary>
        /// Gets the associated view model.
        /// </summary>
        public PercentProgressBarViewModel ViewModelElement
        {
            get
            {
                return this.ViewModel;
            }
        }

        /// <summary>
        /// Gets the custom progress bar.
        /// </summary>
        public CustomPercentProgressBar ProgressBar
        {
            get
            {
                return this.PpbValue;
            }
        }

        /// <summary>
        /// Releases the used resources.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Member von Windows Komponentendesigner generiert

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Visual Studio 2010 Designer", "10.0.0.0")]
        private void InitializeComponent()
        {
            this.LabelLowLimit = new System.Windows.Forms.Label();
            this.LabelHighLimit = new System.Windows.Forms.Label();
            this.PpbValue = new CustomPercentProgressBar();
            this.SuspendLayout();
            // 
            // LabelLowLimit
            // 
            this.LabelLowLimit.AutoSize = true;
            this.LabelLowLimit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelLowLimit.Location = new System.Drawing.Point(9, 40);
            this.LabelLowLimit.Name = "LabelLowLimit";
            this.LabelLowLimit.Size = new System.Drawing.Size(38, 13);
            this.LabelLowLimit.TabIndex = 0;
            this.LabelLowLimit.Text = "x [unit]";
            // 
            // LabelHighLimit
            // 
            this.LabelHighLimit.AutoSize = true;
            this.LabelHighLimit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelHighLimit.Location = new System.Drawing.Point(168, 40);
            this.LabelHighLimit.Name = "LabelHighLimit";
            this.LabelHighLimit.Size = new System.Drawing.Size(50, 13);
            this.LabelHighLimit.TabIndex = 1;
            this.LabelHighLimit.Text = "x+1 [unit]";
            // 
            // PpbValue
            // 
            this.PpbValue.Location = new System.Drawing.Point(12, 6);
            this.PpbValue.Name = "PpbValue";
            this.PpbValue.Size = new System.Drawing.Size(206, 31);
            this.PpbValue.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.PpbValue.TabIndex = 2;
            this.PpbValue.UseGradient = true;
            this.PpbValue.ValidatedValue = 0;
            // 
            // PercentProgressBarUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PpbValue);
            this.Controls.Add(this.LabelHighLimit);
            this.Controls.Add(this.LabelLowLimit);
            this.Name = "PercentProgressBarUi";
            this.Size = new System.Drawing.Size(228, 65);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// The designer components.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The label low limit.
        /// </summary>
        private System.Windows.Forms.Label LabelLowLimit;

        /// <summary>
        /// The label high limit.
        /// </summary>
        private System.Windows.Forms.Label LabelHighLimit;

        /// <summary>
        /// The custom progress bar.
        /// </summary>
        private CustomPercentProgressBar PpbValue;
    }
}
