using System;

namespace Telsarel.Core.Ui
{
	/// <summary>
	/// Provides all necessary informations for a custom action button.
	/// </summary>
	public class CustomActionButton
	{

		/// <summary>
		/// The two delegates are stored and not called here; descriptor defaults to an empty
		/// string.
		/// </summary>
		public CustomActionButton(Func<bool> isVisibleFunc, Func<bool> isEnabledFunc, int actionId, string label, string descriptor = "")
		{
			IsVisibleFunc = isVisibleFunc;
			IsEnabledFunc = isEnabledFunc;
			ActionId = actionId;
			Label = label;
			Descriptor = descriptor;
		}
		/// <summary>
		/// The visibility function, that determins if the button shows.
		/// </summary>
		public Func<bool> IsVisibleFunc { get; }

		/// <summary>
		/// The isEnabled function, that determins if the button is enabled.
		/// </summary>
		public Func<bool> IsEnabledFunc { get; }

		/// <summary>
		/// The custom action id.
		/// </summary>
		public int ActionId { get; }

		/// <summary>
		/// The button label
		/// </summary>
		public string Label { get; }

		/// <summary>
		/// The button descriptor
		/// </summary>
		public string Descriptor { get; }
	}
}
