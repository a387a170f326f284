using SydaRio.DtmManager.Gui.ViewModel;

namespace Telsarel.Dtm.Common.Gui.Controls
{
	/// <summary>
	/// ViewModel of a combobox element which is grouped by parameter tag
	/// </summary> 
	public class GroupedComboBoxControlViewModel : ComboBoxControlViewModel
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="id">id of the combo box (the parameter id, when the parameter being stored contain the selected value</param>
		public GroupedComboBoxControlViewModel(string id) : base(id)
		{	 
		}

		#endregion
	}
}
