/*
 * Shows a group box with a zoomed terminal picture whose caption, tooltips and image come from
 * translations supplied by the attached view model's controller. AttachViewModelElement drops any
 * earlier subscription, subscribes to PropertyChanged and runs a full refresh.
 * ReleaseViewModelElement undoes that subscription. Change events go to UpdateProperty, which only
 * acts when the property name is null or empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ACT20MParameterInput.Properties;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace ACT20MParameterInput.PR3114SupplyInfo {
    public partial class PR3114SupplyInfoUi : UserControl, IDtmUiArea<PR3114SupplyInfoViewModel>, IDtmUiArea, IApplicationView {
        #region Fields

        private PR3114SupplyInfoViewModel _viewModel;

        #endregion

        #region Constructors

        public PR3114SupplyInfoUi() {
            InitializeComponent();
        }

        #endregion

        #region Public Methods and operators

        /// <summary>
        /// Does nothing when no view model is attached, so calling it twice or before any attach
        /// has no effect.
        /// </summary>
        public void ReleaseViewModelElement() {
            if (_viewModel != null) {
                _viewModel.PropertyChanged -= HandleViewModelPropertyChanged;
                _viewModel = null;
            }
        }

        public void AttachViewModelElement(PR3114SupplyInfoViewModel viewModelElement) {
            // Releasing first stops a re-attach from leaving the previous view model's handler
            // subscribed and raising duplicate refreshes.
            ReleaseViewModelElement();
            _viewModel = viewModelElement;
            _viewModel.PropertyChanged += HandleViewModelPropertyChanged;
            // A null name takes the update-all branch, so the caption, both tooltips and the
            // picture are filled at once.
            UpdateProperty(null);
            ViewModelElement.HelpContextId = Convert.ToString(10300);
        }

        public PR3114SupplyInfoViewModel ViewModelElement {
            get { return _viewModel; }
        }

        #endregion

        #region Methods

        int IApplicationView.GetLabelWidth(int defaultWidth) {
            return defaultWidth;
        }

        void IApplicationView.SetTooltip(Control control, string caption) {
            toolTipController.SetToolTip(control, caption);
        }

        private void HandleViewModelPropertyChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            UpdateProperty(e.PropertyName);
        }

        private void UpdateProperty(String propertyName) {
            bool updateAll = String.IsNullOrEmpty(propertyName);
            if (updateAll) {
                gbSupplyTerminals.Text = ViewModelElement.myDtmController.TranslateText(700);
                toolTipController.SetToolTip(gbSupplyTerminals,
                                             ViewModelElement.myDtmController.TranslateText(702));

                toolTipController.SetToolTip(picBoxSupplyTerminals,
                                             ViewModelElement.myDtmController.TranslateText(702));

                // The translation of entry 701 is used as a resource key; if that lookup yields no
                // Image, the designer's default picture stays.
                object image = Resources.ResourceManager.GetObject(ViewModelElement.myDtmController.TranslateText(701));
                if (image is Image) {
                    picBoxSupplyTerminals.Image = image as Image;
                }
            }
        }

        #endregion
    }
}
