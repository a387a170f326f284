namespace ACT20MParameterInput.PR3114Diagnose
{
    partial class PR3114DiagnoseUi
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.mGBStates = new System.Windows.Forms.GroupBox();
            this.mDGVInputStates = new System.Windows.Forms.DataGridView();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.mDGVOutputStates = new System.Windows.Forms.DataGridView();
            this.Ouput = new System.Windows.Forms.DataGridViewImageColumn();
            this.toolTipController = new System.Windows.Forms.ToolTip(this.components);
            this.mCBExtendedErrors = new System.Windows.Forms.CheckBox();
            this.mGBExtendedErrors = new System.Windows.Forms.GroupBox();
            this.mDGVExtendedErrors = new System.Windows.Forms.DataGridView();
            this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.mGBStates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mDGVInputStates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mDGVOutputStates)).BeginInit();
            this.mGBExtendedErrors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mDGVExtendedErrors)).BeginInit();
            this.SuspendLayout();
            // 
            // mGBStates
            // 
            this.mGBStates.AutoSize = true;
            this.mGBStates.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mGBStates.Controls.Add(this.mDGVInputStates);
            this.mGBStates.Controls.Add(this.mDGVOutputStates);
            this.mGBStates.Location = new System.Drawing.Point(15, 13);
            this.mGBStates.Name = "mGBStates";
            this.mGBStates.Padding = new System.Windows.Forms.Padding(3, 3, 10, 0);
            this.mGBStates.Size = new System.Drawing.Size(325, 140);
            this.mGBStates.TabIndex = 6;
            this.mGBStates.TabStop = false;
            this.mGBStates.Text = "States";
            // 
            // mDGVInputStates
            // 
            this.mDGVInputStates.AllowUserToAddRows = false;
            this.mDGVInputStates.AllowUserToDeleteRows = false;
            this.mDGVInputStates.AllowUserToResizeColumns = false;
            this.mDGVInputStates.AllowUserToResizeRows = false;
            this.mDGVInputStates.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.mDGVInputStates.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.mDGVInputStates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mDGVInputStates.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewImageColumn1});
            this.mDGVInputStates.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.mDGVInputStates.Enabled = false;
            this.mDGVInputStates.Location = new System.Drawing.Point(13, 20);
            this.mDGVInputStates.MultiSelect = false;
            this.mDGVInputStates.Name = "mDGVInputStates";
            this.mDGVInputStates.ReadOnly = true;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.mDGVInputStates.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.mDGVInputStates.RowHeadersWidth = 30;
            this.mDGVInputStates.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.mDGVInputStates.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.mDGVInputStates.RowTemplate.ReadOnly = true;
            this.mDGVInputStates.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.mDGVInputStates.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.mDGVInputStates.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.ColumnHeaderSelect;
            this.mDGVInputStates.ShowEditingIcon = false;
            this.mDGVInputStates.Size = new System.Drawing.Size(142, 104);
            this.mDGVInputStates.TabIndex = 6;
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dataGridViewImageColumn1.HeaderText = "Input";
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.ReadOnly = true;
            this.dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewImageColumn1.Width = 37;
            // 
            // mDGVOutputStates
            // 
            this.mDGVOutputStates.AllowUserToAddRows = false;
            this.mDGVOutputStates.AllowUserToDeleteRows = false;
            this.mDGVOutputStates.AllowUserToResizeColumns = false;
            this.mDGVOutputStates.AllowUserToResizeRows = false;
            this.mDGVOutputStates.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.mDGVOutputStates.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.mDGVOutputStates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mDGVOutputStates.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Ouput});
            this.mDGVOutputStates.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.mDGVOutputStates.Enabled = false;
            this.mDGVOutputStates.Location = new System.Drawing.Point(154, 20);
            this.mDGVOutputStates.MultiSelect = false;
            this.mDGVOutputStates.Name = "mDGVOutputStates";
            this.mDGVOutputStates.ReadOnly = true;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.mDGVOutputStates.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.mDGVOutputStates.RowHeadersWidth = 30;
            this.mDGVOutputStates.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.Black;
            this.mDGVOutputStates.RowsDefaultCellStyle = dataGridViewCellStyle6;
            this.mDGVOutputStates.RowTemplate.ReadOnly = true;
            this.mDGVOutputStates.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.mDGVOutputStates.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.mDGVOutputStates.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.mDGVOutputStates.Size = new System.Drawing.Size(158, 104);
            this.mDGVOutputStates.TabIndex = 6;
            // 
            // Ouput
            // 
            this.Ouput.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Ouput.HeaderText = "Output";
            this.Ouput.Name = "Ouput";
            this.Ouput.ReadOnly = true;
            this.Ouput.Width = 45;
            // 
            // mCBExtendedErrors
            // 
            this.mCBExtendedErrors.Image = global::ACT20MParameterInput.Properties.Resources.wi_light_grey_off_22x22;
            this.mCBExtendedErrors.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mCBExtendedErrors.Location = new System.Drawing.Point(15, 161);
            this.mCBExtendedErrors.Name = "mCBExtendedErrors";
            this.mCBExtendedErrors.Size = new System.Drawing.Size(249, 24);
            this.mCBExtendedErrors.TabIndex = 7;
            this.mCBExtendedErrors.Text = "Extended Errors";
            this.mCBExtendedErrors.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.mCBExtendedErrors.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.mCBExtendedErrors.UseVisualStyleBackColor = true;
            this.mCBExtendedErrors.CheckedChanged += new System.EventHandler(this.mCBExtendedErrors_CheckedChanged);
            // 
            // mGBExtendedErrors
            // 
            this.mGBExtendedErrors.AutoSize = true;
            this.mGBExtendedErrors.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mGBExtendedErrors.Controls.Add(this.mDGVExtendedErrors);
            this.mGBExtendedErrors.Location = new System.Drawing.Point(15, 193);
            this.mGBExtendedErrors.Name = "mGBExtendedErrors";
            this.mGBExtendedErrors.Padding = new System.Windows.Forms.Padding(3, 3, 10, 0);
            this.mGBExtendedErrors.Size = new System.Drawing.Size(184, 145);
            this.mGBExtendedErrors.TabIndex = 8;
            this.mGBExtendedErrors.TabStop = false;
            this.mGBExtendedErrors.Text = "Extended Erros";
            // 
            // mDGVExtendedErrors
            // 
            this.mDGVExtendedErrors.AllowUserToAddRows = false;
            this.mDGVExtendedErrors.AllowUserToDeleteRows = false;
            this.mDGVExtendedErrors.AllowUserToResizeColumns = false;
            this.mDGVExtendedErrors.AllowUserToResizeRows = false;
            this.mDGVExtendedErrors.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.mDGVExtendedErrors.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.mDGVExtendedErrors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mDGVExtendedErrors.ColumnHeadersVisible = false;
            this.mDGVExtendedErrors.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewImageColumn2});
            this.mDGVExtendedErrors.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.mDGVExtendedErrors.Enabled = false;
            this.mDGVExtendedErrors.Location = new System.Drawing.Point(13, 20);
            this.mDGVExtendedErrors.MultiSelect = false;
            this.mDGVExtendedErrors.Name = "mDGVExtendedErrors";
            this.mDGVExtendedErrors.ReadOnly = true;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.mDGVExtendedErrors.RowHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.mDGVExtendedErrors.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.Color.Black;
            this.mDGVExtendedErrors.RowsDefaultCellStyle = dataGridViewCellStyle9;
            this.mDGVExtendedErrors.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.mDGVExtendedErrors.RowTemplate.ReadOnly = true;
            this.mDGVExtendedErrors.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.mDGVExtendedErrors.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.mDGVExtendedErrors.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.ColumnHeaderSelect;
            this.mDGVExtendedErrors.ShowEditingIcon = false;
            this.mDGVExtendedErrors.Size = new System.Drawing.Size(158, 109);
            this.mDGVExtendedErrors.TabIndex = 7;
            // 
            // dataGridViewImageColumn2
            // 
            this.dataGridViewImageColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewImageColumn2.HeaderText = "Errors";
            this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
            this.dataGridViewImageColumn2.ReadOnly = true;
            this.dataGridViewImageColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewImageColumn2.Width = 40;
            // 
            // PR3114DiagnoseUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.mGBExtendedErrors);
            this.Controls.Add(this.mCBExtendedErrors);
            this.Controls.Add(this.mGBStates);
            this.Name = "PR3114DiagnoseUi";
            this.Size = new System.Drawing.Size(596, 526);
            this.mGBStates.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mDGVInputStates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mDGVOutputStates)).EndInit();
            this.mGBExtendedErrors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mDGVExtendedErrors)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox mGBStates;
        private System.Windows.Forms.DataGridView mDGVInputStates;
        private System.Windows.Forms.DataGridView mDGVOutputStates;
        private System.Windows.Forms.DataGridViewImageColumn Ouput;
        private System.Windows.Forms.ToolTip toolTipController;
        private System.Windows.Forms.CheckBox mCBExtendedErrors;
        private System.Windows.Forms.GroupBox mGBExtendedErrors;
        private System.Windows.Forms.DataGridView mDGVExtendedErrors;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn2;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
    }
}
