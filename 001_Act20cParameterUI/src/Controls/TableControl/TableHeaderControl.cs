namespace Act20cParameterUI.Controls.TableControl
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    using SydaRio.DtmManager.DtmUi.WinFormsControls;

    using static Act20cParameterUI.Resources;

    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class TableHeaderControl : FdtControl, IDtmUiArea<TableHeaderControlViewModel>
    {
        public TableHeaderControl()
        {
            this.InitializeComponent();

            this.pictureBox1.Image = DeviceIcons.DeviceFailure;
            this.pictureBox2.Image = DeviceIcons.DeviceCheckFunction;
            this.pictureBox3.Image = DeviceIcons.DeviceMaintenanceRequired;
            this.pictureBox4.Image = DeviceIcons.DeviceOutOfSpecification;
            this.pictureBox5.Image = DeviceIcons.DeviceDiagnosisPassiv;
        }

        private Point diagonalX;
        private Point diagonalY;
        private TableHeaderControlViewModel viewModel;

        private void TableLayoutPanelCellPaint(object sender, System.Windows.Forms.TableLayoutCellPaintEventArgs e)
        {
            if (e.Column == 0 || e.Row == 3)
            {
                using (Pen pen = new Pen(SystemColors.ActiveBorder))
                {
                    e.Graphics.DrawLine(pen, new Point(e.CellBounds.Right, e.CellBounds.Top), new Point(e.CellBounds.Right, e.CellBounds.Bottom));
                }
            }

            if (e.Column == 0 && e.Row == 0)
            {
                this.diagonalX = new Point(e.CellBounds.Right, e.CellBounds.Top);
            }
            else if (e.Column == 1 && e.Row == 3)
            {
                this.diagonalY = new Point(e.CellBounds.Right, e.CellBounds.Bottom);
            }
        }

        private void TableLayoutPanelPaint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            using (Pen pen = new Pen(SystemColors.ActiveBorder))
            {
                e.Graphics.DrawLine(pen, this.diagonalX, this.diagonalY);
            }
        }

        public void ReleaseViewModelElement()
        {
            if (this.viewModel != null)
            {
                this.viewModel.PropertyChanged -= this.HandleViewModelPropertyChanged;
                this.viewModel = null;
            }
        }

        public void AttachViewModelElement(TableHeaderControlViewModel viewModelElement)
        {
            ((IDtmUiArea<TableHeaderControlViewModel>) this).ReleaseViewModelElement();

            this.viewModel = viewModelElement;
            this.viewModel.PropertyChanged += this.HandleViewModelPropertyChanged;

            this.UpdateProperty(null);
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.UpdateProperty(e.PropertyName);
        }

        private void UpdateProperty(string propertyName)
        {
            bool update = string.IsNullOrEmpty(propertyName);

            if (update || propertyName == TableHeaderControlViewModel.PropertyNames.LabelLeft)
            {
                this.labelLeft.Text = this.viewModel.LabelLeft;
            }

            if (update || propertyName == TableHeaderControlViewModel.PropertyNames.LabelLeftAnnex)
            {
                this.labelLeftAnnex.Text = this.viewModel.LabelLeftAnnex;
            }

            if (update || propertyName == TableHeaderControlViewModel.PropertyNames.LabelRight)
            {
                this.labelRight.Text = this.viewModel.LabelRight;
            }

            if (update || propertyName == TableHeaderControlViewModel.PropertyNames.LabelRightAnnex)
            {
                this.labelRightAnnex.Text = this.viewModel.LabelRightAnnex;
            }
        }

        public TableHeaderControlViewModel ViewModelElement
        {
            get
            {
                return this.viewModel;
            }
        }

        /// <summary> 
        /// Bereinigung aller verwendeten Ressourcen.
        /// </summary>
        /// <param name="disposing">true, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Visual Studio Designer", "2010")]
        private void InitializeComponent()
        {
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.labelRight = new System.Windows.Forms.Label();
            this.labelRightAnnex = new System.Windows.Forms.Label();
            this.labelLeftAnnex = new System.Windows.Forms.Label();
            this.labelLeft = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 7;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tableLayoutPanel.Controls.Add(this.labelRight, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.labelRightAnnex, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.labelLeftAnnex, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.labelLeft, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.pictureBox1, 2, 3);
            this.tableLayoutPanel.Controls.Add(this.pictureBox2, 3, 3);
            this.tableLayoutPanel.Controls.Add(this.pictureBox3, 4, 3);
            this.tableLayoutPanel.Controls.Add(this.pictureBox4, 5, 3);
            this.tableLayoutPanel.Controls.Add(this.pictureBox5, 6, 3);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 4;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(600, 120);
            this.tableLayoutPanel.TabIndex = 0;
            this.tableLayoutPanel.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.TableLayoutPanelCellPaint);
            this.tableLayoutPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.TableLayoutPanelPaint);
            // 
            // labelRight
            // 
            this.labelRight.AutoSize = true;
            this.labelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelRight.Font = new System.Drawing.Font("Arial Rounded MT Bold", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRight.Location = new System.Drawing.Point(392, 0);
            this.labelRight.Name = "labelRight";
            this.labelRight.Size = new System.Drawing.Size(65, 36);
            this.labelRight.TabIndex = 0;
            this.labelRight.Text = "label1";
            this.labelRight.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // labelRightAnnex
            // 
            this.labelRightAnnex.AutoSize = true;
            this.labelRightAnnex.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelRightAnnex.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRightAnnex.Location = new System.Drawing.Point(421, 36);
            this.labelRightAnnex.Name = "labelRightAnnex";
            this.labelRightAnnex.Size = new System.Drawing.Size(36, 24);
            this.labelRightAnnex.TabIndex = 1;
            this.labelRightAnnex.Text = "label2";
            this.labelRightAnnex.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelLeftAnnex
            // 
            this.labelLeftAnnex.AutoSize = true;
            this.labelLeftAnnex.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLeftAnnex.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLeftAnnex.Location = new System.Drawing.Point(43, 60);
            this.labelLeftAnnex.Name = "labelLeftAnnex";
            this.labelLeftAnnex.Size = new System.Drawing.Size(36, 24);
            this.labelLeftAnnex.TabIndex = 2;
            this.labelLeftAnnex.Text = "label3";
            this.labelLeftAnnex.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // labelLeft
            // 
            this.labelLeft.AutoSize = true;
            this.labelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelLeft.Font = new System.Drawing.Font("Arial Rounded MT Bold", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLeft.Location = new System.Drawing.Point(43, 84);
            this.labelLeft.Name = "labelLeft";
            this.labelLeft.Size = new System.Drawing.Size(65, 36);
            this.labelLeft.TabIndex = 3;
            this.labelLeft.Text = "label4";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(463, 87);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(22, 30);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox2.Location = new System.Drawing.Point(491, 87);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(22, 30);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox2.TabIndex = 5;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox3.Location = new System.Drawing.Point(519, 87);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(22, 30);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox3.TabIndex = 6;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox4.Location = new System.Drawing.Point(547, 87);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(22, 30);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox4.TabIndex = 7;
            this.pictureBox4.TabStop = false;
            // 
            // pictureBox5
            // 
            this.pictureBox5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox5.Location = new System.Drawing.Point(575, 87);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(22, 30);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox5.TabIndex = 8;
            this.pictureBox5.TabStop = false;
            // 
            // TableHeaderControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "TableHeaderControl";
            this.Size = new System.Drawing.Size(600, 120);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
        
        public void SetRightLabel(string label)
        {
            this.labelRight.Text = label;
        }

        public void SetRightAnnexLabel(string label)
        {
            this.labelRightAnnex.Text = label;
        }

        public void SetLeftLabel(string label)
        {
            this.labelLeft.Text = label;
        }

        public void SetLeftAnnexLabel(string label)
        {
            this.labelLeftAnnex.Text = label;
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label labelRight;
        private System.Windows.Forms.Label labelRightAnnex;
        private System.Windows.Forms.Label labelLeftAnnex;
        private System.Windows.Forms.Label labelLeft;

        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private PictureBox pictureBox4;
        private PictureBox pictureBox5;
    }
}
