namespace ACT20MParameterInput.PR3114Identification
{
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using SydaRio.DtmManager.DtmUi.WinFormsControls;

    partial class PR3114IdentificationUi
    {
        /// <summary>
        /// Editor de objetos..
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos..
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Componente Designer Generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PR3114IdentificationUi));
            toolTipController = new System.Windows.Forms.ToolTip(components);
            gbNote = new System.Windows.Forms.GroupBox();
            textNote = new System.Windows.Forms.TextBox();
            fdtTextSerialNr = new FdtTextControl();
            fdtTextVerificDate = new FdtTextControl();
            fdtTextSoftVersion = new FdtTextControl();
            fdtTextLastConfigUser = new FdtTextControl();
            fdtTextChannelTag = new FdtTextControl();
            fdtTextLastConfigDate = new FdtTextControl();
            stateIconNote = new ParameterStateIcon();
            gbNote.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(stateIconNote)).BeginInit();
            this.SuspendLayout();

            gbNote.Controls.Add(stateIconNote);
            gbNote.Controls.Add(textNote);
            gbNote.Location = new System.Drawing.Point(15, 237);
            gbNote.Name = "gbNote";
            gbNote.Size = new System.Drawing.Size(295, 130);
            gbNote.TabIndex = 0;
            gbNote.TabStop = false;
            gbNote.Text = "Note";

            textNote.Location = new System.Drawing.Point(40, 20);
            textNote.Multiline = true;
            textNote.Name = "textNote";
            textNote.Size = new System.Drawing.Size(240, 95);
            textNote.TabIndex = 0;
            textNote.TextChanged += new System.EventHandler(textNote_TextChanged);

            fdtTextSerialNr.ControlHeight = 20;
            fdtTextSerialNr.ControlWidth = 120;
            fdtTextSerialNr.LabelLines = 1;
            fdtTextSerialNr.Location = new System.Drawing.Point(15, 15);
            fdtTextSerialNr.MaxLength = 0;
            fdtTextSerialNr.Name = "fdtTextSerialNr";
            fdtTextSerialNr.Size = new System.Drawing.Size(291, 29);
            fdtTextSerialNr.TabIndex = 1;
            fdtTextSerialNr.TextBoxAutoSize = false;
            fdtTextSerialNr.Tooltip = null;
            // 
            // fdtTextVerificDate
            // 
            fdtTextVerificDate.ControlHeight = 0;
            fdtTextVerificDate.ControlWidth = 0;
            fdtTextVerificDate.LabelLines = 1;
            fdtTextVerificDate.Location = new System.Drawing.Point(15, 52);
            fdtTextVerificDate.MaxLength = 0;
            fdtTextVerificDate.Name = "fdtTextVerificDate";
            fdtTextVerificDate.Size = new System.Drawing.Size(291, 29);
            fdtTextVerificDate.TabIndex = 2;
            fdtTextVerificDate.TextBoxAutoSize = false;
            fdtTextVerificDate.Tooltip = null;
            // 
            // fdtTextSoftVersion
            // 
            fdtTextSoftVersion.ControlHeight = 0;
            fdtTextSoftVersion.ControlWidth = 0;
            fdtTextSoftVersion.LabelLines = 1;
            fdtTextSoftVersion.Location = new System.Drawing.Point(15, 89);
            fdtTextSoftVersion.MaxLength = 0;
            fdtTextSoftVersion.Name = "fdtTextSoftVersion";
            fdtTextSoftVersion.Size = new System.Drawing.Size(291, 29);
            fdtTextSoftVersion.TabIndex = 2;
            fdtTextSoftVersion.TextBoxAutoSize = false;
            fdtTextSoftVersion.Tooltip = null;
            // 
            // fdtTextLastConfigUser
            // 
            fdtTextLastConfigUser.ControlHeight = 0;
            fdtTextLastConfigUser.ControlWidth = 0;
            fdtTextLastConfigUser.LabelLines = 1;
            fdtTextLastConfigUser.Location = new System.Drawing.Point(15, 163);
            fdtTextLastConfigUser.MaxLength = 0;
            fdtTextLastConfigUser.Name = "fdtTextLastConfigUser";
            fdtTextLastConfigUser.Size = new System.Drawing.Size(291, 29);
            fdtTextLastConfigUser.TabIndex = 2;
            fdtTextLastConfigUser.TextBoxAutoSize = false;
            fdtTextLastConfigUser.Tooltip = null;
            // 
            // fdtTextChannelTag
            // 
            fdtTextChannelTag.ControlHeight = 0;
            fdtTextChannelTag.ControlWidth = 0;
            fdtTextChannelTag.LabelLines = 1;
            fdtTextChannelTag.Location = new System.Drawing.Point(15, 126);
            fdtTextChannelTag.MaxLength = 0;
            fdtTextChannelTag.Name = "fdtTextChannelTag";
            fdtTextChannelTag.Size = new System.Drawing.Size(291, 29);
            fdtTextChannelTag.TabIndex = 2;
            fdtTextChannelTag.TextBoxAutoSize = false;
            fdtTextChannelTag.Tooltip = null;
            // 
            // fdtTextLastConfigDate
            // 
            fdtTextLastConfigDate.ControlHeight = 0;
            fdtTextLastConfigDate.ControlWidth = 0;
            fdtTextLastConfigDate.LabelLines = 1;
            fdtTextLastConfigDate.Location = new System.Drawing.Point(15, 200);
            fdtTextLastConfigDate.MaxLength = 0;
            fdtTextLastConfigDate.Name = "fdtTextLastConfigDate";
            fdtTextLastConfigDate.Size = new System.Drawing.Size(291, 29);
            fdtTextLastConfigDate.TabIndex = 2;
            fdtTextLastConfigDate.TextBoxAutoSize = false;
            fdtTextLastConfigDate.Tooltip = null;
            // 
            // stateIconNote
            // 
            stateIconNote.Image = ((System.Drawing.Image)(resources.GetObject("stateIconNote.Image")));
            stateIconNote.Location = new System.Drawing.Point(10, 20);
            stateIconNote.Margin = new System.Windows.Forms.Padding(0);
            stateIconNote.Name = "stateIconNote";
            stateIconNote.Size = new System.Drawing.Size(20, 20);
            stateIconNote.State = (ParameterState)2;
            stateIconNote.StateMessage = "";
            stateIconNote.TabIndex = 12;
            stateIconNote.TabStop = false;

            // 
            // Usuario control
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(fdtTextChannelTag);
            this.Controls.Add(fdtTextLastConfigDate);
            this.Controls.Add(fdtTextLastConfigUser);
            this.Controls.Add(fdtTextSoftVersion);
            this.Controls.Add(fdtTextVerificDate);
            this.Controls.Add(fdtTextSerialNr);
            this.Controls.Add(gbNote);
            this.Name = "PR3114IdentificationUi";
            this.Size = new System.Drawing.Size(330, 387);
            gbNote.ResumeLayout(false);
            gbNote.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(stateIconNote)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.ToolTip toolTipController;
        private System.Windows.Forms.GroupBox gbNote;
        private System.Windows.Forms.TextBox textNote;

        private FdtTextControl fdtTextSerialNr;
        private FdtTextControl fdtTextVerificDate;
        private FdtTextControl fdtTextSoftVersion;
        private FdtTextControl fdtTextLastConfigUser;
        private FdtTextControl fdtTextChannelTag;
        private FdtTextControl fdtTextLastConfigDate;
        private ParameterStateIcon stateIconNote;
    }
}
