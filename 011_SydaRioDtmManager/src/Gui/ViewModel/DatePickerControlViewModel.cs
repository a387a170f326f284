using System;
using SydaRio.DtmManager.DtmUiMessages;

namespace SydaRio.DtmManager.Gui.ViewModel
{
    /// <summary>
    /// View model for a control with date selection.
    /// </summary>
    public class DatePickerControlViewModel : TypedParameterControlViewModel<DateTime>
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="DatePickerControlViewModel"/> class.
        /// </summary>
        public DatePickerControlViewModel()
        {
            // Starts at the current local date and time until Update supplies a value.
            UpdateValue(DateTime.Now);
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DatePickerControlViewModel"/> class.
        /// </summary>
        /// <param name="id">ID of the control.</param>
        public DatePickerControlViewModel(string id)
            : this()
        {
            Id = id;
        }

        /// <inheritdoc/>
        public override void Update(ParameterUiInfo parameterUiInfo)
        {
            if (parameterUiInfo == null) return;

            base.Update(parameterUiInfo);

            // The serialized value must hold a DateTime; the time of day is kept along with the
            // date.
            UpdateValue(parameterUiInfo.SerializedValue.Deserialize<DateTime>());
        }

        /// <inheritdoc/>
        public override ParameterUiInfo GetParameterValue()
        {
            var result = new ParameterUiInfo();
            // Writes the full DateTime held in Value, time of day included.
            result.SerializedValue.Serialize(Value);
            return result;
        }
    }
}
