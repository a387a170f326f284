/*
 * A settings page with three buttons that reset the device model in three ways: all settings, only
 * communication settings, or only functional settings. Each click sends the matching ERequestType
 * to DtmAccess.DtmParameters.UpdateModelRequest. The page holds no editable values, so its state
 * is always Neutral, and the activate, reload and apply hooks do nothing. EnableView is its only
 * runtime control over the buttons.
 */
using System;
using System.Windows.Forms;
using Act20cParameterUI.DtmIntegration;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace Act20cParameterUI.UiAdditionalFunctions
{
    internal class AdditionalFunctionsUi : UserControl, IParameterView
    {
#pragma warning disable 169

        private readonly TextResources TextResources;
        private readonly DtmAccess DtmAccess;
        public event EventHandler<EventArgs> PageStateChanged;

        #region ControlDeclaration

        private System.ComponentModel.IContainer components;
        private GroupBox fdtGroupBoxReset;
        private Button btnFunction;
        private Button btnComm;
        private Button btnAll;

        /// <summary>
        /// The order of these calls matters. InitializeComponent must create the controls before
        /// InitControls sets their Text, and TextResources must be assigned before InitControls
        /// reads it.
        /// </summary>
        public AdditionalFunctionsUi(DtmAccess dtmAccess)
        {
            InitializeComponent();
            TextResources = dtmAccess.TextResources;
            DtmAccess = dtmAccess;
            InitControls();
            ConnectToEvent();
        }

        private void ConnectToEvent()
        {
            btnAll.Click += BtnAllClick;
            btnComm.Click += BtnCommunicationClick;
            btnFunction.Click += BtnFunctionClick;
        }

        private void BtnAllClick(object sender, EventArgs e)
        {
            try
            {
                // Only a COMException is caught and discarded, so a rejected request leaves no
                // message on the page. Any other exception type still reaches the caller of the
                // click event.
                DtmAccess.DtmParameters.UpdateModelRequest(ACT20CInterfacesLib.ERequestType.ResetAll);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }
        }

        private void BtnCommunicationClick(object sender, EventArgs e)
        {
            try
            {
                DtmAccess.DtmParameters.UpdateModelRequest(ACT20CInterfacesLib.ERequestType.ResetCommunication);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }
        }

        private void BtnFunctionClick(object sender, EventArgs e)
        {
            try
            {
                DtmAccess.DtmParameters.UpdateModelRequest(ACT20CInterfacesLib.ERequestType.ResetFunctional);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }
        }

        /// <summary>
        /// The captions come from translation keys at construction time. Switching languages later
        /// does not update them unless this method runs again.
        /// </summary>
        private void InitControls()
        {
            fdtGroupBoxReset.Text = TextResources.TranslateText("UI_GROUP_BOX_RESET_SETTING");

            btnAll.Text = TextResources.TranslateText("resetSettingAll");
            btnComm.Text = TextResources.TranslateText("resetSettingOnlyCommunication");
            btnFunction.Text = TextResources.TranslateText("resetSettingOnlyFunctional");
        }
        #endregion
#pragma warning restore 169



        public string NavigationText
        {
            get { return TextResources.TranslateText("UI_TEXT_NAVIGATION_AREA_ADDITIONAL_FUNCTIONS"); }
        }

        public UserControl Control
        {
            get { return this; }
        }


        /// <summary>
        /// The result is fixed at Neutral because nothing on this page can be modified or left
        /// unapplied.
        /// </summary>
        public ParameterState PageState
        {
            get { return ParameterState.Neutral; }
        }

        /// <summary>
        /// This switches only the three buttons. The group box and its caption stay enabled either
        /// way.
        /// </summary>
        public void EnableView(bool enable)
        {
            btnAll.Enabled = enable;
            btnComm.Enabled = enable;
            btnFunction.Enabled = enable;
        }

        public void Activate()
        {
        }

        public void Deactivate()
        {
        }

        public void ReloadData()
        {
        }

        public void ApplyChanges()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The buttons are stacked in one column at y 19, 66 and 113. Each is 41 pixels high, which
        /// leaves a 6 pixel gap between them. All three share TabIndex 0, so the order in Controls
        /// decides the tab order.
        /// </summary>
        private void InitializeComponent()
        {
            this.fdtGroupBoxReset = new System.Windows.Forms.GroupBox();
            this.btnFunction = new System.Windows.Forms.Button();
            this.btnComm = new System.Windows.Forms.Button();
            this.btnAll = new System.Windows.Forms.Button();
            this.fdtGroupBoxReset.SuspendLayout();
            this.SuspendLayout();
            // 
            // fdtGroupBoxReset
            // 
            this.fdtGroupBoxReset.Controls.Add(this.btnFunction);
            this.fdtGroupBoxReset.Controls.Add(this.btnComm);
            this.fdtGroupBoxReset.Controls.Add(this.btnAll);
            this.fdtGroupBoxReset.Location = new System.Drawing.Point(15, 9);
            this.fdtGroupBoxReset.Name = "fdtGroupBoxReset";
            this.fdtGroupBoxReset.Size = new System.Drawing.Size(500, 171);
            this.fdtGroupBoxReset.TabIndex = 0;
            this.fdtGroupBoxReset.TabStop = false;
            // 
            // btnFunction
            // 
            this.btnFunction.Location = new System.Drawing.Point(34, 113);
            this.btnFunction.Name = "btnFunction";
            this.btnFunction.Size = new System.Drawing.Size(210, 41);
            this.btnFunction.TabIndex = 0;
            this.btnFunction.UseVisualStyleBackColor = true;
            // 
            // btnComm
            // 
            this.btnComm.Location = new System.Drawing.Point(34, 66);
            this.btnComm.Name = "btnComm";
            this.btnComm.Size = new System.Drawing.Size(210, 41);
            this.btnComm.TabIndex = 0;
            this.btnComm.UseVisualStyleBackColor = true;
            // 
            // btnAll
            // 
            this.btnAll.Location = new System.Drawing.Point(34, 19);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new System.Drawing.Size(210, 41);
            this.btnAll.TabIndex = 0;
            this.btnAll.UseVisualStyleBackColor = true;
            // 
            // AdditionalFunctionsUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.fdtGroupBoxReset);
            this.Name = "AdditionalFunctionsUi";
            this.Padding = new System.Windows.Forms.Padding(15);
            this.Size = new System.Drawing.Size(533, 198);
            this.fdtGroupBoxReset.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
