using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace ACT20MParameterInput.PR3114Info
{
	/// <summary>
	/// Implements the PR3114 basic information UI for a ACT20M.
	/// </summary>
	public partial class PR3114InfoUi : UserControl, IDtmUiArea<PR3114InfoViewModel>, IDtmUiArea, IApplicationView
	{
		PR3114InfoViewModel _viewModel;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public PR3114InfoUi()
		{
			InitializeComponent();
		}

		#region IDtmUiArea<PR3114InfoViewModel> Members

		/// <summary>
		/// Release the attached view model.
		/// </summary>
		public void ReleaseViewModelElement()
		{
			if (_viewModel != null)
			{
				_viewModel.PropertyChanged -= HandleViewModelPropertyChanged;
				_viewModel = null;
			}
		}

		/// <summary>
		/// Attach a new view model.
		/// </summary>
		/// <param name="viewModelElement"></param>
		public void AttachViewModelElement(PR3114InfoViewModel viewModelElement)
		{
			// Detaches any previous view model so its handler is not left subscribed.
			ReleaseViewModelElement();

			_viewModel = viewModelElement;
			_viewModel.PropertyChanged += HandleViewModelPropertyChanged;

			// _viewModel must be set before this call, because the update reads it.
			UpdateProperty(null);
			AttachControlViewModels();

			_viewModel.HelpContextId = Convert.ToString(Convert.ToInt32(MyDtmController.HELP_ID.HELP_ID_INFORMATION));
		}

		/// <summary>
		/// Connect the attached view model with the parameter control
		/// </summary>
		private void AttachControlViewModels()
		{
			// Check all sub-items inside the view model, and check if it's a parameter control.
			foreach (ControlViewModel child in _viewModel.Controls)
			{
				// Only children tagged "test" are bound to the dummy text control.
				if (child.Tag == "test")
					fdtTextControlDummy.AttachViewModelElement(child as TextControlViewModel);
			}
		}

		/// <summary>
		/// Get the attached view model.
		/// </summary>
		/// <remarks>
		/// This method might return null, if no viewModel is attached.
		/// </remarks>
		public PR3114InfoViewModel ViewModelElement
		{
			get { return _viewModel; }
		}

		#endregion

		#region IApplicationView Members

		/// <summary>
		/// Get the global label width.
		/// </summary>
		/// <param name="defaultWidth"></param>
		/// <returns></returns>
		int IApplicationView.GetLabelWidth(int defaultWidth)
		{
			return defaultWidth;
		}

		/// <summary>
		/// Set the tool tip at the control.
		/// </summary>
		/// <param name="control">control, at which the tooltip should be disaplyed</param>
		/// <param name="caption">caption text of the tool tip</param>
		void IApplicationView.SetTooltip(Control control, string caption)
		{
			toolTipController.SetToolTip(control, caption);
		}
		#endregion

		#region View model property change handling

		/// <summary>
		/// Handle the view model property change event
		/// </summary>
		/// <param name="sender">The sender of the event</param>
		/// <param name="e">The fired events</param>
		private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			UpdateProperty(e.PropertyName);
		}

		/// <summary>
		/// Check which of the attached events are changed, and start the update UI element
		/// </summary>
		/// <param name="propertyName">Event that was changed</param>
		private void UpdateProperty(string propertyName)
		{
			// A null or empty name means a full refresh, as done on attach; otherwise only an
			// exact, case-sensitive match to "someAttribute" reloads the page.
			bool updateAttribute = String.IsNullOrEmpty(propertyName) || (propertyName == "someAttribute");

			if (updateAttribute)
			{
				// An empty resource path leaves the browser as it is.
				if (!String.IsNullOrEmpty(_viewModel.SomeAttribute))
					UpdateUi(_viewModel.SomeAttribute);
			}
		}

		private void UpdateUi(string resourcePath)
		{
			toolTipController.SetToolTip(mWebBrowser, _viewModel.myDtmController.TranslateText(TextResource.IDs.IDS_DEVICE_PRODUCT_INFO_DESCRIPTION));
			toolTipController.SetToolTip(mPBDevice, _viewModel.myDtmController.TranslateText(TextResource.IDs.IDS_DEVICE_PRODUCT_INFO_DESCRIPTION));
			toolTipController.SetToolTip(mPBDiagram, _viewModel.myDtmController.TranslateText(TextResource.IDs.IDS_DEVICE_PRODUCT_INFO_DESCRIPTION));

			// Only the height is set here; the width is set on resize.
			mWebBrowser.Height = this.Size.Height;
			string help = _viewModel.myDtmController.TranslateText(TextResource.IDs.IDS_FIELD_DEVICE_INFO_INSTRUCTION);
			// The translated instruction text selects the localized file, e.g. path "P" and text
			// "X" give "P\html\act20m_X.html". The Uri constructor throws if this is not an
			// absolute path.
			string url = resourcePath + "\\html\\act20m_" + help + ".html";
			mWebBrowser.Navigate(new Uri(url));
		}

		#endregion

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			Size size = this.Size;
			// The browser is given the control width minus the device picture and a 15 pixel gap.
			// At the designer size of 601 wide with a 150 wide picture: 601 - (150 + 15) = 436.
			int pbWidth = mPBDevice.Width + 15;
			size.Width -= pbWidth;
			mWebBrowser.Size = size;
		}

	}

}
