using System;
using Cynorix.Dtm.Functions;

namespace Telsarel.Core.Ui
{
	/// <summary>
	/// Provides all necessary informations for a standard action button.
	/// </summary>
	public class StandardActionButton
	{
		/// <summary>
		/// The label is optional and stays null if it is not given.
		/// </summary>
		public StandardActionButton(Func<bool> isVisibleFunc, Func<bool> isEnabledFunc, StandardActionId actionId,
			string label = null)
		{
			IsVisibleFunc = isVisibleFunc;
			IsEnabledFunc = isEnabledFunc;
			ActionId = actionId;
			Label = label;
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
		/// The Standard Action Id.
		/// </summary>       
		public StandardActionId ActionId { get; }

		/// <summary>
		/// the button label
		/// </summary>
		public string Label { get; }
	}
}
