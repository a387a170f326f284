/*
 * Holds a boolean parameter for a check box: it starts as false, takes its value from a
 * deserialized ParameterUiInfo on update, and serializes the current value back out on request.
 */
using SydaRio.DtmManager.DtmUiMessages;

namespace SydaRio.DtmManager.Gui.ViewModel
{
    public class CheckBoxControlViewModel : TypedParameterControlViewModel<bool>
    {
        #region public methodss

        public CheckBoxControlViewModel()
            : base()
        {
            // Starts unchecked so Value is defined before any Update arrives.
            UpdateValue(false);
        }

        public CheckBoxControlViewModel(string id)
            : this()
        {
            Id = id;
        }

        public override void Update(ParameterUiInfo parameterUiInfo)
        {
            // A null info is ignored, leaving the current value unchanged.
            if (parameterUiInfo == null)
            {
                return;
            }

            base.Update(parameterUiInfo);

            UpdateValue(parameterUiInfo.SerializedValue.Deserialize<bool>());
        }

        public override ParameterUiInfo GetParameterValue()
        {
            var retVal = new ParameterUiInfo();
            // Only the serialized value is set here; Id and any other fields are not copied into
            // the result.
            retVal.SerializedValue.Serialize(Value);
            return retVal;
        }
        #endregion
    }
}
