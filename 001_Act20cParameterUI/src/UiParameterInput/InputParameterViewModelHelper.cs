/*
 * Builds and holds the view models for an analog input parameter page: an input-type selector, a
 * range selector, user-defined limits, display unit and format settings, and four alarm groups
 * (low-low, low, high, high-high), each with a level, a hysteresis and on/off delays. The
 * constructor creates every control with a translated label and a Tag holding the numeric
 * EParameterIdentifier. It adds them to the collection in page order, then gives the delay fields
 * a time unit and every collected control a tooltip. Unit, format and range choice lists are
 * ChoiceViewModel objects whose Tag carries the value as a string. Two static helpers are also
 * provided: one turns a display-unit enum value into its translated name, the other replaces a
 * value equal to a fixed per-parameter number with a caller-supplied default.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Act20cParameterUI.Controls.DependenceTextControl;
using Act20cParameterUI.DtmIntegration;
using ACT20CInterfacesLib;
using SydaRio.DtmManager.DtmUi.ViewModel;

using T = Act20cParameterUI.DtmIntegration.Helper;

namespace Act20cParameterUI.UiParameterInput
{
    /// <summary>
    /// Being a Collection of ParameterControlViewModel, the helper itself is the ordered list of
    /// controls, and the order of the Add calls in CreateViewModels is the order in which items are
    /// enumerated. UserDefinedViewModel is created but never added, so it is reachable only through
    /// its property.
    /// </summary>
    internal class InputParameterViewModelHelper : Collection<ParameterControlViewModel>
    {  
        /// <summary>
        /// Unlike the other control properties, this one has an internal setter, so it can be
        /// replaced after construction. Replacing it does not touch the collection, which never
        /// contains it.
        /// </summary>
        internal StaticTextControlViewModel UserDefinedViewModel { get; set; }

        /// <summary>
        /// Holds two choices, current first and voltage second, whose Tags are the integer values
        /// of EANALOGINPUTTYPE.
        /// </summary>
        internal ComboBoxControlViewModel InputTypeViewModel { get; private set; }

        /// <summary>
        /// No choices are set on this combo box in this class. VoltageRanges and CurrentRanges are
        /// built next to it as the two range lists available for it.
        /// </summary>
        internal ComboBoxControlViewModel RangeViewModel { get; private set; }

        internal TextControlViewModel UserDefinedLowViewModel { get; private set; }

        internal TextControlViewModel UserDefinedHighViewModel { get; private set; }

        internal ComboBoxControlViewModel DisplayUnitViewModel { get; private set; }

        internal ComboBoxControlViewModel Display2ndUnitViewModel { get; private set; }

        internal ComboBoxControlViewModel DisplayFormatViewModel { get; private set; }

        internal TextControlViewModel DisplayLowerRangeViewModel { get; private set; }

        internal TextControlViewModel DisplayUpperRangeViewModel { get; private set; }

        /// <summary>
        /// The level and hysteresis fields use DependenceTextControlViewModel. The on and off delay
        /// fields use the plain TextControlViewModel and are the only ones that receive a unit in
        /// SetUnits.
        /// </summary>
        internal DependenceTextControlViewModel LowLowViewModel { get; private set; }
        
        internal DependenceTextControlViewModel LowLowHysteresisViewModel { get; private set; }

        internal TextControlViewModel LowLowOnDelayViewModel { get; private set; }
        
        internal TextControlViewModel LowLowOffDelayViewModel { get; private set; }
        
        internal DependenceTextControlViewModel LowViewModel { get; private set; }
        
        internal DependenceTextControlViewModel LowHysteresisViewModel { get; private set; }
       
        internal TextControlViewModel LowOnDelayViewModel { get; private set; }
        
        internal TextControlViewModel LowOffDelayViewModel { get; private set; }
        
        internal DependenceTextControlViewModel HighViewModel { get; private set; }
      
        internal DependenceTextControlViewModel HighHysteresisViewModel { get; private set; }
     
        internal TextControlViewModel HighOnDelayViewModel { get; private set; }
     
        internal TextControlViewModel HighOffDelayViewModel { get; private set; }
      
        internal DependenceTextControlViewModel HighHighViewModel { get; private set; }
      
        internal DependenceTextControlViewModel HighHighHysteresisViewModel { get; private set; }
      
        internal TextControlViewModel HighHighOnDelayViewModel { get; private set; }
        
        internal TextControlViewModel HighHighOffDelayViewModel { get; private set; }
        
        /// <summary>
        /// Five entries with the user-defined range first. Each Tag is the translated text of a
        /// "…VALUE" resource key, so the value a range choice carries comes from the text resources
        /// rather than from code.
        /// </summary>
        internal IList<ChoiceViewModel> VoltageRanges { get; set; }
        
        /// <summary>
        /// Same layout as VoltageRanges: the user-defined entry first, then four current ranges,
        /// with Tags taken from resource texts.
        /// </summary>
        internal IList<ChoiceViewModel> CurrentRanges { get; set; }

        #region Device value properties

        /// <summary>
        /// One double per parameter, named after the matching view model. These are plain
        /// auto-properties that start at 0, and nothing in this class reads or writes them.
        /// </summary>
        internal double DeviceValueInputType { get; set; }

        internal double DeviceValueUserDefinedLow { get; set; }

        internal double DeviceValueUserDefinedHigh { get; set; }

        internal double DeviceValueDisplayUnit { get; set; }

        internal double DeviceValueDisplay2ndUnit { get; set; }

        internal double DeviceValueDisplayFormat { get; set; }

        internal double DeviceValueDisplayLowerRange { get; set; }

        internal double DeviceValueDisplayUpperRange { get; set; }

        internal double DeviceValueLowLow { get; set; }

        internal double DeviceValueRange { get; set; }

        internal double DeviceValueLowLowHysteresis { get; set; }
        internal double DeviceValueLow { get; set; }
        
        internal double DeviceValueLowHysteresis { get; set; }

        internal double DeviceValueHigh { get; set; }

        internal double DeviceValueHighHysteresis { get; set; }

        internal double DeviceValueHighHigh { get; set; }

        internal double DeviceValueHighHighHysteresis { get; set; }


        internal double DeviceValueLowLowOnDelay { get; set; }

        internal double DeviceValueLowLowOffDelay { get; set; }

        internal double DeviceValueLowOnDelay { get; set; }

        internal double DeviceValueLowOffDelay { get; set; }

        internal double DeviceValueHighOnDelay { get; set; }

        internal double DeviceValueHighOffDelay { get; set; }

        internal double DeviceValueHighHighOnDelay { get; set; }

        internal double DeviceValueHighHighOffDelay { get; set; }

        #endregion

        /// <summary>
        /// Translation source for every label, caption, tooltip and unit built here. It is assigned
        /// first in the constructor because every later step calls TranslateText on it.
        /// </summary>
        private TextResources TextResources;

        #region Constructor

        /// <summary>
        /// textResources must not be null, since every construction step translates through it.
        /// </summary>
        internal InputParameterViewModelHelper(TextResources textResources)
        {
            TextResources = textResources;

            // The range lists must exist before CreateViewModels runs, because it adds entries to
            // them rather than creating them.
            VoltageRanges = new List<ChoiceViewModel>();
            CurrentRanges = new List<ChoiceViewModel>();
            
            // Order matters: SetUnits and SetViewModelToolTips dereference the control properties,
            // which stay null until CreateViewModels has assigned them.
            CreateViewModels();
            SetUnits();
            SetViewModelToolTips();
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Maps each DISPLAY_UNIT member to its translated name by resource key. It is static, so
        /// it takes the TextResources as a parameter instead of using the instance field.
        /// </summary>
        internal static string DisplayUnitEnumToString(InputParameterUi.DISPLAY_UNIT displayUnit, TextResources textResources)
        {
            switch (displayUnit)
            {
                // None yields an empty string rather than a translation. The combo-box "none"
                // choice does not use this result; GetNoneChoice translates its own
                // ComboBoxChoice_None caption.
                case InputParameterUi.DISPLAY_UNIT.None:
                    return string.Empty;
                case InputParameterUi.DISPLAY_UNIT.Bar:
                    return textResources.TranslateText("PhysicalUnit_Bar");
                case InputParameterUi.DISPLAY_UNIT.MBar:
                    return textResources.TranslateText("PhysicalUnit_MilliBar");
                case InputParameterUi.DISPLAY_UNIT.Psi:
                    return textResources.TranslateText("PhysicalUnit_Psi");
                case InputParameterUi.DISPLAY_UNIT.Grad_C:
                    return textResources.TranslateText("PhysicalUnit_Grad_C");
                case InputParameterUi.DISPLAY_UNIT.Grad_F:
                    return textResources.TranslateText("PhysicalUnit_Grad_F");
                case InputParameterUi.DISPLAY_UNIT.LPerS:
                    return textResources.TranslateText("PhysicalUnit_LPerS");
                case InputParameterUi.DISPLAY_UNIT.LPerM:
                    return textResources.TranslateText("PhysicalUnit_LPerM");
                case InputParameterUi.DISPLAY_UNIT.LPerH:
                    return textResources.TranslateText("PhysicalUnit_LPerH");
                case InputParameterUi.DISPLAY_UNIT.Liter:
                    return textResources.TranslateText("PhysicalUnit_Liter");
                case InputParameterUi.DISPLAY_UNIT.QuM:
                    return textResources.TranslateText("PhysicalUnit_QuM");
                case InputParameterUi.DISPLAY_UNIT.Kg:
                    return textResources.TranslateText("PhysicalUnit_Kg");
                case InputParameterUi.DISPLAY_UNIT.Tonne:
                    return textResources.TranslateText("PhysicalUnit_Tonne");
                // Reached for any numeric value cast to DISPLAY_UNIT that matches none of the
                // members listed above.
                default:
                    throw new ArgumentOutOfRangeException("displayUnit");
            }
        }

        /// <summary>
        /// Returns defaultValue when value equals the number GetFactoryDefaultValue gives for the
        /// parameter, otherwise returns value unchanged. Example: for P_DISPLAY_FORMAT, value 25856
        /// with defaultValue 2 returns 2, while 25857 returns 25857. Only the three display
        /// identifiers are accepted; any other makes GetFactoryDefaultValue throw before any
        /// comparison.
        /// </summary>
        internal static double CorrectParameterValue(EParameterIdentifier parameterIdentifier, double value, double defaultValue)
        {
            int factoryDefaultValue = GetFactoryDefaultValue(parameterIdentifier);
            // double.Epsilon is the smallest positive double, so this test only passes when the
            // difference is exactly zero. A fractional value close to the integer does not match,
            // and neither does NaN.
            if (Math.Abs(value - factoryDefaultValue) < double.Epsilon)
            {
                return defaultValue;
            }

            return value;
        }

        /// <summary>
        /// A fixed comparison number for each of the three display parameters; the int is widened
        /// to double in CorrectParameterValue.
        /// </summary>
        private static int GetFactoryDefaultValue(EParameterIdentifier parameterIdentifier)
        {
            switch (parameterIdentifier)
            {
                case EParameterIdentifier.P_DISPLAY_UNIT:
                    return 29286;
                case EParameterIdentifier.P_DISPLAY_2ND_UNIT:
                    return 24931;
                case EParameterIdentifier.P_DISPLAY_FORMAT:
                    return 25856;
                // Every other identifier, P_INPUT_TYPE and the alarm parameters included, is
                // rejected with ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException("parameterIdentifier");
            }
        }

        #endregion

        #region Create ViewModels

        /// <summary>
        /// Creates every control and then adds 25 of them to the collection. It runs from the
        /// constructor; a second run would append a second set of controls and five more entries to
        /// each range list.
        /// </summary>
        private void CreateViewModels()
        {
            // Choice Tags here are formatted with Helper.CurrentCulture, the same class aliased as
            // T, while control Tags below use CultureInfo.InvariantCulture.
            var currentChoiceViewModel = new ChoiceViewModel
            {
                Caption = TextResources.TranslateText("Current"),
                Tag = Convert.ToString((int)EANALOGINPUTTYPE.EANALOGINPUTTYPE_CURRENT, Helper.CurrentCulture)
            };

            var voltageChoiceViewModel = new ChoiceViewModel
            {
                Caption = TextResources.TranslateText("Voltage"),
                Tag = Convert.ToString((int)EANALOGINPUTTYPE.EANALOGINPUTTYPE_VOLTAGE, Helper.CurrentCulture)
            };

            // Each control's Tag is its EParameterIdentifier as an invariant-culture integer
            // string, which is the only link in this class between a control and its device
            // parameter.
            InputTypeViewModel = new ComboBoxControlViewModel
            {
                Label = TextResources.TranslateText("analogInputType"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_INPUT_TYPE, CultureInfo.InvariantCulture),
                ControlWidth = 100
            };

            InputTypeViewModel.SetChoices(new[] { currentChoiceViewModel, voltageChoiceViewModel });

            // Both caption and Tag come from TranslateText, so the range value a choice stores is
            // whatever text the resource holds for the "…VALUE" key.
            VoltageRanges.Add(CreateChoice(TextResources.TranslateText("analogInputRangUserDefined"),
                    TextResources.TranslateText("USERDEFINEDRANGEVALUE")));
            VoltageRanges.Add(CreateChoice(TextResources.TranslateText("VOLTAGERANGE0TO10"),
                    TextResources.TranslateText("VOLTAGERANGE0TO10VALUE")));
            VoltageRanges.Add(CreateChoice(TextResources.TranslateText("VOLTAGERANGE2TO10"),
                    TextResources.TranslateText("VOLTAGERANGE2TO10VALUE")));
            VoltageRanges.Add(CreateChoice(TextResources.TranslateText("VOLTAGERANGE0TO5"),
                    TextResources.TranslateText("VOLTAGERANGE0TO5VALUE")));
            VoltageRanges.Add(CreateChoice(TextResources.TranslateText("VOLTAGERANGE1TO5"),
                    TextResources.TranslateText("VOLTAGERANGE1TO5VALUE")));

            // Both range lists start with a user-defined choice built from the same two keys, so
            // that entry has the same caption and Tag whichever list is in use.
            CurrentRanges.Add(CreateChoice(TextResources.TranslateText("analogInputRangUserDefined"),
                    TextResources.TranslateText("USERDEFINEDRANGEVALUE")));
            CurrentRanges.Add(CreateChoice(TextResources.TranslateText("CURRENTRANGE0TO20"),
                    TextResources.TranslateText("CURRENTRANGE0TO20VALUE")));
            CurrentRanges.Add(CreateChoice(TextResources.TranslateText("CURRENTRANGE4TO20"),
                    TextResources.TranslateText("CURRENTRANGE4TO20VALUE")));
            CurrentRanges.Add(CreateChoice(TextResources.TranslateText("CURRENTRANGE0TO20ACTIVE"),
                    TextResources.TranslateText("CURRENTRANGE0TO20ACTIVEVALUE")));
            CurrentRanges.Add(CreateChoice(TextResources.TranslateText("CURRENTRANGE4TO20ACTIVE"),
                    TextResources.TranslateText("CURRENTRANGE4TO20ACTIVEVALUE")));

            RangeViewModel = new ComboBoxControlViewModel
            {          
                Label = TextResources.TranslateText("analogInputRange"),
                Tag = Convert.ToString((int)EParameterIdentifier.RANGE, CultureInfo.InvariantCulture),
                ControlWidth = 100
            };            

            // A label-only control with no Tag. SetViewModelToolTips skips it, and it is not added
            // to the collection.
            UserDefinedViewModel = new StaticTextControlViewModel { Label = TextResources.TranslateText("analogInputUserDefined"), ControlWidth = 150 };

            UserDefinedLowViewModel = new TextControlViewModel
            {
                Label = TextResources.TranslateText("analogInputUserDefinedLow"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_USER_DEFINED_LOW, CultureInfo.InvariantCulture)
            };

            UserDefinedHighViewModel = new TextControlViewModel
            {
                Label = TextResources.TranslateText("analogInputUserDefinedHigh"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_USER_DEFINED_HIGH, CultureInfo.InvariantCulture)
            };

            // CreateUnitChoices is called separately for each unit combo box, so the two boxes
            // hold distinct ChoiceViewModel instances rather than the same objects.
            var unitChoices1 = CreateUnitChoices();
            DisplayUnitViewModel = new ComboBoxControlViewModel
            {
                Label = TextResources.TranslateText("analogInputDisplayUnit"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_DISPLAY_UNIT, CultureInfo.InvariantCulture),
                ControlWidth = 100
            };
            DisplayUnitViewModel.SetChoices(unitChoices1);

            var unitChoices2 = CreateUnitChoices();
            Display2ndUnitViewModel = new ComboBoxControlViewModel
            {
                Label = TextResources.TranslateText("analogInputDisplay2ndUnit"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_DISPLAY_2ND_UNIT, CultureInfo.InvariantCulture),
                ControlWidth = 100
            };
            Display2ndUnitViewModel.SetChoices(unitChoices2);

            DisplayFormatViewModel = new ComboBoxControlViewModel
            {
                Label = TextResources.TranslateText("analogInputDisplayFormat"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_DISPLAY_FORMAT, CultureInfo.InvariantCulture),
                ControlWidth = 100
            };

            // Thirteen fixed choices, 0 to 12. Each caption equals its tag and is not translated.
            DisplayFormatViewModel.SetChoices(new[]
            {
                CreateChoice("0", "0"),
                CreateChoice("1", "1"),
                CreateChoice("2", "2"),
                CreateChoice("3", "3"),
                CreateChoice("4", "4"),
                CreateChoice("5", "5"),
                CreateChoice("6", "6"),
                CreateChoice("7", "7"),
                CreateChoice("8", "8"),
                CreateChoice("9", "9"),
                CreateChoice("10", "10"),
                CreateChoice("11", "11"),
                CreateChoice("12", "12"),
            });

            DisplayLowerRangeViewModel = new TextControlViewModel
            {
                Label = TextResources.TranslateText("analogInputDisplayLowerRange"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_DISPLAY_LOWER_LIMIT, CultureInfo.InvariantCulture)
            };

            DisplayUpperRangeViewModel = new TextControlViewModel
            {
                Label = TextResources.TranslateText("analogInputDisplayUpperRange"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_DISPLAY_UPPER_LIMIT, CultureInfo.InvariantCulture)
            };

            // From here each alarm group gets four controls in the same pattern: level,
            // hysteresis, on delay and off delay, each tagged with its own identifier.
            LowLowViewModel = new DependenceTextControlViewModel
            {
                Label = TextResources.TranslateText("analogInputLowLow"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_LOWLOW, CultureInfo.InvariantCulture)
            };

            LowLowHysteresisViewModel = new DependenceTextControlViewModel
            {
                Label = TextResources.TranslateText("analogInputLowLowHysteresis"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_LOWLOW_HISTERESIS, CultureInfo.InvariantCulture)
            };

            LowLowOnDelayViewModel = new TextControlViewModel
            {
                Label = TextResources.TranslateText("analogInputLowLowOnDelay"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_LOWLOW_ON_DELAY, CultureInfo.InvariantCulture)
            };

            LowLowOffDelayViewModel = new TextControlViewModel
            {
                Label = TextResources.TranslateText("analogInputLowLowOffDelay"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_LOWLOW_OFF_DELAY, CultureInfo.InvariantCulture)
            };

            LowViewModel = new DependenceTextControlViewModel
            {
                Label = TextResources.TranslateText("analogInputLow"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_LOW, CultureInfo.InvariantCulture)
            };

            LowHysteresisViewModel = new DependenceTextControlViewModel
            {
                Label = TextResources.TranslateText("analogInputLowHysteresis"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_LOW_HISTERESIS, CultureInfo.InvariantCulture)
            };

            LowOnDelayViewModel = new TextControlViewModel
            {
                Label = TextResources.TranslateText("analogInputLowOnDelay"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_LOW_ON_DELAY, CultureInfo.InvariantCulture)
            };

            LowOffDelayViewModel = new TextControlViewModel
            {
                Label = TextResources.TranslateText("analogInputLowOffDelay"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_LOW_OFF_DELAY, CultureInfo.InvariantCulture)
            };

            HighViewModel = new DependenceTextControlViewModel
            {
                Label = TextResources.TranslateText("analogInputHigh"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_HIGH, CultureInfo.InvariantCulture)
            };

            HighHysteresisViewModel = new DependenceTextControlViewModel
            {
                Label = TextResources.TranslateText("analogInputHighHysteresis"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_HIGH_HISTERESIS, CultureInfo.InvariantCulture)
            };

            HighOnDelayViewModel = new TextControlViewModel
            {
                Label = TextResources.TranslateText("analogInputHighOnDelay"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_HIGH_ON_DELAY, CultureInfo.InvariantCulture)
            };

            HighOffDelayViewModel = new TextControlViewModel
            {
                Label = TextResources.TranslateText("analogInputHighOffDelay"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_HIGH_OFF_DELAY, CultureInfo.InvariantCulture)
            };

            HighHighViewModel = new DependenceTextControlViewModel
            {
                Label = TextResources.TranslateText("analogInputHighHigh"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_HIGHHIGH, CultureInfo.InvariantCulture)
            };

            HighHighHysteresisViewModel = new DependenceTextControlViewModel
            {
                Label = TextResources.TranslateText("analogInputHighHighHysteresis"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_HIGHHIGH_HISTERESIS, CultureInfo.InvariantCulture)
            };

            HighHighOnDelayViewModel = new TextControlViewModel
            {
                Label = TextResources.TranslateText("analogInputHighHighOnDelay"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_HIGHHIGH_ON_DELAY, CultureInfo.InvariantCulture)
            };

            HighHighOffDelayViewModel = new TextControlViewModel
            {
                Label = TextResources.TranslateText("analogInputHighHighOffDelay"),
                Tag = Convert.ToString((int)EParameterIdentifier.P_HIGHHIGH_OFF_DELAY, CultureInfo.InvariantCulture)
            };

            // The Add order fixes enumeration order: input type, range, user-defined limits, the
            // display settings, then the four alarm groups from low-low to high-high, four
            // controls each.
            Add(InputTypeViewModel);
            Add(RangeViewModel);
            Add(UserDefinedLowViewModel);
            Add(UserDefinedHighViewModel);
            Add(DisplayUnitViewModel);
            Add(Display2ndUnitViewModel);
            Add(DisplayFormatViewModel);
            Add(DisplayLowerRangeViewModel);
            Add(DisplayUpperRangeViewModel);
            Add(LowLowViewModel);
            Add(LowLowHysteresisViewModel);
            Add(LowLowOnDelayViewModel);
            Add(LowLowOffDelayViewModel);
            Add(LowViewModel);
            Add(LowHysteresisViewModel);
            Add(LowOnDelayViewModel);
            Add(LowOffDelayViewModel);
            Add(HighViewModel);
            Add(HighHysteresisViewModel);
            Add(HighOnDelayViewModel);
            Add(HighOffDelayViewModel);
            Add(HighHighViewModel);
            Add(HighHighHysteresisViewModel);
            Add(HighHighOnDelayViewModel);
            Add(HighHighOffDelayViewModel);
        }

        /// <summary>
        /// Concatenates the groups into one 13-entry list: none, pressure (3), temperature (2),
        /// flow (3), volume (2) and mass (2). Each call builds new ChoiceViewModel objects.
        /// </summary>
        private IList<ChoiceViewModel> CreateUnitChoices()
        {
            var list = new List<ChoiceViewModel>();
            list.AddRange(GetNoneChoice());
            list.AddRange(GetPressureChoices());
            list.AddRange(GetTemperatureChoices());
            list.AddRange(GetFlowChoices());
            list.AddRange(GetVolumeChoices());
            list.AddRange(GetMassChoices());

            return list;
        }

        /// <summary>
        /// Each Get…Choices method returns a new array whose captions come from
        /// DisplayUnitEnumToString and whose Tags are the enum's integer values in
        /// Helper.CurrentCulture. The caller gets a fixed-size array typed as IList, so adding to
        /// it throws.
        /// </summary>
        public IList<ChoiceViewModel> GetMassChoices()
        {
            return new[]
            {
                CreateChoice(DisplayUnitEnumToString(InputParameterUi.DISPLAY_UNIT.Kg, TextResources),
                             Convert.ToString((int) InputParameterUi.DISPLAY_UNIT.Kg, T.CurrentCulture)),
                CreateChoice(DisplayUnitEnumToString(InputParameterUi.DISPLAY_UNIT.Tonne, TextResources),
                             Convert.ToString((int) InputParameterUi.DISPLAY_UNIT.Tonne, T.CurrentCulture))
            };
        }

        public IList<ChoiceViewModel> GetVolumeChoices()
        {
            return new[]
            {
                CreateChoice(DisplayUnitEnumToString(InputParameterUi.DISPLAY_UNIT.Liter, TextResources),
                             Convert.ToString((int) InputParameterUi.DISPLAY_UNIT.Liter, T.CurrentCulture)),
                CreateChoice(DisplayUnitEnumToString(InputParameterUi.DISPLAY_UNIT.QuM, TextResources),
                             Convert.ToString((int) InputParameterUi.DISPLAY_UNIT.QuM, T.CurrentCulture))
            };
        }

        public IList<ChoiceViewModel> GetFlowChoices()
        {
            return new[]
            {
                CreateChoice(DisplayUnitEnumToString(InputParameterUi.DISPLAY_UNIT.LPerS, TextResources),
                             Convert.ToString((int) InputParameterUi.DISPLAY_UNIT.LPerS, T.CurrentCulture)),
                CreateChoice(DisplayUnitEnumToString(InputParameterUi.DISPLAY_UNIT.LPerM, TextResources),
                             Convert.ToString((int) InputParameterUi.DISPLAY_UNIT.LPerM, T.CurrentCulture)),
                CreateChoice(DisplayUnitEnumToString(InputParameterUi.DISPLAY_UNIT.LPerH, TextResources),
                             Convert.ToString((int) InputParameterUi.DISPLAY_UNIT.LPerH, T.CurrentCulture))
            };
        }

        /// <summary>
        /// Its Tag is the None value, but its caption is the translated ComboBoxChoice_None text
        /// rather than the empty string DisplayUnitEnumToString returns for None.
        /// </summary>
        public IList<ChoiceViewModel> GetNoneChoice()
        {
            return new[]
            {
                CreateChoice(TextResources.TranslateText("ComboBoxChoice_None"),
                             Convert.ToString((int) InputParameterUi.DISPLAY_UNIT.None, T.CurrentCulture))
            };
        }

        public IList<ChoiceViewModel> GetPressureChoices()
        {
            return new[]
            {
                CreateChoice(DisplayUnitEnumToString(InputParameterUi.DISPLAY_UNIT.Bar, TextResources),
                             Convert.ToString((int) InputParameterUi.DISPLAY_UNIT.Bar, T.CurrentCulture)),
                CreateChoice(DisplayUnitEnumToString(InputParameterUi.DISPLAY_UNIT.MBar, TextResources),
                             Convert.ToString((int) InputParameterUi.DISPLAY_UNIT.MBar, T.CurrentCulture)),
                CreateChoice(DisplayUnitEnumToString(InputParameterUi.DISPLAY_UNIT.Psi, TextResources),
                             Convert.ToString((int) InputParameterUi.DISPLAY_UNIT.Psi, T.CurrentCulture))
            };
        }

        public IList<ChoiceViewModel> GetTemperatureChoices()
        {
            return new[]
            {
                CreateChoice(DisplayUnitEnumToString(InputParameterUi.DISPLAY_UNIT.Grad_C, TextResources),
                             Convert.ToString((int) InputParameterUi.DISPLAY_UNIT.Grad_C, T.CurrentCulture)),
                CreateChoice(DisplayUnitEnumToString(InputParameterUi.DISPLAY_UNIT.Grad_F, TextResources),
                             Convert.ToString((int) InputParameterUi.DISPLAY_UNIT.Grad_F, T.CurrentCulture))
            };
        }

        /// <summary>
        /// Reports whether any choice in list has a Tag that parses to selectedUnit. It stops at
        /// the first match and returns false for an empty list. Example: with GetPressureChoices()
        /// and DISPLAY_UNIT.Psi, the third entry matches and the result is true; with Kg, nothing
        /// matches and the result is false.
        /// </summary>
        public bool GetUnitsFromChoiceList(IList<ChoiceViewModel> list, InputParameterUi.DISPLAY_UNIT selectedUnit)
        {
            foreach (var choiceViewModel in list)
            {
                // Enum.Parse accepts the numeric Tag strings these helpers write as well as member
                // names. A Tag that is neither, or a null Tag, makes it throw and ends the search.
                if ((InputParameterUi.DISPLAY_UNIT)Enum.Parse(typeof (InputParameterUi.DISPLAY_UNIT), choiceViewModel.Tag) ==
                    selectedUnit)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Every ChoiceViewModel made in this class goes through here, with caption and tag set as
        /// plain strings.
        /// </summary>
        private ChoiceViewModel CreateChoice(string caption, string tag)
        {
            return new ChoiceViewModel {Caption = caption, Tag = tag};
        }

        #endregion

        #region Set ViewModels

        /// <summary>
        /// This method amend the time units in the UI to the correct one 
        /// </summary>
        private void SetUnits()
        {
            // One translated time-unit string is shared by all eight delay fields. The level and
            // hysteresis fields get no unit here.
            var unit = TextResources.TranslateText("UNIT_TIME");

            LowLowOnDelayViewModel.Unit = unit;
            LowLowOffDelayViewModel.Unit = unit;
            LowOnDelayViewModel.Unit = unit;
            LowOffDelayViewModel.Unit = unit;
            HighOnDelayViewModel.Unit = unit;
            HighOffDelayViewModel.Unit = unit;
            HighHighOnDelayViewModel.Unit = unit;
            HighHighOffDelayViewModel.Unit = unit;
        }

        /// <summary>
        /// Assigns a translated tooltip to each of the 25 collected controls. It must run after
        /// CreateViewModels because it writes through the control properties; UserDefinedViewModel
        /// gets none.
        /// </summary>
        private void SetViewModelToolTips()
        {
            InputTypeViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_TYPE");
            RangeViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_RANGE");
            UserDefinedLowViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_USER_DEFINED_LOW");
            UserDefinedHighViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_USER_DEFINED_HIGH");
            DisplayUnitViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_DISPLAY_UNIT");
            Display2ndUnitViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_DISPLAY_2ND_UNIT");
            DisplayFormatViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_DISPLAY_FORMAT");
            DisplayLowerRangeViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_DISPLAY_LOWER_LIMIT");
            DisplayUpperRangeViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_DISPLAY_UPPER_LIMIT");
            LowLowViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_LOWLOW");
            LowLowHysteresisViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_LOWLOW_HYSTERESIS");
            LowLowOnDelayViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_LOWLOW_ONDELAY");
            LowLowOffDelayViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_LOWLOW_OFFDELAY");
            LowViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_LOW");
            LowHysteresisViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_LOW_HYSTERESIS");
            LowOnDelayViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_LOW_ONDELAY");
            LowOffDelayViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_LOW_OFFDELAY");
            HighViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_HIGH");
            HighHysteresisViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_HIGH_HYSTERESIS");
            HighOnDelayViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_HIGH_ONDELAY");
            HighOffDelayViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_HIGH_OFFDELAY");
            HighHighViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_HIGHHIGH");
            HighHighHysteresisViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_HIGHHIGH_HYSTERESIS");
            HighHighOnDelayViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_HH_ONDELAY");
            HighHighOffDelayViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_INPUT_UI_HH_OFFDELAY");
        }

        #endregion
    }
}
