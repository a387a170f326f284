/*
 * Keeps the state as its raw string: any input is stored unchanged and marked valid with an empty
 * error, and it converts back as is.
 */
using Act20cParameterUI.Events;
using SydaRio.DtmManager.DtmUi.ViewModel;
using System;

namespace Act20cParameterUI.Controls.FdtStateControl
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class StateControlViewModel : TypedParameterControlViewModel<string>
    {
        public override void ApplyValueFromString(string value)
        {
            Value = value;
            Valid = true;
            ValidatorError = String.Empty;
        }

        public override string ConvertValueToString()
        {
            return Value;
        }
    }
}
