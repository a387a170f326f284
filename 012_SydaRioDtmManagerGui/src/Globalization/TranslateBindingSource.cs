using System;
using System.Windows;
using System.ComponentModel;
using SydaRio.DtmManager.Globalization;

namespace SydaRio.DtmManager.Gui.Globalization
{
	/// <summary>
	/// Binding source definition for resource translation
	/// </summary>
	public class TranslateBindingSource : INotifyPropertyChanged
	{
		private readonly DependencyObject _targetObject;
		private readonly string _token;
		private readonly string _resourceModule;
		private readonly FrameworkElement _rootResourceProvider;
		private object _translatedObject;
		private IResourceTranslator _currentTranslator;

		/// <summary>
		/// The instanciation constructor
		/// </summary>
		/// <param name="targetObject">The object the translation is bound to</param>
		/// <param name="token">The token to translate</param>
		/// <param name="resourceModule">The localized resource module identifier</param>
		/// <param name="rootResourceProvider">The root element providing the resources</param>
		public TranslateBindingSource(
			DependencyObject targetObject,
			string token,
			string resourceModule,
			FrameworkElement rootResourceProvider)
		{
			// A null token is rejected, while resourceModule, the root and the target may all be
			// null.
			if (token == null) {
				throw new System.ArgumentNullException("token");
			}

			this._targetObject = targetObject;
			this._token = token;
			this._resourceModule = resourceModule;
			this._rootResourceProvider = rootResourceProvider;

			// Without a target there is no lookup and no subscription, so the fallback below
			// becomes the value.
			if (this._targetObject != null)
			{
				this.Translate();
				if (this._rootResourceProvider != null)
				{
					// The root element's event holds a reference to this source for as long as the
					// root lives. Each new DataContext triggers a fresh lookup.
					this._rootResourceProvider.DataContextChanged += this.HandeDataContextChanged;
				}
			}

			// The fallback is applied only here, at construction. Example: token "Save" with no
			// provider gives "(Save)".
			if (this.TranslatedObject == null) {
				this.TranslatedObject = string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0})", this._token);
			}
		}

		private void Translate()
		{
			// The previous translator is unsubscribed first, so a culture change or a new
			// DataContext never leaves two translators calling back.
			if (this._currentTranslator != null)
			{
				this._currentTranslator.CurrentCultureChanged -= this.HandleTranslatorCultureChanged;
				this._currentTranslator = null;
			}

			if (this._rootResourceProvider == null)
			{
				return;
			}

			// The root's DataContext is preferred; the root element itself is tried as a provider
			// only when the DataContext is not one.
			IResourceProvider provider = this._rootResourceProvider.DataContext as IResourceProvider;

			if (provider == null)
			{
				provider = this._rootResourceProvider as IResourceProvider;
			}

			if (provider != null)
			{
				// A null module selects the default translator.
				IResourceTranslator translator = (this._resourceModule != null ) ? provider.GetTranslator(this._resourceModule) : provider.GetDefaultTranslator();
				this.TranslatedObject = translator.TranslateString(this._token);

				this._currentTranslator = translator;
				this._currentTranslator.CurrentCultureChanged += this.HandleTranslatorCultureChanged;
			}
		}

		private void HandleTranslatorCultureChanged(object sender, EventArgs e)
		{
			this.Translate();
		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Defines the property changed event to trigger for a given property
		/// </summary>
		/// <param name="propertyName">Name of the property</param>
		public void OnPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		#region IBindingSource

		/// <summary>
		/// The translated object
		/// </summary>
		public object TranslatedObject
		{
			get 
			{ 
				return this._translatedObject; 
			}
			private set
			{
				// This is a reference comparison, so a new string instance with the same text
				// still raises PropertyChanged.
				if (this._translatedObject != value)
				{
					this._translatedObject = value;
					this.OnPropertyChanged("TranslatedObject");
				}
			}
		}

		#endregion

		/// <summary>
		/// Event to handle data context changed
		/// </summary>
		/// <param name="sender">Control that requested the event</param>
		/// <param name="e">Event arguments</param>
		private void HandeDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			this.Translate();
		}
	}
}
