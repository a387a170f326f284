/*
 * Shared layout sizes and gaps for the parameter controls, grouped by control kind, plus the
 * Online and Offline state values. Because they are const fields, their values are compiled into
 * each place that uses them.
 */
namespace Act20cParameterUI.Controls
{
    static class UIControlConstants
    {
        public const int ActionAreaButtonDistance = 10;
        public const int ActionAreaButtonHeight = 28;
        public const int ActionAreaButtonWidth = 100;
        public const int ActionAreaSeparationSpaceWidth = 30;
        public const int ActionAreaLogoSpaceHorizontal = 10;
        public const int ActionAreaLogoSpaceVertical = 10;
        public const int ActionAreaLogoTextWidthCorrection = 3;

        public const int BitEnumCheckboxHeight = 16;
        /// <summary>
        /// One value covers both the checkbox width and its gap to the label.
        /// </summary>
        public const int BitEnumCheckboxWidthAndGapToTheLabel = 30;
        public const int BitEnumGapCheckboxVertical = 10;
        public const int BitEnumGapIconCheckbox = 10;
        public const int BitEnumGapLabelIcon = 0;
        public const int BitEnumLabelHeight = 24;

        public const int ButtonHeight = 28;
        public const int ButtonWidth = 150;

        public const int CaptionHeight = 20;
        public const int CaptionWidth = 400;

        public const int ComboboxGapComboUnit = 10;
        public const int ComboboxGapIconCombo = 10;
        public const int ComboboxGapLabelIcon = 0;
        public const int ComboboxHeight = 24;
        public const int ComboboxLabelHeight = 24;
        public const int ComboboxUnitLabelHeight = 24;
        public const int ComboboxUnitLabelWidth = 30;
        public const int ComboboxWidth = 150;

        public const int FdtControlLabelWidth = 160;

        public const int HorizontalControlGap = 8;

        /// <summary>
        /// FdtStateControl sizes its state icon and picture with a literal 16 rather than these
        /// constants, so changing them leaves that layout as it is.
        /// </summary>
        public const int IconHeight = 16;
        public const int IconWidth = 16;

        public const int IdentificationAreaSpaceHorizontal = 10;
        public const int IdentificationAreaSpaceHorizontalImage = 10;
        public const int IdentificationAreaSpaceHorizontalText = 10;
        public const int IdentificationAreaSpaceText = 4;
        public const int IdentificationAreaSpaceVertical = 10;
        public const int IdentificationAreaSpaceVerticalImage = 10;
        public const int IdentificationAreaSpaceVerticalText = 10;

        public const int InitialVerticalOffset = 0;

        public const int OptionRadioButtonWidth = 160;

        public const int StaticTextHeight = 20;
        public const int StaticTextWidth = 400;

        public const int StatusPaneConnectionStateWidth = 120;
        public const int StatusPaneDataSourceWidth = 140;
        public const int StatusPaneDefaultWidth = 24;

        public const int TextFieldGapIconText = 10;
        public const int TextFieldGapLabelIcon = 0;
        public const int TextFieldGapTextUnit = 10;
        public const int TextFieldHeight = 24;
        public const int TextFieldLabelHeight = 24;
        public const int TextFieldUnitLabelWidth = 30;
        public const int TextFieldUnitLableHeight = 24;
        public const int TextFieldWidth = 150;

        public const int VerticalControlGap = 8;

        /// <summary>
        /// These two are uint, unlike the int sizes above, so they fit unsigned state fields
        /// without a cast.
        /// </summary>
        public const uint Online = 1;
        public const uint Offline = 0;

        /// <summary>
        /// The same 80 is passed as a literal to CalculateLabelSize in FdtStateControl, not through
        /// this constant.
        /// </summary>
        public const int FdtShortLabelWidth = 80;
    }
}
