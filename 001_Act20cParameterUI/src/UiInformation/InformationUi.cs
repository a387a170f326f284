/*
 * An information page that serves as one view of a parameter dialog. Through IParameterView it
 * gives a translated navigation title, always reports a Neutral state, and leaves editing, reload
 * and deactivation empty. On its first successful Activate it loads an HTML page embedded in the
 * assembly, whose resource name comes from a translated text key. It then points the page's image
 * src attributes at an Images folder under the DLL path reported by the DTM core, and shows the
 * result in a locked-down WebBrowser. All texts come from the TextResources of the DtmAccess
 * passed to the constructor.
 */
using Act20cParameterUI.DtmIntegration;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;


namespace Act20cParameterUI.UiInformation
{
    internal class InformationUi : UserControl, IParameterView
    {
        private readonly TextResources TextResources;
        private readonly DtmAccess DtmAccess;

        // ********************************
        // Constructor
        // ********************************
        public InformationUi(DtmAccess dtmAccess) 
        {
            // Needed for Windows Forms Designer support
            InitializeComponent();

            DtmAccess = dtmAccess;
            // dtmAccess is dereferenced directly, so a null argument throws here.
            TextResources = dtmAccess.TextResources;

            //Set Tooltip text
            string toolTipTextFirmwareTAB = TextResources.TranslateText("UI_TEXT_TOOLTIP_INFORMATION_AREA");
            // The tooltip is attached to the browser control, which fills the group box.
            ToolTipController.SetToolTip(WebBrowser, toolTipTextFirmwareTAB);	
        }

        #region Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components, including the tooltip, are disposed only on an explicit
            // Dispose, not on the finalizer path.
            if( disposing )
            {
                if (components != null) 
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #region IParameterView


        public event EventHandler<EventArgs> PageStateChanged;

        public string NavigationText
        {
            get
            {
                return TextResources.TranslateText("UI_TEXT_NAVIGATION_AREA_INFORMATION");
            }
        }

        public UserControl Control
        {
            get
            {
                return this;
            }
        }

        public ParameterState PageState
        {
            get
            {
                // Fixed value; the page's content never changes the reported state.
                return ParameterState.Neutral;
            }
        }

        public void EnableView(bool enable)
        {
        }


        #endregion

        #region UI Events

        // ********************************
        // Called if the tab is called first time or gets focus
        // ********************************
        public void Activate()
        {
            // An empty DocumentText means no page has been loaded yet, so later activations keep
            // the current page and skip the reload.
            if (string.IsNullOrEmpty(WebBrowser.DocumentText))
            {
                //Get Path to DLL
                string imagePath = string.Empty;
                // The "as" casts give null when the core lacks IDTMBaseServices or DllPath is not
                // a string, and imagePath then stays empty.
                var dtmBaseServices = DtmAccess.DtmCore as Interop.dtmMANAGERSatellite_01.IDTMBaseServices;
                if (dtmBaseServices != null)
                {
                    imagePath = dtmBaseServices.GetItem("DllPath") as string;

                    if (!string.IsNullOrEmpty(imagePath))
                    {
                        imagePath = Path.Combine(imagePath, @"Images");
                    }
                }

               // The translated text supplies the resource file name, so each language can select
               // its own embedded page; an unknown name yields a null stream.
               string manifestResourcesPath = "Act20cParameterUI.Resources." + TextResources.TranslateText("UI_TEXT_HTML_PAGE_INFORMATION_AREA");
                using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(manifestResourcesPath))
                {
                    // The resource is read as ISO-8859-1, and every src=" is prefixed with the
                    // image folder. For example, a DllPath of D:\Dtm turns src="logo.png" into
                    // src="D:\Dtm\Images\logo.png", while an empty path gives src="\logo.png". A
                    // missing resource leaves the page empty, so the next Activate tries again.
                    if (s != null)
                    {
                        // Replace handling because of unicode handling
                        var device = new StreamReader(s, Encoding.GetEncoding("iso-8859-1")).ReadToEnd().Replace(@"src=""", string.Format(CultureInfo.InvariantCulture, @"src=""{0}\", imagePath));
                        WebBrowser.DocumentText = device;

                        if (WebBrowser.Document != null)
                        {
                            // Sets the document's encoding to the same ISO-8859-1 used to decode
                            // the resource above.
                            WebBrowser.Document.Encoding = "iso-8859-1";
                        }
                    }
                }
            }
        }


        // ********************************
        // Reload the gui, to fit the actual situation
        // ********************************
        public void ReloadData()
        {
        }

        public void ApplyChanges()
        {

           
        }
        // ********************************
        // Do anything that is needed before the tab is released from memory
        // ********************************
        public void Deactivate()
        {

          
        }

        #endregion


        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolTipController = new System.Windows.Forms.ToolTip(this.components);
            this.WebBrowser = new System.Windows.Forms.WebBrowser();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // WebBrowser
            // 
            this.WebBrowser.AllowNavigation = false;
            this.WebBrowser.AllowWebBrowserDrop = false;
            this.WebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WebBrowser.IsWebBrowserContextMenuEnabled = false;
            this.WebBrowser.Location = new System.Drawing.Point(10, 23);
            this.WebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.WebBrowser.Name = "WebBrowser";
            this.WebBrowser.ScriptErrorsSuppressed = true;
            this.WebBrowser.Size = new System.Drawing.Size(551, 432);
            this.WebBrowser.TabIndex = 2;
            this.WebBrowser.WebBrowserShortcutsEnabled = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.WebBrowser);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(15, 15);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(10);
            this.groupBox1.Size = new System.Drawing.Size(571, 465);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "";
            // 
            // InformationUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.groupBox1);
            this.Name = "InformationUi";
            this.Padding = new System.Windows.Forms.Padding(15);
            this.Size = new System.Drawing.Size(601, 495);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip ToolTipController;
        /// <summary>
        /// InitializeComponent turns off navigation, drag-and-drop, the context menu and browser
        /// shortcuts, so the user can only view the page that Activate loads.
        /// </summary>
        private System.Windows.Forms.WebBrowser WebBrowser;
        private GroupBox groupBox1;

    }
}
