using Act20cParameterUI.Controls;

namespace Act20cParameterUI.UiIdentification
{
    partial class IdentificationUi
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DtmAccess.UpdateUi -= OnDtmAccessUpdateUi;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IdentificationUi));
            this.toolTipController = new System.Windows.Forms.ToolTip(this.components);
            this.gbNote = new System.Windows.Forms.GroupBox();
            this.stateIconNote = new SydaRio.DtmManager.DtmUi.WinFormsControls.ParameterStateIcon();
            this.fdtTextNote = new System.Windows.Forms.TextBox();
            this.gbIMParameters = new System.Windows.Forms.GroupBox();
            this.fdtComment = new Controls.FdtCustomTextControl();
            this.fdtOrderNumber = new Controls.FdtCustomTextControl();
            this.fdtFunction = new Controls.FdtCustomTextControl();
            this.fdtSoftwareVersion = new Controls.FdtCustomTextControl();
            this.fdtSerialNumber = new Controls.FdtCustomTextControl();
            this.fdtProductName = new Controls.FdtCustomTextControl();
            this.fdtParameterChangedBy = new Controls.FdtCustomTextControl();
            this.fdtDateOfLastParameterChange = new Controls.FdtCustomTextControl();
            this.gbNote.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stateIconNote)).BeginInit();
            this.gbIMParameters.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbNote
            // 
            this.gbNote.Controls.Add(this.stateIconNote);
            this.gbNote.Controls.Add(this.fdtTextNote);
            this.gbNote.Location = new System.Drawing.Point(15, 335);
            this.gbNote.Name = "gbNote";
            this.gbNote.Size = new System.Drawing.Size(500, 141);
            this.gbNote.TabIndex = 3;
            this.gbNote.TabStop = false;
            // 
            // stateIconNote
            // 
            this.stateIconNote.Image = ((System.Drawing.Image)(resources.GetObject("stateIconNote.Image")));
            this.stateIconNote.Location = new System.Drawing.Point(10, 20);
            this.stateIconNote.Margin = new System.Windows.Forms.Padding(0);
            this.stateIconNote.Name = "stateIconNote";
            this.stateIconNote.Size = new System.Drawing.Size(20, 20);
            this.stateIconNote.State = SydaRio.DtmManager.DtmUi.ViewModel.ParameterState.ValueIsChangedByUser;
            this.stateIconNote.StateMessage = "";
            this.stateIconNote.TabIndex = 12;
            this.stateIconNote.TabStop = false;
            // 
            // fdtTextNote
            // 
            this.fdtTextNote.Location = new System.Drawing.Point(40, 20);
            this.fdtTextNote.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
            this.fdtTextNote.MaxLength = 128;
            this.fdtTextNote.Multiline = true;
            this.fdtTextNote.Name = "fdtTextNote";
            this.fdtTextNote.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.fdtTextNote.Size = new System.Drawing.Size(447, 108);
            this.fdtTextNote.TabIndex = 0;
            this.fdtTextNote.TextChanged += new System.EventHandler(this.OnTextNoteChanged);
            // 
            // gbIMParameters
            // 
            this.gbIMParameters.Controls.Add(this.fdtComment);
            this.gbIMParameters.Controls.Add(this.fdtOrderNumber);
            this.gbIMParameters.Controls.Add(this.fdtFunction);
            this.gbIMParameters.Controls.Add(this.fdtSoftwareVersion);
            this.gbIMParameters.Controls.Add(this.fdtSerialNumber);
            this.gbIMParameters.Controls.Add(this.fdtProductName);
            this.gbIMParameters.Location = new System.Drawing.Point(15, 9);
            this.gbIMParameters.Name = "gbIMParameters";
            this.gbIMParameters.Padding = new System.Windows.Forms.Padding(10, 10, 10, 10);
            this.gbIMParameters.Size = new System.Drawing.Size(500, 250);
            this.gbIMParameters.TabIndex = 0;
            this.gbIMParameters.TabStop = false;
            // 
            // fdtComment
            // 
            this.fdtComment.ControlHeight = 0;
            this.fdtComment.ControlWidth = 0;
            this.fdtComment.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.fdtComment.LabelLines = 1;
            this.fdtComment.LabelWidth = 160;
            this.fdtComment.Location = new System.Drawing.Point(10, 212);
            this.fdtComment.MaxLength = 8;
            this.fdtComment.Name = "fdtComment";
            this.fdtComment.Size = new System.Drawing.Size(406, 24);
            this.fdtComment.TabIndex = 5;
            this.fdtComment.TextBoxAutoSize = false;
            this.fdtComment.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.fdtComment.TextControlReadOnly = false;
            this.fdtComment.TextControlWidth = 274;
            this.fdtComment.Tooltip = null;
            this.fdtComment.UnitVisible = false;
            // 
            // fdtOrderNumber
            // 
            this.fdtOrderNumber.ControlHeight = 0;
            this.fdtOrderNumber.ControlWidth = 0;
            this.fdtOrderNumber.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.fdtOrderNumber.LabelLines = 1;
            this.fdtOrderNumber.LabelWidth = 160;
            this.fdtOrderNumber.Location = new System.Drawing.Point(10, 138);
            this.fdtOrderNumber.MaxLength = 0;
            this.fdtOrderNumber.Name = "fdtOrderNumber";
            this.fdtOrderNumber.Size = new System.Drawing.Size(406, 24);
            this.fdtOrderNumber.TabIndex = 3;
            this.fdtOrderNumber.TextBoxAutoSize = false;
            this.fdtOrderNumber.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.fdtOrderNumber.TextControlReadOnly = false;
            this.fdtOrderNumber.TextControlWidth = 274;
            this.fdtOrderNumber.Tooltip = null;
            this.fdtOrderNumber.UnitVisible = false;
            // 
            // fdtFunction
            // 
            this.fdtFunction.ControlHeight = 0;
            this.fdtFunction.ControlWidth = 0;
            this.fdtFunction.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.fdtFunction.LabelLines = 1;
            this.fdtFunction.LabelWidth = 160;
            this.fdtFunction.Location = new System.Drawing.Point(10, 175);
            this.fdtFunction.MaxLength = 0;
            this.fdtFunction.Name = "fdtFunction";
            this.fdtFunction.Size = new System.Drawing.Size(406, 24);
            this.fdtFunction.TabIndex = 4;
            this.fdtFunction.TextBoxAutoSize = false;
            this.fdtFunction.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.fdtFunction.TextControlReadOnly = false;
            this.fdtFunction.TextControlWidth = 274;
            this.fdtFunction.Tooltip = null;
            this.fdtFunction.UnitVisible = false;
            // 
            // fdtSoftwareVersion
            // 
            this.fdtSoftwareVersion.ControlHeight = 0;
            this.fdtSoftwareVersion.ControlWidth = 0;
            this.fdtSoftwareVersion.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.fdtSoftwareVersion.LabelLines = 1;
            this.fdtSoftwareVersion.LabelWidth = 160;
            this.fdtSoftwareVersion.Location = new System.Drawing.Point(10, 101);
            this.fdtSoftwareVersion.MaxLength = 0;
            this.fdtSoftwareVersion.Name = "fdtSoftwareVersion";
            this.fdtSoftwareVersion.Size = new System.Drawing.Size(406, 24);
            this.fdtSoftwareVersion.TabIndex = 2;
            this.fdtSoftwareVersion.TextBoxAutoSize = false;
            this.fdtSoftwareVersion.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.fdtSoftwareVersion.TextControlReadOnly = false;
            this.fdtSoftwareVersion.TextControlWidth = 274;
            this.fdtSoftwareVersion.Tooltip = null;
            this.fdtSoftwareVersion.UnitVisible = false;
            // 
            // fdtSerialNumber
            // 
            this.fdtSerialNumber.ControlHeight = 20;
            this.fdtSerialNumber.ControlWidth = 0;
            this.fdtSerialNumber.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.fdtSerialNumber.LabelLines = 1;
            this.fdtSerialNumber.LabelWidth = 160;
            this.fdtSerialNumber.Location = new System.Drawing.Point(10, 64);
            this.fdtSerialNumber.MaxLength = 0;
            this.fdtSerialNumber.Name = "fdtSerialNumber";
            this.fdtSerialNumber.Size = new System.Drawing.Size(406, 24);
            this.fdtSerialNumber.TabIndex = 1;
            this.fdtSerialNumber.TextBoxAutoSize = false;
            this.fdtSerialNumber.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.fdtSerialNumber.TextControlReadOnly = false;
            this.fdtSerialNumber.TextControlWidth = 274;
            this.fdtSerialNumber.Tooltip = null;
            this.fdtSerialNumber.UnitVisible = false;
            // 
            // fdtProductName
            // 
            this.fdtProductName.ControlHeight = 20;
            this.fdtProductName.ControlWidth = 0;
            this.fdtProductName.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.fdtProductName.LabelLines = 1;
            this.fdtProductName.LabelWidth = 160;
            this.fdtProductName.Location = new System.Drawing.Point(10, 27);
            this.fdtProductName.MaxLength = 0;
            this.fdtProductName.Name = "fdtProductName";
            this.fdtProductName.Size = new System.Drawing.Size(406, 24);
            this.fdtProductName.TabIndex = 0;
            this.fdtProductName.TextBoxAutoSize = false;
            this.fdtProductName.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.fdtProductName.TextControlReadOnly = false;
            this.fdtProductName.TextControlWidth = 274;
            this.fdtProductName.Tooltip = null;
            this.fdtProductName.UnitVisible = false;
            // 
            // fdtParameterChangedBy
            // 
            this.fdtParameterChangedBy.ControlHeight = 0;
            this.fdtParameterChangedBy.ControlWidth = 0;
            this.fdtParameterChangedBy.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.fdtParameterChangedBy.LabelLines = 1;
            this.fdtParameterChangedBy.LabelWidth = 160;
            this.fdtParameterChangedBy.Location = new System.Drawing.Point(25, 265);
            this.fdtParameterChangedBy.MaxLength = 0;
            this.fdtParameterChangedBy.Name = "fdtParameterChangedBy";
            this.fdtParameterChangedBy.Size = new System.Drawing.Size(406, 24);
            this.fdtParameterChangedBy.TabIndex = 1;
            this.fdtParameterChangedBy.TextBoxAutoSize = false;
            this.fdtParameterChangedBy.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.fdtParameterChangedBy.TextControlReadOnly = false;
            this.fdtParameterChangedBy.TextControlWidth = 274;
            this.fdtParameterChangedBy.Tooltip = null;
            this.fdtParameterChangedBy.UnitVisible = false;
            // 
            // fdtDateOfLastParameterChange
            // 
            this.fdtDateOfLastParameterChange.ControlHeight = 0;
            this.fdtDateOfLastParameterChange.ControlWidth = 0;
            this.fdtDateOfLastParameterChange.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.fdtDateOfLastParameterChange.LabelLines = 1;
            this.fdtDateOfLastParameterChange.LabelWidth = 160;
            this.fdtDateOfLastParameterChange.Location = new System.Drawing.Point(25, 303);
            this.fdtDateOfLastParameterChange.MaxLength = 0;
            this.fdtDateOfLastParameterChange.Name = "fdtDateOfLastParameterChange";
            this.fdtDateOfLastParameterChange.Size = new System.Drawing.Size(406, 24);
            this.fdtDateOfLastParameterChange.TabIndex = 2;
            this.fdtDateOfLastParameterChange.TextBoxAutoSize = false;
            this.fdtDateOfLastParameterChange.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.fdtDateOfLastParameterChange.TextControlReadOnly = false;
            this.fdtDateOfLastParameterChange.TextControlWidth = 274;
            this.fdtDateOfLastParameterChange.Tooltip = null;
            this.fdtDateOfLastParameterChange.UnitVisible = false;
            // 
            // IdentificationUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.fdtParameterChangedBy);
            this.Controls.Add(this.gbIMParameters);
            this.Controls.Add(this.fdtDateOfLastParameterChange);
            this.Controls.Add(this.gbNote);
            this.Name = "IdentificationUi";
            this.Padding = new System.Windows.Forms.Padding(15);
            this.Size = new System.Drawing.Size(533, 494);
            this.gbNote.ResumeLayout(false);
            this.gbNote.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stateIconNote)).EndInit();
            this.gbIMParameters.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTipController;
        private System.Windows.Forms.GroupBox gbNote;
        private System.Windows.Forms.GroupBox gbIMParameters;
        private System.Windows.Forms.TextBox fdtTextNote;
        private SydaRio.DtmManager.DtmUi.WinFormsControls.ParameterStateIcon stateIconNote;
        private Act20cParameterUI.Controls.FdtCustomTextControl fdtProductName;
        private Act20cParameterUI.Controls.FdtCustomTextControl fdtSerialNumber;
        private Act20cParameterUI.Controls.FdtCustomTextControl fdtSoftwareVersion;
        private Act20cParameterUI.Controls.FdtCustomTextControl fdtFunction;
        private Act20cParameterUI.Controls.FdtCustomTextControl fdtOrderNumber;
        private Act20cParameterUI.Controls.FdtCustomTextControl fdtParameterChangedBy;
        private Act20cParameterUI.Controls.FdtCustomTextControl fdtDateOfLastParameterChange;
        private Act20cParameterUI.Controls.FdtCustomTextControl fdtComment;
    }
}
