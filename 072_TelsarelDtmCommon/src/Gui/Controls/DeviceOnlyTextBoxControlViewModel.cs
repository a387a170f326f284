using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui.ViewModel;
using SydaRio.DtmManager.Parameter.Types;

namespace Telsarel.Dtm.Common.Gui.Controls
{
	/// <summary>
	/// View model of a TextBox element that is only active when the slave is connected
	/// </summary> 
	public class DeviceOnlyTextBoxControlViewModel : TextBoxControlViewModel
	{
		#region Constructors

		/// <summary>
		/// Standard constructor
		/// </summary>
		/// <param name="parameterId">parameter id</param>
		/// <param name="textBoxType">Type of the <see cref="TextBoxControlViewModel.Value"/> that is displayed by the text box</param> 
		public DeviceOnlyTextBoxControlViewModel(string parameterId, TextBoxType textBoxType) : base(parameterId, textBoxType)
		{}

		#endregion
		#region Parameter update

		/// <summary>
		/// Parameter update called by the system when a parameter has been updated in the DTM.
		/// </summary>
		/// <param name="parameterUiInfo">Parameter value and tag</param>
		public override void Update(ParameterUiInfo parameterUiInfo)
		{
			// A null or empty string marks the parameter as unavailable, so the box is active only
			// while a device value has been read.
			var deserializedTextBoxValue = parameterUiInfo.SerializedValue.Deserialize<string>();
			bool availability = !string.IsNullOrEmpty(deserializedTextBoxValue);
			// Availability must be set before the base update, which receives the same info
			// object.
			parameterUiInfo.Available = availability;
			base.Update(parameterUiInfo);
		}

		#endregion
	}
}
