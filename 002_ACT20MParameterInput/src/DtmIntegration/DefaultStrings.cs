/*
 * Supplies fallback UI texts looked up by integer id. The constructor fills a private dictionary
 * once from the id constants, and GetString reads from it. For ids that have no entry, GetString
 * returns a recognisable placeholder instead of throwing. The ids cover status bar texts and
 * tooltips, validation messages, and toolbar, icon, dock menu, button and parameter state texts.
 * Each instance builds its own table.
 */
using System.Collections.Generic;

namespace ACT20MParameterInput.DtmIntegration
{
    public class DefaultStrings
    {
        /// <summary>
        /// Ids are dictionary keys, not array positions, so they need not be contiguous or ordered:
        /// the status bar group jumps from 1 to 33, and 2 and 12 are not assigned at all. Every id
        /// must be unique across the whole class, because LoadDefaultStrings uses Dictionary.Add,
        /// which throws ArgumentException on a repeated key and would make the constructor fail.
        /// </summary>
        public const int SB_TEXT_CONNECTED = 0;
        public const int SB_TEXT_DISCONNECTED = 1;
        public const int SB_TEXT_STANDBY = 33;
        public const int SB_TEXT_CONNECTING = 34;
        public const int SB_TEXT_DISCONNECTING = 35;
        public const int SB_TEXT_DISTURBED = 36;
        public const int SB_TIPTEXT_VALIDMODIFIED = 3;
        public const int SB_TIPTEXT_INVALIDMODIFIED = 4;
        public const int SB_TIPTEXT_ALLDATALOADED = 5;
        public const int SB_TIPTEXT_DEFAULT = 6;
        public const int SB_TIPTEXT_COMMUNICATING = 7;
        public const int SB_TEXT_DATASET = 8;
        public const int SB_TEXT_DATASET_LOCKED = 9;
        public const int SB_TEXT_DEVICE = 10;
        public const int SB_TEXT_DEVICE_LOCKED = 11;
        public const int SB_TEXT_DEVICE_AND_DATASET_LOCKED = 37;
        public const int SB_TIPTEXT_FAILURE = 13;
        public const int SB_TIPTEXT_FUNCTIONAL_CHECK = 14;
        public const int SB_TIPTEXT_OFF_SPECIFICATION = 15;
        public const int SB_TIPTEXT_MAINENANCE_REQUIRED = 16;
        public const int SB_TIPTEXT_OK = 17;
        public const int SB_TIPTEXT_DIAGNOSIS_DEACTIVATED = 18;

        /// <summary>
        /// Validation message ids; some of their texts carry named tokens such as {min}, {max} and
        /// {step} that are stored in the string as is.
        /// </summary>
        public const int VALIDATION_UNKNOWN = 19;
        public const int VALIDATION_OUT_OF_NUMERIC_RANGE = 20;
        public const int VALIDATION_OUT_OF_STRINGLENTH_RANGE = 21;
        public const int VALIDATION_INVALID_INTEGER_FORMAT = 22;
        public const int VALIDATION_INVALID_DOUBLE_FORMAT = 23;
        public const int VALIDATION_INVALID_STEP = 24;

        public const int SB_TIPTEXT_MODIFIED_IN_DEVICE = 25;
        public const int SB_TIPTEXT_DIRECT_MODE = 26;

        public const int TB_ACTION_DISABLED = 27;

        public const int ICON_TOOLTIP_INSECUREVALUE = 28;
        public const int ICON_TOOLTIP_DYNAMICVALUE = 29;
        public const int ICON_TOOLTIP_VALIDMODIFIED = 30;

        public const int POPUP_COLLAPSE_ALL = 31;
        public const int POPUP_EXPAND_ALL = 32;

        public const int BTN_TEXT_OK = 38;
        public const int BTN_TEXT_CANCEL = 39;
        public const int BTN_TEXT_APPLY = 40;
        public const int BTN_TEXT_DISCARD = 41;
        public const int BTN_TEXT_CLOSE = 42;

        public const int PARAMSTATE_TOOLTIP_INSECUREVALUE = 43;
        public const int PARAMSTATE_TOOLTIP_INVALIDVALUE = 44;
        public const int PARAMSTATE_TOOLTIP_MODIFIED = 45;
        public const int PARAMSTATE_TOOLTIP_REFRESHING = 46;

        /// <summary>
        /// Maps each id constant to its English text; it is filled in the constructor and only read
        /// afterwards.
        /// </summary>
        private readonly Dictionary<int, string> _defaultStrings;

        /// <summary>
        /// The dictionary must exist before LoadDefaultStrings runs, since that method checks its
        /// Count and adds to it.
        /// </summary>
        public DefaultStrings()
        {
            _defaultStrings = new Dictionary<int, string>();
            LoadDefaultStrings();
        }

        /// <summary>
        /// Checks ContainsKey before indexing, so an unknown id never raises KeyNotFoundException.
        /// Two different ids may give the same text: SB_TIPTEXT_OK (17) and BTN_TEXT_OK (38) both
        /// yield "OK".
        /// </summary>
        public string GetString(int id)
        {

            if (_defaultStrings.ContainsKey(id))
            {
                return _defaultStrings[id];
            }
            // Fallback for ids without an entry: GetString(2) returns "##UI_TEXT_2", which makes a
            // missing text easy to spot instead of coming back empty.
            return string.Format("##UI_TEXT_{0}", id);
        }

        private void LoadDefaultStrings()
        {
            // The Count check turns a second call into a no-op instead of a run of duplicate Add
            // calls that would throw.
            if (_defaultStrings.Count == 0)
            {
                // Status Bar

                _defaultStrings.Add(SB_TEXT_CONNECTED, "Connected");
                _defaultStrings.Add(SB_TEXT_DISCONNECTED, "Disconnected");
                _defaultStrings.Add(SB_TEXT_STANDBY, "Stand by");
                _defaultStrings.Add(SB_TEXT_CONNECTING, "Connecting");
                _defaultStrings.Add(SB_TEXT_DISCONNECTING, "Disconnecting");
                _defaultStrings.Add(SB_TEXT_DISTURBED, "Disturbed");
                _defaultStrings.Add(SB_TIPTEXT_VALIDMODIFIED, "ValidModified");
                _defaultStrings.Add(SB_TIPTEXT_INVALIDMODIFIED, "InvalidModified");
                _defaultStrings.Add(SB_TIPTEXT_ALLDATALOADED, "AllDataLoaded");
                _defaultStrings.Add(SB_TIPTEXT_DEFAULT, "Default");
                _defaultStrings.Add(SB_TIPTEXT_COMMUNICATING, "Communication with device is in progress"); 
                _defaultStrings.Add(SB_TEXT_DATASET, "Data Set");
                _defaultStrings.Add(SB_TEXT_DATASET_LOCKED, "Data Set locked");
                _defaultStrings.Add(SB_TEXT_DEVICE, "Device");
                _defaultStrings.Add(SB_TEXT_DEVICE_LOCKED, "Device locked");
                _defaultStrings.Add(SB_TEXT_DEVICE_AND_DATASET_LOCKED, "Data Set/Device locked");
                _defaultStrings.Add(SB_TIPTEXT_FAILURE, "Failure");
                _defaultStrings.Add(SB_TIPTEXT_FUNCTIONAL_CHECK, "Functional check");
                _defaultStrings.Add(SB_TIPTEXT_OFF_SPECIFICATION, "Off specification");
                _defaultStrings.Add(SB_TIPTEXT_MAINENANCE_REQUIRED, "Maintenance required");
                _defaultStrings.Add(SB_TIPTEXT_OK, "OK");
                _defaultStrings.Add(SB_TIPTEXT_DIAGNOSIS_DEACTIVATED, "Diagnosis deactivated");

                // Validation Messages
                _defaultStrings.Add(VALIDATION_UNKNOWN, "Unknown validation error");
                // The {min} and {max} tokens are named, not positional {0}-style items, so
                // replacing them is up to the code that shows the message; passing this text
                // unchanged to string.Format would throw FormatException.
                _defaultStrings.Add(VALIDATION_OUT_OF_NUMERIC_RANGE, "Numeric value must be within {min} and {max}");
                _defaultStrings.Add(VALIDATION_OUT_OF_STRINGLENTH_RANGE, "String length must be within {min} and {max}");
                _defaultStrings.Add(VALIDATION_INVALID_INTEGER_FORMAT, "Input is not a valid whole number");
                _defaultStrings.Add(VALIDATION_INVALID_DOUBLE_FORMAT, "Input is not a valid floating number");
                _defaultStrings.Add(VALIDATION_INVALID_STEP, "Input value must be divisible by {step}");

                // Toolbar

                _defaultStrings.Add(SB_TIPTEXT_MODIFIED_IN_DEVICE, "Data modified in device");
                _defaultStrings.Add(SB_TIPTEXT_DIRECT_MODE, "Direct mode");

                // Disabled Button

                _defaultStrings.Add(TB_ACTION_DISABLED, "This button is currently disabled!");

                // Icons

                _defaultStrings.Add(ICON_TOOLTIP_INSECUREVALUE, "Value is not available!");
                _defaultStrings.Add(ICON_TOOLTIP_DYNAMICVALUE, "This value is read from device periodically!");
                _defaultStrings.Add(ICON_TOOLTIP_VALIDMODIFIED, "This value is modified!");

                // Dock menu

                _defaultStrings.Add(POPUP_COLLAPSE_ALL, "Collapse");
                _defaultStrings.Add(POPUP_EXPAND_ALL, "Expand");
                
                // Button Strings

                _defaultStrings.Add(BTN_TEXT_OK, "OK");
                _defaultStrings.Add(BTN_TEXT_CANCEL, "Cancel");
                _defaultStrings.Add(BTN_TEXT_APPLY, "Apply");
                _defaultStrings.Add(BTN_TEXT_DISCARD, "Discard");
                _defaultStrings.Add(BTN_TEXT_CLOSE, "Close");

                // Parameter State

                _defaultStrings.Add(PARAMSTATE_TOOLTIP_INSECUREVALUE, "Insecure Value");
                _defaultStrings.Add(PARAMSTATE_TOOLTIP_INVALIDVALUE, "Invalid Value");
                _defaultStrings.Add(PARAMSTATE_TOOLTIP_MODIFIED, "Modified");
                _defaultStrings.Add(PARAMSTATE_TOOLTIP_REFRESHING, "Cyclic Refresh");
            }
        }
    }
}
