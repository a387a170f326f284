/*
 * Date-time parameter control whose value is read from and written to the serialized value of a
 * ParameterUiInfo. Construction defaults to an empty id and the SynchronizeOnEdited strategy, and
 * seeds the value with the current local time.
 */
using System;
using SydaRio.DtmManager.DtmUiMessages;

namespace SydaRio.DtmManager.Gui.ViewModel
{
    public class DatePickerControlViewModel : TypedParameterControlViewModel<DateTime>
    {
        public DatePickerControlViewModel()
            : this(string.Empty)
        {
        }

        public DatePickerControlViewModel(string id)
            : this(id, SynchronizationStrategy.SynchronizeOnEdited)
        {
        }

        public DatePickerControlViewModel(string id, SynchronizationStrategy synchronizationStrategy)
            : base(synchronizationStrategy)
        {
            Id = id;
            UpdateValue(DateTime.Now);
        }

        #region Update/Data Updates

        public override void Update(ParameterUiInfo parameterUiInfo)
        {
            // This check is needed here as well as in the base, because the value line below reads
            // SerializedValue and would dereference a null argument.
            if (parameterUiInfo == null)
            {
                return;
            }

            base.Update(parameterUiInfo);
            UpdateValue(parameterUiInfo.SerializedValue.Deserialize<DateTime>());
        }

        /// <summary>
        /// The returned object carries only the serialized date; its label and flags keep whatever
        /// a new ParameterUiInfo starts with.
        /// </summary>
        public override ParameterUiInfo GetParameterValue()
        {
            ParameterUiInfo parameterUiInfo = new ParameterUiInfo();
            parameterUiInfo.SerializedValue.Serialize(Value);

            return parameterUiInfo;
        }

        #endregion
    }
}
