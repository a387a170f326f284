namespace ACT20MParameterInput.PR3114Info
{
  partial class PR3114InfoUi
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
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
			this.toolTipController = new System.Windows.Forms.ToolTip( this.components );
			this.fdtTextControlDummy = new SydaRio.DtmManager.DtmUi.WinFormsControls.FdtTextControl();
			this.mWebBrowser = new System.Windows.Forms.WebBrowser();
			this.mPBDiagram = new System.Windows.Forms.PictureBox();
			this.mPBDevice = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.mPBDiagram)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mPBDevice)).BeginInit();
			this.SuspendLayout();
			// 
			// fdtTextControlDummy
			// 
			this.fdtTextControlDummy.ControlHeight = 0;
			this.fdtTextControlDummy.ControlWidth = 0;
			this.fdtTextControlDummy.LabelLines = 1;
			this.fdtTextControlDummy.Location = new System.Drawing.Point( 42, 95 );
			this.fdtTextControlDummy.MaxLength = 0;
			this.fdtTextControlDummy.Name = "fdtTextControlDummy";
			this.fdtTextControlDummy.Size = new System.Drawing.Size( 396, 32 );
			this.fdtTextControlDummy.TabIndex = 0;
			this.fdtTextControlDummy.TextBoxAutoSize = false;
			this.fdtTextControlDummy.Tooltip = null;
			// 
			// mWebBrowser
			// 
			this.mWebBrowser.AllowWebBrowserDrop = false;
			this.mWebBrowser.IsWebBrowserContextMenuEnabled = false;
			this.mWebBrowser.Location = new System.Drawing.Point( 159, 3 );
			this.mWebBrowser.MinimumSize = new System.Drawing.Size( 20, 20 );
			this.mWebBrowser.Name = "mWebBrowser";
			this.mWebBrowser.Size = new System.Drawing.Size( 434, 487 );
			this.mWebBrowser.TabIndex = 2;
			// 
			// mPBDiagram
			// 
			this.mPBDiagram.BackgroundImage = global::ACT20MParameterInput.Properties.Resources.act20m_blockdiagram_215x214;
			this.mPBDiagram.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.mPBDiagram.Location = new System.Drawing.Point( 3, 159 );
			this.mPBDiagram.Name = "mPBDiagram";
			this.mPBDiagram.Size = new System.Drawing.Size( 150, 150 );
			this.mPBDiagram.TabIndex = 1;
			this.mPBDiagram.TabStop = false;
			// 
			// mPBDevice
			// 
			this.mPBDevice.BackgroundImage = global::ACT20MParameterInput.Properties.Resources.ACT20M_UI_AO_300x300_transparent;
			this.mPBDevice.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.mPBDevice.Location = new System.Drawing.Point( 3, 3 );
			this.mPBDevice.Name = "mPBDevice";
			this.mPBDevice.Size = new System.Drawing.Size( 150, 150 );
			this.mPBDevice.TabIndex = 1;
			this.mPBDevice.TabStop = false;
			// 
			// PR3114InfoUi
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.Controls.Add( this.mWebBrowser );
			this.Controls.Add( this.mPBDiagram );
			this.Controls.Add( this.mPBDevice );
			this.Controls.Add( this.fdtTextControlDummy );
			this.Name = "PR3114InfoUi";
			this.Size = new System.Drawing.Size( 601, 495 );
			((System.ComponentModel.ISupportInitialize)(this.mPBDiagram)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mPBDevice)).EndInit();
			this.ResumeLayout( false );

    }

    #endregion

		private System.Windows.Forms.ToolTip toolTipController;
		private SydaRio.DtmManager.DtmUi.WinFormsControls.FdtTextControl fdtTextControlDummy;
		private System.Windows.Forms.PictureBox mPBDevice;
		private System.Windows.Forms.PictureBox mPBDiagram;
		private System.Windows.Forms.WebBrowser mWebBrowser;

	}

}
