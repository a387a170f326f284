using System;
using System.Xaml;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using SydaRio.DtmManager.Globalization;

namespace SydaRio.DtmManager.Gui.Globalization
{
	/// <summary>
	/// Translation Extension markup to embed into XAML control tags
	/// </summary>
	public class TranslateExtension : MarkupExtension
	{
        /// <summary>
        /// The instanciation constructor
        /// </summary>
        /// <param name="token">The token to define</param>
		public TranslateExtension(string token)
		{
			this.Token = token;
		}

		/// <summary>
		/// The token
		/// </summary>
		[ConstructorArgument("token")]
		public string Token { get; set; }

		/// <summary>
		/// The localized resource module identifier
		/// </summary>
		public string ResourceModule { get; set; }

		/// <summary>
		/// To define and launch the localization mechanism
		/// </summary>
		/// <param name="serviceProvider">The service provider</param>
		/// <returns>The value provided by the translation binding, or the token in parentheses</returns>
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			// The root stays null when the parser offers no IRootObjectProvider. The source then
			// finds no provider and shows the fallback.
			FrameworkElement rootElement = null;
			if (serviceProvider is IRootObjectProvider)
			{
				rootElement = ((IRootObjectProvider)serviceProvider).RootObject as FrameworkElement;
			}

			if (serviceProvider is IProvideValueTarget)
			{
				IProvideValueTarget provideValueTarget = serviceProvider as IProvideValueTarget;

				DependencyObject targetObject = provideValueTarget.TargetObject as DependencyObject;
				DependencyProperty targetProperty = provideValueTarget.TargetProperty as DependencyProperty;

				// A live binding is possible only on a dependency property of a dependency object.
				// Every other target gets the plain "(token)" string, which never follows a
				// language change.
				if (targetObject != null && targetProperty != null)
				{
					// The binding runs one way from the source, so the displayed text follows
					// every change to TranslatedObject.
					Binding translationBinding = new Binding("TranslatedObject")
					{
						Source = new TranslateBindingSource(
							targetObject,
							this.Token,
							this.ResourceModule,
							rootElement),
						UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
						Mode = BindingMode.OneWay
					};
					BindingOperations.SetBinding(targetObject, targetProperty, translationBinding);

					return translationBinding.ProvideValue(serviceProvider);
				}
			}

			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0})", this.Token);
		}
	}
}
