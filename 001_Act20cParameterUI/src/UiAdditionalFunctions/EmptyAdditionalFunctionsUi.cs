using System;
using System.Windows.Forms;
using Act20cParameterUI.DtmIntegration;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace Act20cParameterUI.UiAdditionalFunctions
{
    internal class EmptyAdditionalFunctionsUi : UserControl, IParameterView
    {
        private readonly TextResources TextResources;
        private System.ComponentModel.IContainer components;
        public event EventHandler<EventArgs> PageStateChanged;

        public EmptyAdditionalFunctionsUi(DtmAccess dtmAccess)
        {
            // TextResources is kept only so NavigationText can translate the title on each read.
            TextResources = dtmAccess.TextResources;
            InitializeComponent();
        }

        public string NavigationText
        {
            get { return TextResources.TranslateText("UI_TEXT_NAVIGATION_AREA_ADDITIONAL_FUNCTIONS"); }
        }

        public UserControl Control
        {
            get { return this; }
        }



        public ParameterState PageState
        {
            get { return ParameterState.Neutral; }
        }


        /// <summary>
        /// The page has no controls, so enabling or disabling it has nothing to switch.
        /// </summary>
        public void EnableView(bool enable)
        {
        }

        public void Activate()
        { }

        public void Deactivate()
        { }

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
        /// The container created here is what Dispose releases, even though nothing is added to it.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
