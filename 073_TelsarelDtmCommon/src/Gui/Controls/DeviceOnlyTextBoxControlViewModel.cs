/*
 * Text box view model that marks its parameter unavailable whenever the device value, read as a
 * string, is null or empty.
 */
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui.Common;
using SydaRio.DtmManager.Gui.ViewModel;

namespace Telsarel.Dtm.Common.Gui.Controls
{
    public class DeviceOnlyTextBoxControlViewModel : TextBoxControlViewModel
    {
        public DeviceOnlyTextBoxControlViewModel(string parameterId, TextBoxType textBoxType)
            : base(parameterId, textBoxType)
        { }

        public override void Update(ParameterUiInfo parameterUiInfo)
        {
            var readValue = parameterUiInfo.SerializedValue.Deserialize<string>();
            // Set before base.Update so the base handles the adjusted flag.
            parameterUiInfo.Available = !string.IsNullOrEmpty(readValue);
            base.Update(parameterUiInfo);
        }
    }
}
