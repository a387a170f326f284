/*
 * Implements the analog-output parameter page: six view models (output type, range, action on
 * error, inverted flag, user-defined low and high) are bound to the designer controls, filled from
 * device parameters, checked as the user edits them, and written back on apply. Activate or a
 * DtmAccess UpdateUi event leads to ReloadData, which either asks the DTM to refresh its internal
 * model and waits for the matching UpdateUi answer, or reads at once through ReadAndUpdate.
 * Reading stores raw integers in DeviceValues, turns them into display strings and selections, and
 * records the same strings in InitialModelState as the baseline for change detection. Most
 * PropertyChanged handlers recompute Modified against that baseline only after a complete read and
 * update, then revalidate and recompute PageState, whose changes are reported through
 * PageStateChanged. ApplyChanges writes only modified values back through DtmParameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Act20cParameterUI.Controls;
using Act20cParameterUI.DtmIntegration;
using Act20cParameterUI.Properties;
using Interop.dtmMANAGERSatellite_01;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace Act20cParameterUI.UiParameterOutput {
	internal partial class OutputParameterUi : UserControl, IParameterView, IApplicationView {
		/// <summary>
		/// Flags shared by the loading path and the change handlers. IsOnline is fixed by the
		/// constructor, IsRead is true only after every parameter in ReadAnalogOutputValues parsed,
		/// and IsUpdated is false while UpateAnalogOutputValues pushes device values into the view
		/// models. The handlers count an assignment as a user change only when both IsRead and
		/// IsUpdated are true.
		/// </summary>
		private class AdditionalPageStateCollection {
			public bool IsOnline { get; set; }

			public bool IsRead { get; set; }

			public bool IsUpdated { get; set; }
		}

		/// <summary>
		/// Raw integers read from the device. UserdefinedLow and UserdefinedHigh are in thousandths
		/// of the shown unit, so 4000 is displayed as 4 and 20000 as 20. Inverted is kept whole so
		/// that a write changes only its lowest bit. A value that fails to read keeps whatever it
		/// held before.
		/// </summary>
		private class DeviceValueCollection {
			public int OutputType { get; set; }

			public int UserdefinedLow { get; set; }

			public int UserdefinedHigh { get; set; }

			public int Inverted { get; set; }

			public int Action { get; set; }

			public int ActionCurrent { get; set; }

			public int ActionVoltage { get; set; }
		}

		/// <summary>
		/// View models bound to the designer controls in the constructor; loading, validation and
		/// writing all read and set values here rather than on the controls.
		/// </summary>
		private class InitialModelCollection {
			public ComboBoxControlViewModel OutputTypeViewModel { get; set; }

			public ComboBoxControlViewModel ErrorActionViewModel { get; set; }

			public ComboBoxControlViewModel RangeViewModel { get; set; }

			public BitEnumeratedControlViewModel InvertedViewModel { get; set; }

			public TextControlViewModel UserDefinedLowViewModel { get; set; }

			public TextControlViewModel UserDefinedHighViewModel { get; set; }
		}

		/// <summary>
		/// Baseline of what the device last held, in the same string form the view models use:
		/// output type "V" or "mA", range as a RangeValue name, action as a tag "0" to "4", low and
		/// high as FLOAT_X-formatted numbers. It is set while loading and after each write, and
		/// IsContentModified and the handlers compare against it.
		/// </summary>
		private class InitialModelStateCollection {
			public string OutputType { get; set; }

			public string Action { get; set; }

			public string UserdefinedLow { get; set; }

			public string UserdefinedHigh { get; set; }

			public bool Inverted { get; set; }

			public string Range { get; set; }
		}

		/// <summary>
		/// Application view given only to the inverted check box, so that control gets a fixed
		/// label width while still sharing this page's ToolTip component.
		/// </summary>
		private class InvertedCheckBoxApplicationView : IApplicationView {
			private readonly ToolTip ToolTipController;

			public InvertedCheckBoxApplicationView(ToolTip toolTipController) {
				ToolTipController = toolTipController;
			}

			/// <summary>
			/// Ignores defaultWidth and always returns 90.
			/// </summary>
			public int GetLabelWidth(int defaultWidth) {
				return 90;
			}

			public void SetTooltip(Control control, string caption) {
				ToolTipController.SetToolTip(control, caption);
			}
		}

		/// <summary>
		/// Outcome of DoubleStringEquals. IsContentModified treats every result other than Equals,
		/// including Incomparable for text that does not parse, as a change.
		/// </summary>
		private enum CompareResult {
			Incomparable,
			Smaller,
			Equals,
			Bigger
		}

		/// <summary>
		/// Range selections. The view models store the member name from ToString("G"), such as
		/// "CurrentRange4To20", and RangePropertyChanged turns it back with Enum.Parse, so renaming
		/// a member changes the stored value. The current members start at 10, giving 10, 11 and
		/// 12, apart from the voltage members 0 to 4.
		/// </summary>
		private enum RangeValue {
			VoltageRange0To10,
			VoltageRange2To10,
			VoltageRange0To5,
			VoltageRange1To5,
			UserDefinedVoltageRange,
			CurrentRange0To20 = 10,
			CurrentRange4To20,
			UserDefinedCurrentRange
		}

		private const FormatId UserDefinedPrecision = FormatId.FLOAT_X;
		/// <summary>
		/// Unit captions that SetUnit applies to every view model when the output type switches.
		/// </summary>
		private readonly string GlobalVoltageUnit;
		private readonly string GlobalCurrentUnit;
		private readonly TextResources TextResources;
		private readonly DtmAccess DtmAccess;
		private readonly AdditionalPageStateCollection AdditionalPageStates;
		private readonly DeviceValueCollection DeviceValues;
		private readonly InitialModelCollection ModelCollection;
		private readonly InitialModelStateCollection InitialModelState;
		/// <summary>
		/// Choice lists built once by InitializeAnalogOutputType and InitializeRangeChoices; the
		/// null checks there keep later calls from rebuilding them, and UpdateChoiceCollections
		/// swaps the range view model between the two range lists.
		/// </summary>
		private List<ChoiceViewModel> OutputTypeChoices;
		private List<ChoiceViewModel> VoltageRanges;
		private List<ChoiceViewModel> CurrentRanges;
		/// <summary>
		/// Each action on error has a translated caption field and a constant tag. The tags are
		/// what the error-action view model holds, what SelectAction derives from the device and
		/// what WriteConfigurationToModel maps back to device enums. Voltage tags run "0" to "4";
		/// current uses "0", "1", "2" and "4", so both hold tags are "0" and one check covers
		/// either type.
		/// </summary>
		private readonly string VoltageHoldLastValidAo;
		private const string VoltageHoldLastValidAoValue = "0";
		private readonly string VoltageDownscale00000;
		private const string VoltageDownscale00000Value = "1";
		private readonly string VoltageDownscale00500;
		private const string VoltageDownscale00500Value = "2";
		private readonly string VoltageUpscale05500;
		private const string VoltageUpscale05500Value = "3";
		private readonly string VoltageUpscale11000;
		private const string VoltageUpscale11000Value = "4";
		private readonly string CurrentHoldLastValidAo;
		private const string CurrentHoldLastValidAoValue = "0";
		private readonly string CurrentDownscale00000;
		private const string CurrentDownscale00000Value = "1";
		private readonly string CurrentDownscale03500;
		private const string CurrentDownscale03500Value = "2";
		private readonly string CurrentUpscale23000;
		private const string CurrentUpscale23000Value = "4";
		/// <summary>
		/// Backing field of PageState; assign through the property so PageStateChanged fires.
		/// </summary>
		private ParameterState InternalPageState;
		private readonly BitEnumeratorViewModel BitEnumerator;

		/// <summary>
		/// Status if data has been loaded.
		/// </summary>
		private bool DataAlreadyLoaded;

		/// <summary>
		/// Status if model update is running.
		/// </summary>
		/// <remarks>
		/// Since the UI has to tive time to react, the model updated request is only executed and the
		/// backup upload is triggered and the reading of the device values is passed to UpdateUi().
		/// </remarks>
		private bool PendingUpdateModelRequest;

		/// <summary>
		/// Builds and binds the view models, translates captions and group texts, fills the choice
		/// lists and only then subscribes to PropertyChanged. Because the handlers are attached
		/// last, the initial Value assignments made during construction do not run them. No device
		/// data is read here; that waits for Activate.
		/// </summary>
		public OutputParameterUi(DtmAccess dtmAccess, bool isOnlineUi) {
			InitialModelState = new InitialModelStateCollection();
			AdditionalPageStates = new AdditionalPageStateCollection();
			ModelCollection = new InitialModelCollection();
			DeviceValues = new DeviceValueCollection();
			InitializeComponent();
			TextResources = dtmAccess.TextResources;
			DtmAccess = dtmAccess;
			AdditionalPageStates.IsOnline = isOnlineUi;
			DtmAccess.UpdateUi += DtmAccessUpdateUi;
			// Starting at "mA" makes UpdateChoiceCollections below pick the current ranges and
			// current error actions until device data is loaded.
			ModelCollection.OutputTypeViewModel = new ComboBoxControlViewModel
			{
				Label = TextResources.TranslateText("analogOutputType"),
				Tag = "analogOutputType",
				Value = "mA"
			};
			this.fdtListboxOutputType.AttachViewModelElement(ModelCollection.OutputTypeViewModel);
			this.fdtListboxOutputType.SetApplicationView(this);
			ModelCollection.ErrorActionViewModel = new ComboBoxControlViewModel
			{
				Label = TextResources.TranslateText("analogOutputAction"),
				Tag = "analogOutputAction"
			};
			this.fdtListboxErrorAction.AttachViewModelElement(ModelCollection.ErrorActionViewModel);
			this.fdtListboxErrorAction.SetApplicationView(this);
			ModelCollection.RangeViewModel = new ComboBoxControlViewModel
			{
				Label = TextResources.TranslateText("analogOutputRange"),
				Tag = "analogOutputRange"
			};
			this.fdtListboxRange.AttachViewModelElement(ModelCollection.RangeViewModel);
			this.fdtListboxRange.SetApplicationView(this);
			// The inverted flag is a bit-enumerated view model with a single enumerator;
			// BitEnumerator is also kept in a field so SetControlTooltips can give it the same
			// tooltip as its container.
			ModelCollection.InvertedViewModel = new BitEnumeratedControlViewModel {
				Tag = "analogOutputUserDefinedInverted"
			};
			BitEnumerator = new BitEnumeratorViewModel
			{
				Label = TextResources.TranslateText("analogOutputUserDefinedInverted"),
				Value = 0L
			};
			ModelCollection.InvertedViewModel.SetBitEnumerators(new List<BitEnumeratorViewModel>
			{
				BitEnumerator
			});
			this.checkBoxInverted.SetApplicationView(new InvertedCheckBoxApplicationView(toolTipController));
			this.checkBoxInverted.AttachViewModelElement(ModelCollection.InvertedViewModel);
			ModelCollection.UserDefinedHighViewModel = new TextControlViewModel
			{
				Label = TextResources.TranslateText("analogOutputUserDefinedHigh"),
				Tag = "analogOutputUserDefinedHigh"
			};
			this.fdtTextUserDefinedHigh.AttachViewModelElement(ModelCollection.UserDefinedHighViewModel);
			this.fdtTextUserDefinedHigh.SetApplicationView(this);
			ModelCollection.UserDefinedLowViewModel = new TextControlViewModel
			{
				Label = TextResources.TranslateText("analogOutputUserDefinedLow"),
				Tag = "analogOutputUserDefinedLow"
			};
			this.fdtTextUserDefinedLow.AttachViewModelElement(ModelCollection.UserDefinedLowViewModel);
			this.fdtTextUserDefinedLow.SetApplicationView(this);
			gbErrorAction.Text = TextResources.TranslateText("UI_GROUP_BOX_ANALOG_OUTPUT_ACTION_ON_ERROR");
			gbOutputType.Text = TextResources.TranslateText("UI_GROUP_BOX_ANALOG_OUTPUT_TYPE");
			gbRange.Text = TextResources.TranslateText("UI_GROUP_BOX_ANALOG_OUTPUT_RANGE");
			gbTerminalConnections.Text = TextResources.TranslateText("UI_GROUP_BOX_ANALOG_OUTPUT_TERMINAL_CONNECTIONS");
			gbUserDefinedRange.Text = TextResources.TranslateText("UI_GROUP_BOX_ANALOG_OUTPUT_USER_DEFINED_RANGE");
			GlobalVoltageUnit = TextResources.TranslateText("analogOutputVolt");
			GlobalCurrentUnit = TextResources.TranslateText("analogOutputAmpere");
			VoltageHoldLastValidAo = TextResources.TranslateText("analogOutputVoltageHoldLastValidAO");
			VoltageDownscale00000 = TextResources.TranslateText("analogOutputVoltageDownscale00000");
			VoltageDownscale00500 = TextResources.TranslateText("analogOutputVoltageDownscale00500");
			VoltageUpscale05500 = TextResources.TranslateText("analogOutputVoltageUpscale05500");
			VoltageUpscale11000 = TextResources.TranslateText("analogOutputVoltageUpscale11000");
			CurrentHoldLastValidAo = TextResources.TranslateText("analogOutputCurrentHoldLastValidAO");
			CurrentDownscale00000 = TextResources.TranslateText("analogOutputCurrentDownscale00000");
			CurrentDownscale03500 = TextResources.TranslateText("analogOutputCurrentDownscale03500");
			CurrentUpscale23000 = TextResources.TranslateText("analogOutputCurrentUpscale23000");
			// Order matters: the range lists must exist before UpdateChoiceCollections assigns one
			// of them, and the action list built there reads the current type and range.
			InitializeAnalogOutputType();
			InitializeRangeChoices();
			InitializeActionOnErrorChoices();
			SetControlTooltips();
			// Runs with the initial "mA" type, so the page starts with the current ranges, the
			// user-defined current range, current units and the current terminal picture.
			UpdateChoiceCollections();
			// Subscriptions come last so the setup assignments above neither mark anything
			// modified nor recompute PageState before any data is read.
			ModelCollection.ErrorActionViewModel.PropertyChanged += ErrorActionPropertyChanged;
			ModelCollection.RangeViewModel.PropertyChanged += RangePropertyChanged;
			ModelCollection.OutputTypeViewModel.PropertyChanged += OutputTypePropertyChanged;
			ModelCollection.InvertedViewModel.BitEnumerators[0].PropertyChanged += InvertedPropertyChanged;
			ModelCollection.UserDefinedHighViewModel.PropertyChanged += HighPropertyChanged;
			ModelCollection.UserDefinedLowViewModel.PropertyChanged += LowPropertyChanged;
		}

		/// <summary>
		/// Reacts only to BitSet, and unlike the other handlers does not wait for a completed read.
		/// Modified compares the bit with the loaded baseline, and Value is mirrored as 1 or 0 so
		/// the enumerator's numeric value follows the check box.
		/// </summary>
		private void InvertedPropertyChanged(object sender, PropertyChangedEventArgs args) {
			if (args.PropertyName == "BitSet") {
				ModelCollection.InvertedViewModel.Modified = !ModelCollection.InvertedViewModel.BitEnumerators[0].BitSet.Equals(InitialModelState.Inverted);
				ModelCollection.InvertedViewModel.BitEnumerators[0].Value = (ModelCollection.InvertedViewModel.BitEnumerators[0].BitSet ? 1 : 0);
				UpdateGlobalPageState();
			}
		}

		/// <summary>
		/// A type change swaps the range list, selects the user-defined range of the new type and
		/// rebuilds the action choices via UpdateChoiceCollections; those assignments can fire
		/// their own handlers before Modified is computed here.
		/// </summary>
		private void OutputTypePropertyChanged(object sender, PropertyChangedEventArgs args) {
			if (args.PropertyName == "Value") {
				UpdateChoiceCollections();
				// While loading (IsUpdated false) or after a failed read (IsRead false), an
				// assignment is not treated as a user change, so Modified stays false.
				if (AdditionalPageStates.IsRead && AdditionalPageStates.IsUpdated) {
					ModelCollection.OutputTypeViewModel.Modified = (ModelCollection.OutputTypeViewModel.Value != InitialModelState.OutputType);
				} else {
					ModelCollection.OutputTypeViewModel.Modified = false;
				}
				UpdateGlobalPageState();
			}
		}

		/// <summary>
		/// Switching to "V" or "mA" selects that type's range list, defaults to its user-defined
		/// range, sets every unit and shows the matching terminal picture. Any other value leaves
		/// ranges, units and picture as they were; the action list is still rebuilt and then treats
		/// the type as current.
		/// </summary>
		private void UpdateChoiceCollections() {
			if (ModelCollection.OutputTypeViewModel.Value == "V") {
				ModelCollection.RangeViewModel.SetChoices(VoltageRanges);
				ModelCollection.RangeViewModel.Value = RangeValue.UserDefinedVoltageRange.ToString("G");
				SetUnit(true);
				PicBoxTerminalsOutput.Image = Resources.Terminal_Ground_Output_Voltage;
			} else if (ModelCollection.OutputTypeViewModel.Value == "mA") {
				ModelCollection.RangeViewModel.SetChoices(CurrentRanges);
				ModelCollection.RangeViewModel.Value = RangeValue.UserDefinedCurrentRange.ToString("G");
				SetUnit(false);
				PicBoxTerminalsOutput.Image = Resources.Terminal_Ground_Output_Current;
			}
			// Called last so the action choices follow the type and range just set.
			InitializeActionOnErrorChoices();
		}

		/// <summary>
		/// Builds the fail-safe choices for the current type and range. The voltage list always
		/// starts with hold and downscale, adds upscale 05500 for the 0 to 5 and 1 to 5 ranges, adds
		/// downscale 00500 and upscale 11000 for 2 to 10, and adds upscale 11000 for 0 to 10 and
		/// user-defined. The current list always offers hold, downscale 00000 and upscale 23000,
		/// and adds downscale 03500 only for 4 to 20.
		/// </summary>
		private List<ChoiceViewModel> BuildErrorActionChoiceCollection() {
			List<ChoiceViewModel> res = new List<ChoiceViewModel>();
			// Holds a RangeValue name, such as "VoltageRange2To10", which the checks below compare
			// against.
			var selectedRangeInedx = ModelCollection.RangeViewModel.Value;
			if (ModelCollection.OutputTypeViewModel.Value == "V") {
				ChoiceViewModel holdLastValidAo = new ChoiceViewModel {
					Tag = VoltageHoldLastValidAoValue,
					Caption = VoltageHoldLastValidAo
				};
				res.Add(holdLastValidAo);
				ChoiceViewModel Downscale00000 = new ChoiceViewModel {
					Tag = VoltageDownscale00000Value,
					Caption = VoltageDownscale00000
				};
				res.Add(Downscale00000);
				// Worked example: type "V" with range "VoltageRange2To10" gives hold, downscale
				// 00000, downscale 00500 and upscale 11000, with tags "0", "1", "2" and "4".
				if (selectedRangeInedx == RangeValue.VoltageRange0To5.ToString("G") || selectedRangeInedx == RangeValue.VoltageRange1To5.ToString("G")) {
					ChoiceViewModel Upscale05500 = new ChoiceViewModel {
						Tag = VoltageUpscale05500Value,
						Caption = VoltageUpscale05500
					};
					res.Add(Upscale05500);
				}
				if (selectedRangeInedx == RangeValue.VoltageRange2To10.ToString("G")) {
					ChoiceViewModel Downscale00500 = new ChoiceViewModel {
						Tag = VoltageDownscale00500Value,
						Caption = VoltageDownscale00500
					};
					res.Add(Downscale00500);
					ChoiceViewModel Upscale11000 = new ChoiceViewModel {
						Tag = VoltageUpscale11000Value,
						Caption = VoltageUpscale11000
					};
					res.Add(Upscale11000);
				}
				if (selectedRangeInedx == RangeValue.VoltageRange0To10.ToString("G") || selectedRangeInedx == RangeValue.UserDefinedVoltageRange.ToString("G")) {
					ChoiceViewModel Upscale11000 = new ChoiceViewModel {
						Tag = VoltageUpscale11000Value,
						Caption = VoltageUpscale11000
					};
					res.Add(Upscale11000);
				}
			} else {
				ChoiceViewModel holdLastValidAo = new ChoiceViewModel {
					Tag = CurrentHoldLastValidAoValue,
					Caption = CurrentHoldLastValidAo
				};
				res.Add(holdLastValidAo);
				ChoiceViewModel Downscale00000 = new ChoiceViewModel {
					Tag = CurrentDownscale00000Value,
					Caption = CurrentDownscale00000
				};
				res.Add(Downscale00000);
				if (selectedRangeInedx == RangeValue.CurrentRange4To20.ToString("G")) {
					ChoiceViewModel Downscale03500 = new ChoiceViewModel {
						Tag = CurrentDownscale03500Value,
						Caption = CurrentDownscale03500
					};
					res.Add(Downscale03500);
				}
				ChoiceViewModel Upscale23000 = new ChoiceViewModel {
					Tag = CurrentUpscale23000Value,
					Caption = CurrentUpscale23000
				};
				res.Add(Upscale23000);
			}
			return res;
		}

		/// <summary>
		/// User-defined ranges unlock the low and high boxes, while fixed ranges write their bounds
		/// into them and lock them. Writing those bounds runs LowPropertyChanged and
		/// HighPropertyChanged, and that is how a fixed range reaches the device:
		/// WriteConfigurationToModel sends only low and high, never the range itself.
		/// </summary>
		private void RangePropertyChanged(object sender, PropertyChangedEventArgs args) {
			if (args.PropertyName == "Value") {
				if (ModelCollection.RangeViewModel.Value == RangeValue.UserDefinedVoltageRange.ToString("G") || ModelCollection.RangeViewModel.Value == RangeValue.UserDefinedCurrentRange.ToString("G")) {
					ModelCollection.UserDefinedLowViewModel.Enabled = true;
					ModelCollection.UserDefinedHighViewModel.Enabled = true;
				} else {
					// Enum.Parse needs a RangeValue name here; for example "CurrentRange4To20"
					// sets low to 4 and high to 20, each formatted with FLOAT_X.
					switch ((RangeValue)Enum.Parse(typeof(RangeValue), ModelCollection.RangeViewModel.Value)) {
					case RangeValue.VoltageRange0To10:
						ModelCollection.UserDefinedLowViewModel.Value = Helper.DoubleToString(0.0, FormatId.FLOAT_X);
						ModelCollection.UserDefinedHighViewModel.Value = Helper.DoubleToString(10.0, FormatId.FLOAT_X);
						break;
					case RangeValue.VoltageRange2To10:
						ModelCollection.UserDefinedLowViewModel.Value = Helper.DoubleToString(2.0, FormatId.FLOAT_X);
						ModelCollection.UserDefinedHighViewModel.Value = Helper.DoubleToString(10.0, FormatId.FLOAT_X);
						break;
					case RangeValue.VoltageRange0To5:
						ModelCollection.UserDefinedLowViewModel.Value = Helper.DoubleToString(0.0, FormatId.FLOAT_X);
						ModelCollection.UserDefinedHighViewModel.Value = Helper.DoubleToString(5.0, FormatId.FLOAT_X);
						break;
					case RangeValue.VoltageRange1To5:
						ModelCollection.UserDefinedLowViewModel.Value = Helper.DoubleToString(1.0, FormatId.FLOAT_X);
						ModelCollection.UserDefinedHighViewModel.Value = Helper.DoubleToString(5.0, FormatId.FLOAT_X);
						break;
					case RangeValue.CurrentRange0To20:
						ModelCollection.UserDefinedLowViewModel.Value = Helper.DoubleToString(0.0, FormatId.FLOAT_X);
						ModelCollection.UserDefinedHighViewModel.Value = Helper.DoubleToString(20.0, FormatId.FLOAT_X);
						break;
					case RangeValue.CurrentRange4To20:
						ModelCollection.UserDefinedLowViewModel.Value = Helper.DoubleToString(4.0, FormatId.FLOAT_X);
						ModelCollection.UserDefinedHighViewModel.Value = Helper.DoubleToString(20.0, FormatId.FLOAT_X);
						break;
					}
					ModelCollection.UserDefinedLowViewModel.Enabled = false;
					ModelCollection.UserDefinedHighViewModel.Enabled = false;
				}
				if (AdditionalPageStates.IsRead && AdditionalPageStates.IsUpdated) {
					ModelCollection.RangeViewModel.Modified = (ModelCollection.RangeViewModel.Value != InitialModelState.Range);
				} else {
					ModelCollection.RangeViewModel.Modified = false;
				}
				// Rebuilding the action list also selects hold ("0"), so every range change drops
				// the previously selected action.
				InitializeActionOnErrorChoices();
				UpdateGlobalPageState();
			}
		}

		/// <summary>
		/// Marks the low bound modified when its text differs from the baseline and then rewrites
		/// parseable input in FLOAT_X form, so it matches the layout of the baseline. That rewrite
		/// can raise PropertyChanged again and re-enter this handler with the normalized text.
		/// </summary>
		private void LowPropertyChanged(object sender, PropertyChangedEventArgs args) {
			if (args.PropertyName == "Value") {
				if (AdditionalPageStates.IsRead && AdditionalPageStates.IsUpdated) {
					if (ModelCollection.UserDefinedLowViewModel.Value != InitialModelState.UserdefinedLow) {
						ModelCollection.UserDefinedLowViewModel.Modified = true;
						double value;
						// Parsing uses Helper.CurrentCulture, the same culture
						// CheckLowHighConditions and WriteConfigurationToModel use, so typed
						// decimal separators must follow it.
						if (double.TryParse(ModelCollection.UserDefinedLowViewModel.Value, NumberStyles.Float, Helper.CurrentCulture, out value)) {
							ModelCollection.UserDefinedLowViewModel.Value = Helper.DoubleToString(value, FormatId.FLOAT_X);
						}
					} else {
						ModelCollection.UserDefinedLowViewModel.Modified = false;
					}
				} else {
					ModelCollection.UserDefinedLowViewModel.Modified = false;
				}
				UpdateGlobalPageState();
			}
		}

		/// <summary>
		/// Same rules as LowPropertyChanged, applied to the high bound.
		/// </summary>
		private void HighPropertyChanged(object sender, PropertyChangedEventArgs args) {
			if (args.PropertyName == "Value") {
				if (AdditionalPageStates.IsRead && AdditionalPageStates.IsUpdated) {
					if (ModelCollection.UserDefinedHighViewModel.Value != InitialModelState.UserdefinedHigh) {
						ModelCollection.UserDefinedHighViewModel.Modified = true;
						double value;
						if (double.TryParse(ModelCollection.UserDefinedHighViewModel.Value, NumberStyles.Float, Helper.CurrentCulture, out value)) {
							ModelCollection.UserDefinedHighViewModel.Value = Helper.DoubleToString(value, FormatId.FLOAT_X);
						}
					} else {
						ModelCollection.UserDefinedHighViewModel.Modified = false;
					}
				} else {
					ModelCollection.UserDefinedHighViewModel.Modified = false;
				}
				UpdateGlobalPageState();
			}
		}

		/// <summary>
		/// Action tags are compared as text against the baseline tag that SelectAction or the last
		/// write set.
		/// </summary>
		private void ErrorActionPropertyChanged(object sender, PropertyChangedEventArgs args) {
			if (args.PropertyName == "Value") {
				if (AdditionalPageStates.IsRead && AdditionalPageStates.IsUpdated) {
					ModelCollection.ErrorActionViewModel.Modified = (ModelCollection.ErrorActionViewModel.Value != InitialModelState.Action);
				} else {
					ModelCollection.ErrorActionViewModel.Modified = false;
				}
				UpdateGlobalPageState();
			}
		}

		/// <summary>
		/// Validates the low and high texts and stores the outcome in their Valid and
		/// ValidatorError. Both must parse, low must be below high, and both must lie in 0 to 10
		/// for "V" or 0 to 20 otherwise. Examples: "V" with low 2 and high 12 makes only high
		/// invalid with the out-of-range text; low 5 and high 3 makes both invalid with the
		/// low-smaller-than-high text; low "abc" marks only low as unparseable.
		/// </summary>
		private void CheckLowHighConditions() {
			double low;
			double high;
			string errorMessageHigh = string.Empty;
			string errorMessageLow = string.Empty;
			bool isParsedLow = double.TryParse(ModelCollection.UserDefinedLowViewModel.Value, NumberStyles.Float, Helper.CurrentCulture, out low);
			bool isParsedHigh = double.TryParse(ModelCollection.UserDefinedHighViewModel.Value, NumberStyles.Float, Helper.CurrentCulture, out high);
			// From here on the isParsed flags carry the validity result, not just the parse
			// result.
			if (isParsedLow && isParsedHigh) {
				isParsedLow = low < high;
				isParsedHigh = low < high;
				if (low < high) {
					if (ModelCollection.OutputTypeViewModel.Value == "V") {
						isParsedLow = 0.0 <= low && low <= 10.0;
						isParsedHigh = 0.0 <= high && high <= 10.0;
						if (!isParsedLow) {
							errorMessageLow = TextResources.TranslateText("TOOLTIP_OUTPUT_UI_VALIDATIONMESSAGE_OUT_OF_RANGE");
						}
						if (!isParsedHigh) {
							errorMessageHigh = TextResources.TranslateText("TOOLTIP_OUTPUT_UI_VALIDATIONMESSAGE_OUT_OF_RANGE");
						}
					} else {
						isParsedLow = 0.0 <= low && low <= 20.0;
						isParsedHigh = 0.0 <= high && high <= 20.0;
						if (!isParsedLow) {
							errorMessageLow = TextResources.TranslateText("TOOLTIP_OUTPUT_UI_VALIDATIONMESSAGE_OUT_OF_RANGE");
						}
						if (!isParsedHigh) {
							errorMessageHigh = TextResources.TranslateText("TOOLTIP_OUTPUT_UI_VALIDATIONMESSAGE_OUT_OF_RANGE");
						}
					}
				} else {
					errorMessageLow = TextResources.TranslateText("TOOLTIP_OUTPUT_UI_VALIDATIONMESSAGE_LOW_SMALLER_HIGH");
					errorMessageHigh = TextResources.TranslateText("TOOLTIP_OUTPUT_UI_VALIDATIONMESSAGE_LOW_SMALLER_HIGH");
				}
			} else {
				if (!isParsedLow) {
					errorMessageLow = TextResources.TranslateText("TOOLTIP_OUTPUT_UI_VALIDATIONMESSAGE_CANNOT_BE_PARSED");
				}
				if (!isParsedHigh) {
					errorMessageHigh = TextResources.TranslateText("TOOLTIP_OUTPUT_UI_VALIDATIONMESSAGE_CANNOT_BE_PARSED");
				}
			}
			// ValidatorError is written only for a failing bound; Valid is the flag that
			// IsContentValid and therefore the page state rely on.
			ModelCollection.UserDefinedLowViewModel.Valid = isParsedLow;
			ModelCollection.UserDefinedHighViewModel.Valid = isParsedHigh;
			if (!isParsedLow) {
				ModelCollection.UserDefinedLowViewModel.ValidatorError = errorMessageLow;
			}
			if (!isParsedHigh) {
				ModelCollection.UserDefinedHighViewModel.ValidatorError = errorMessageHigh;
			}
			// The inverted check box is usable only while both bounds are valid.
			ModelCollection.InvertedViewModel.Enabled = isParsedLow && isParsedHigh;
		}

		/// <summary>
		/// Raised by the PageState setter, and only when the state actually changes.
		/// </summary>
		public event EventHandler<EventArgs> PageStateChanged;

		public string NavigationText {
			get {
				if (AdditionalPageStates.IsOnline) {
					return TextResources.TranslateText("UI_TEXT_NAVIGATION_AREA_PARAMS_ONLINE_OUTPUT");
				}
				return TextResources.TranslateText("UI_TEXT_NAVIGATION_AREA_PARAMS_OFFLINE_OUTPUT");
			}
		}

		public UserControl Control {
			get {
				return this;
			}
		}

		public ParameterState PageState {
			get {
				return InternalPageState;
			}
			private set {
				ParameterState oldValue = InternalPageState;
				InternalPageState = value;
				EventHandler<EventArgs> handler = PageStateChanged;
				// Comparing with the old value keeps repeated assignments of the same state from
				// raising the event.
				if (oldValue != value && handler != null) {
					handler(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Enables or disables the controls themselves; the view models' Enabled flags, which the
		/// range logic sets, are left alone.
		/// </summary>
		public void EnableView(bool enable) {
			this.fdtListboxOutputType.Enabled = enable;
			this.fdtListboxRange.Enabled = enable;
			this.fdtListboxErrorAction.Enabled = enable;
			this.fdtTextUserDefinedHigh.Enabled = enable;
			this.fdtTextUserDefinedLow.Enabled = enable;
			this.checkBoxInverted.Enabled = enable;
		}

		/// <summary>
		/// Loads only the first time or after DtmAccessUpdateUi clears DataAlreadyLoaded; other
		/// activations keep the values already shown.
		/// </summary>
		public void Activate() {
			if (!DataAlreadyLoaded) {
				DataAlreadyLoaded = true;
				ReloadData();
			}
		}

		public void Deactivate() {
		}

		public void ApplyChanges() {
			WriteConfigurationToModel();
		}

		/// <summary>
		/// Chooses between two load paths. When the DTM reports online and this is the online page,
		/// it requests an internal-model update and leaves reading to DtmAccessUpdateUi once the
		/// answer arrives; in every other case, including an offline page on an online DTM or a
		/// null result from IsDtmOnline, it reads at once. Nothing happens when DtmCore is not an
		/// IDTMBaseServices.
		/// </summary>
		public void ReloadData() {
			IDTMBaseServices dtmRootSettings = DtmAccess.DtmCore as IDTMBaseServices;
			if (dtmRootSettings != null) {
				bool? isOnline = Helper.IsDtmOnline(dtmRootSettings.GetDTMInfo());
				if (isOnline.HasValue && isOnline.Value && AdditionalPageStates.IsOnline) {
					PendingUpdateModelRequest = true;
					DtmAccess.DtmParameters.UpdateModelRequest(ACT20CInterfacesLib.ERequestType.REQUEST_UPDATE_INTERNAL_MODEL);
				} else {
					ReadAndUpdate();
				}
			}
		}

		/// <summary>
		/// Reading must come first because UpateAnalogOutputValues builds the display from
		/// DeviceValues, and the page state is recomputed last from the freshly loaded values.
		/// </summary>
		private void ReadAndUpdate() {
			ReadAnalogOutputValues();
			UpateAnalogOutputValues();
			UpdateGlobalPageState();
		}

		/// <summary>
		/// This page's own controls keep their default label width, unlike the inverted check box.
		/// </summary>
		public int GetLabelWidth(int defaultWidth) {
			return defaultWidth;
		}

		public void SetTooltip(Control control, string caption) {
			toolTipController.SetToolTip(control, caption);
		}

		/// <summary>
		/// Handles three kinds of UpdateUi notification. Reason 5001 answers the model update
		/// started by ReloadData: "Success" in any letter case makes the view models available and
		/// reads, anything else marks them unavailable and keeps the request pending. Reasons 8000
		/// and 8002 with "Success" reload the online page at once. A DTM status change that
		/// disagrees with this page's online mode only clears DataAlreadyLoaded so the next
		/// Activate reloads.
		/// </summary>
		private void DtmAccessUpdateUi(object sender, Act20cParameterUI.FdtActiveX.UpdateUiEventArgs args) {
			if (PendingUpdateModelRequest && args.UpdateUiArgs.Reason == 5001) {
				if (String.Compare(args.UpdateUiArgs.Details.ToString(), "Success", StringComparison.OrdinalIgnoreCase) == 0) {
					UpdateAvailability(true);
					PendingUpdateModelRequest = false;
					ReadAndUpdate();
				} else {
					UpdateAvailability(false);
				}
			}
			if (args.UpdateUiArgs.Reason == 8000 || args.UpdateUiArgs.Reason == 8002) {
				// Details is cast to string, so details of any other type never match, and the
				// comparison is case-sensitive.
				if (AdditionalPageStates.IsOnline && args.UpdateUiArgs.Details as string == "Success") {
					DataAlreadyLoaded = false;
					ReloadData();
				}
			}
			if (args.UpdateUiArgs.Reason == Constants.UpdateReason.DtmStatusChanged) {
				bool? isOnline = Helper.IsDtmOnline(args.UpdateUiArgs.Details.ToString());
				if (isOnline.HasValue) {
					if (AdditionalPageStates.IsOnline != isOnline.Value) {
						DataAlreadyLoaded = false;
					}
				}
			}
		}

		/// <summary>
		/// Reads all seven analog-output parameters into DeviceValues. IsRead is cleared first and
		/// set again only when every read succeeds; a failed read does not stop the remaining
		/// reads.
		/// </summary>
		private void ReadAnalogOutputValues() {
			AdditionalPageStates.IsRead = false;
			bool anyFailed = false;
			int param;
			var outputTypeState = TryGetParameter(ACT20CInterfacesLib.EViewId.VIEW_ID_ANALOG_OUTPUT, ACT20CInterfacesLib.EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_SELECT_TYPE, out param);
			if (outputTypeState == ParameterState.Neutral) {
				DeviceValues.OutputType = param;
			} else {
				anyFailed = true;
			}
			var userDefinedLowState = TryGetParameter(ACT20CInterfacesLib.EViewId.VIEW_ID_ANALOG_OUTPUT, ACT20CInterfacesLib.EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_DEF_LOW_VAL, out param);
			if (userDefinedLowState == ParameterState.Neutral) {
				DeviceValues.UserdefinedLow = param;
			} else {
				anyFailed = true;
			}
			var userDefinedHighState = TryGetParameter(ACT20CInterfacesLib.EViewId.VIEW_ID_ANALOG_OUTPUT, ACT20CInterfacesLib.EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_DEF_HIGH_VAL, out param);
			if (userDefinedHighState == ParameterState.Neutral) {
				DeviceValues.UserdefinedHigh = param;
			} else {
				anyFailed = true;
			}
			var actionState = TryGetParameter(ACT20CInterfacesLib.EViewId.VIEW_ID_ANALOG_OUTPUT, ACT20CInterfacesLib.EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_FAIL_SAFE_MODE, out param);
			if (actionState == ParameterState.Neutral) {
				DeviceValues.Action = param;
			} else {
				anyFailed = true;
			}
			var actionCurrentState = TryGetParameter(ACT20CInterfacesLib.EViewId.VIEW_ID_ANALOG_OUTPUT, ACT20CInterfacesLib.EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_FAIL_SAFE_VALUE_MA, out param);
			if (actionCurrentState == ParameterState.Neutral) {
				DeviceValues.ActionCurrent = param;
			}  else {
				anyFailed = true;
			}
			var actionVoltageState = TryGetParameter(ACT20CInterfacesLib.EViewId.VIEW_ID_ANALOG_OUTPUT, ACT20CInterfacesLib.EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_FAIL_SAFE_VALUE_V, out param);
			if (actionVoltageState == ParameterState.Neutral) {
				DeviceValues.ActionVoltage = param;
			} else {
				anyFailed = true;
			}
			var invertedState = TryGetParameter(ACT20CInterfacesLib.EViewId.VIEW_ID_ANALOG_OUTPUT, ACT20CInterfacesLib.EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_INVERTED, out param);
			if (invertedState == ParameterState.Neutral) {
				DeviceValues.Inverted = param;
			} else {
				anyFailed = true;
			}
			// anyFailed is set by any parameter that did not read as Valid. In that case the page
			// goes to Updating and IsRead stays false, so later edits are not marked as modified.
			// Values that failed to read keep what DeviceValues held before.
			if (anyFailed) {
				// SetPageState never moves from DynamicValue to Neutral on its own, so this state
				// persists until the user changes a value, a value turns invalid, or a later read
				// succeeds.
				PageState = ParameterState.DynamicValue;
			} else {
				AdditionalPageStates.IsRead = true;
				PageState = ParameterState.Neutral;
			}
		}

		/// <summary>
		/// Turns DeviceValues into view-model values and baselines. IsUpdated is false throughout,
		/// so handlers fired by these assignments leave Modified false. The order matters: the type
		/// assignment can reset the range to user-defined and a range change resets the action to
		/// hold, so the range is selected after the type and the action after the range.
		/// </summary>
		private void UpateAnalogOutputValues() {
			AdditionalPageStates.IsUpdated = false;
			// Device thousandths to display units: 2500 becomes 2.5 formatted with FLOAT_X. The
			// same string becomes both baseline and shown value, so they start out equal.
			InitialModelState.UserdefinedLow = Helper.DoubleToString(DeviceValues.UserdefinedLow / 1000.0, FormatId.FLOAT_X);
			ModelCollection.UserDefinedLowViewModel.Value = InitialModelState.UserdefinedLow;
			InitialModelState.UserdefinedHigh = Helper.DoubleToString(DeviceValues.UserdefinedHigh / 1000.0, FormatId.FLOAT_X);
			ModelCollection.UserDefinedHighViewModel.Value = InitialModelState.UserdefinedHigh;
			// An output type other than voltage or current leaves InitialModelState.OutputType at
			// its previous value and the range list unchanged.
			if (DeviceValues.OutputType == (int)ACT20CInterfacesLib.EAnalogOutputType.AOT_VOLTAGE) {
				InitialModelState.OutputType = "V";
				SetUnit(true);
				ModelCollection.RangeViewModel.SetChoices(VoltageRanges);
			} else if (DeviceValues.OutputType == (int)ACT20CInterfacesLib.EAnalogOutputType.AOT_CURRENT) {
				InitialModelState.OutputType = "mA";
				SetUnit(false);
				ModelCollection.RangeViewModel.SetChoices(CurrentRanges);
			}
			ModelCollection.OutputTypeViewModel.Value = InitialModelState.OutputType;
			SelectRangeFromDeviceValues();
			SelectAction();
			// Only bit 0 of the device value is the inverted flag; for example 3 reads as inverted
			// and 2 does not.
			if ((DeviceValues.Inverted & 1) != 0) {
				ModelCollection.InvertedViewModel.BitEnumerators[0].BitSet = true;
				ModelCollection.InvertedViewModel.BitEnumerators[0].Value = 1L;
				InitialModelState.Inverted = true;
			} else {
				ModelCollection.InvertedViewModel.BitEnumerators[0].BitSet = false;
				ModelCollection.InvertedViewModel.BitEnumerators[0].Value = 0L;
				InitialModelState.Inverted = false;
			}
			// Setting BitSet above runs InvertedPropertyChanged, which compares with the previous
			// baseline; resetting Modified here clears whatever that produced.
			ModelCollection.InvertedViewModel.Modified = false;
			AdditionalPageStates.IsUpdated = true;
		}

		/// <summary>
		/// Reads one parameter description in the page's online or offline mode and parses its
		/// value as an integer. Returns Neutral with the value on success; a COMException or text
		/// that is not a plain integer returns DynamicValue with value 0. Only leading and trailing
		/// white space is allowed, so "-5" or "4.0" fails. Other exception types are not caught
		/// here.
		/// </summary>
		private ParameterState TryGetParameter(ACT20CInterfacesLib.EViewId viewId , ACT20CInterfacesLib.EParameterIdentifier parameterId, out int value) {
			value = 0;
			// Convert.ToUInt16 turns the flag into 1 for online and 0 for offline.
			uint online = Convert.ToUInt16(AdditionalPageStates.IsOnline);
			try {
				var paramInfo = DtmAccess.DtmParameters.GetParameterDescription(online, viewId, parameterId);
				DtmIntegration.XmlEntities.XmlEntityDeserializer deviceDescriptionParser = new DtmIntegration.XmlEntities.XmlEntityDeserializer();
				var controlElement = deviceDescriptionParser.ReadControlDataInfo(paramInfo);
				if (Int32.TryParse(controlElement.Value, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out value)) {
					return ParameterState.Neutral;
				}
			}
			catch (System.Runtime.InteropServices.COMException) {
			}
			return ParameterState.DynamicValue;
		}

		/// <summary>
		/// Gives every view model, the inverted flag included, the volt or ampere caption.
		/// </summary>
		private void SetUnit(bool isVoltage) {
			if (isVoltage) {
				ModelCollection.RangeViewModel.Unit = GlobalVoltageUnit;
				ModelCollection.ErrorActionViewModel.Unit = GlobalVoltageUnit;
				ModelCollection.InvertedViewModel.Unit = GlobalVoltageUnit;
				ModelCollection.UserDefinedHighViewModel.Unit = GlobalVoltageUnit;
				ModelCollection.UserDefinedLowViewModel.Unit = GlobalVoltageUnit;
			} else {
				ModelCollection.RangeViewModel.Unit = GlobalCurrentUnit;
				ModelCollection.ErrorActionViewModel.Unit = GlobalCurrentUnit;
				ModelCollection.InvertedViewModel.Unit = GlobalCurrentUnit;
				ModelCollection.UserDefinedHighViewModel.Unit = GlobalCurrentUnit;
				ModelCollection.UserDefinedLowViewModel.Unit = GlobalCurrentUnit;
			}
		}

		/// <summary>
		/// Switches all six view models between usable and read-only. Marking them unavailable also
		/// forces DynamicValue; making them available leaves the page state to the read that
		/// follows.
		/// </summary>
		private void UpdateAvailability(bool isAvailable) {
			ModelCollection.OutputTypeViewModel.Available = isAvailable;
			ModelCollection.OutputTypeViewModel.ReadOnly = !isAvailable;
			ModelCollection.RangeViewModel.Available = isAvailable;
			ModelCollection.RangeViewModel.ReadOnly = !isAvailable;
			ModelCollection.ErrorActionViewModel.Available = isAvailable;
			ModelCollection.ErrorActionViewModel.ReadOnly = !isAvailable;
			ModelCollection.InvertedViewModel.Available = isAvailable;
			ModelCollection.InvertedViewModel.ReadOnly = !isAvailable;
			ModelCollection.UserDefinedHighViewModel.Available = isAvailable;
			ModelCollection.UserDefinedHighViewModel.ReadOnly = !isAvailable;
			ModelCollection.UserDefinedLowViewModel.Available = isAvailable;
			ModelCollection.UserDefinedLowViewModel.ReadOnly = !isAvailable;
			if (!isAvailable) {
				PageState = ParameterState.DynamicValue;
			}
		}

		/// <summary>
		/// The range chosen from the device becomes the range baseline.
		/// </summary>
		private void SelectRangeFromDeviceValues() {
			SelectRange(DeviceValues.UserdefinedLow, DeviceValues.UserdefinedHigh, DeviceValues.OutputType);
			InitialModelState.Range = ModelCollection.RangeViewModel.Value;
		}

		/// <summary>
		/// Maps raw device bounds to a range: voltage 0/10000, 2000/10000, 0/5000 and 1000/5000
		/// select the four fixed voltage ranges, and current 0/20000 and 4000/20000 the two fixed
		/// current ranges. Any other pair, such as voltage 500/9000, selects the user-defined range
		/// and unlocks the low and high boxes. The boxes are locked first, so every other outcome,
		/// including an unknown unit, leaves them locked.
		/// </summary>
		private void SelectRange(int lowValue, int highValue, int unit) {
			ModelCollection.UserDefinedLowViewModel.Enabled = false;
			ModelCollection.UserDefinedHighViewModel.Enabled = false;
			if (unit == (int)ACT20CInterfacesLib.EAnalogOutputType.AOT_VOLTAGE) {
				if (lowValue == 0 && highValue == 10000) {
					ModelCollection.RangeViewModel.Value = RangeValue.VoltageRange0To10.ToString("G");
				} else if (lowValue == 2000 && highValue == 10000) {
					ModelCollection.RangeViewModel.Value = RangeValue.VoltageRange2To10.ToString("G");
				} else if (lowValue == 0 && highValue == 5000) {
					ModelCollection.RangeViewModel.Value = RangeValue.VoltageRange0To5.ToString("G");
				} else if (lowValue == 1000 && highValue == 5000) {
					ModelCollection.RangeViewModel.Value = RangeValue.VoltageRange1To5.ToString("G");
				} else {
					ModelCollection.RangeViewModel.Value = RangeValue.UserDefinedVoltageRange.ToString("G");
					ModelCollection.UserDefinedLowViewModel.Enabled = true;
					ModelCollection.UserDefinedHighViewModel.Enabled = true;
				}
			} else if (unit == (int)ACT20CInterfacesLib.EAnalogOutputType.AOT_CURRENT) {
				if (lowValue == 0 && highValue == 20000) {
					ModelCollection.RangeViewModel.Value = RangeValue.CurrentRange0To20.ToString("G");
				} else if (lowValue == 4000 && highValue == 20000) {
					ModelCollection.RangeViewModel.Value = RangeValue.CurrentRange4To20.ToString("G");
				} else {
					ModelCollection.RangeViewModel.Value = RangeValue.UserDefinedCurrentRange.ToString("G");
					ModelCollection.UserDefinedLowViewModel.Enabled = true;
					ModelCollection.UserDefinedHighViewModel.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Derives the action tag from the device. Hold mode gives "0"; otherwise the fail-safe
		/// value for the current type gives "1" to "4" for voltage or "1", "2" or "4" for current,
		/// and an unmatched value falls back to "0". The result becomes both baseline and
		/// selection.
		/// </summary>
		private void SelectAction() {
			if (DeviceValues.Action == (int)ACT20CInterfacesLib.EAnalogOutputFailsafeModeType.AOFMT_HOLD_LAST_VALID) {
				InitialModelState.Action = "0";
			} else {
				// The type comes from the view model, which UpateAnalogOutputValues has already
				// set from the device.
				if (ModelCollection.OutputTypeViewModel.Value == "V") {
					if (DeviceValues.ActionVoltage == (int)ACT20CInterfacesLib.EAnalogOutputFailsafeValueV.AOFVV_DOWNSCALE_00000) {
						InitialModelState.Action = "1";
					} else if (DeviceValues.ActionVoltage == (int)ACT20CInterfacesLib.EAnalogOutputFailsafeValueV.AOFVV_DOWNSCALE_00500) {
						InitialModelState.Action = "2";
					} else if (DeviceValues.ActionVoltage == (int)ACT20CInterfacesLib.EAnalogOutputFailsafeValueV.AOFVV_UPSCALE_05500) {
						InitialModelState.Action = "3";
					} else if (DeviceValues.ActionVoltage == (int)ACT20CInterfacesLib.EAnalogOutputFailsafeValueV.AOFVV_UPSCALE_11000) {
						InitialModelState.Action = "4";
					} else {
						InitialModelState.Action = "0";
					}
				} else {
					if (DeviceValues.ActionCurrent == (int)ACT20CInterfacesLib.EAnalogOutputFailsafeValueMA.AOFMV_DOWNSCALE_00000) {
						InitialModelState.Action = "1";
					} else if (DeviceValues.ActionCurrent == (int)ACT20CInterfacesLib.EAnalogOutputFailsafeValueMA.AOFMV_DOWNSCALE_03500) {
						InitialModelState.Action = "2";
					} else if (DeviceValues.ActionCurrent == (int)ACT20CInterfacesLib.EAnalogOutputFailsafeValueMA.AOFMV_UPSCALE_23000) {
						InitialModelState.Action = "4";
					} else {
						InitialModelState.Action = "0";
					}
				}
			}
			ModelCollection.ErrorActionViewModel.Value = InitialModelState.Action;
		}

		// Initialize the controls
		private void InitializeAnalogOutputType() {
			// Built once; the current entry comes first with tag "mA", then voltage with tag "V",
			// and these tags are the type values compared throughout the page.
			if (OutputTypeChoices == null) {
				OutputTypeChoices = new List<ChoiceViewModel>();
				var choices = new ChoiceViewModel {
					Caption = TextResources.TranslateText("analogOutputCurrent"),
					Tag = "mA"
				};
				OutputTypeChoices.Add(choices);
				choices = new ChoiceViewModel {
					Caption = TextResources.TranslateText("analogOutputVoltage"),
					Tag = "V"
				};
				OutputTypeChoices.Add(choices);
				ModelCollection.OutputTypeViewModel.SetChoices(OutputTypeChoices);
			}
		}

		/// <summary>
		/// Every call replaces the choices and selects hold, discarding the action the user had
		/// picked.
		/// </summary>
		private void InitializeActionOnErrorChoices() {
			List<ChoiceViewModel> choiceViewModels = BuildErrorActionChoiceCollection();
			ModelCollection.ErrorActionViewModel.SetChoices(choiceViewModels);
			ModelCollection.ErrorActionViewModel.Value = VoltageHoldLastValidAoValue;
		}

		/// <summary>
		/// Both lists are built once; their tags are RangeValue names, and the two user-defined
		/// entries share one caption.
		/// </summary>
		private void InitializeRangeChoices() {
			if (VoltageRanges == null) {
				VoltageRanges = new List<ChoiceViewModel>();
				var v = new ChoiceViewModel {
					Tag = RangeValue.VoltageRange0To10.ToString("G"),
					Caption = TextResources.TranslateText("analogOutputRange_VoltageRange0To10")
				};
				VoltageRanges.Add(v);
				v = new ChoiceViewModel {
					Tag = RangeValue.VoltageRange2To10.ToString("G"),
					Caption = TextResources.TranslateText("analogOutputRange_VoltageRange2To10")
				};
				VoltageRanges.Add(v);
				v = new ChoiceViewModel {
					Tag = RangeValue.VoltageRange0To5.ToString("G"),
					Caption = TextResources.TranslateText("analogOutputRange_VoltageRange0To5")
				};
				VoltageRanges.Add(v);
				v = new ChoiceViewModel {
					Tag = RangeValue.VoltageRange1To5.ToString("G"),
					Caption = TextResources.TranslateText("analogOutputRange_VoltageRange1To5")
				};
				VoltageRanges.Add(v);
				v = new ChoiceViewModel {
					Tag = RangeValue.UserDefinedVoltageRange.ToString("G"),
					Caption = TextResources.TranslateText("analogOutputRange_UserDefinedRange")
				};
				VoltageRanges.Add(v);
			}
			if (CurrentRanges == null) {
				CurrentRanges = new List<ChoiceViewModel>();
				var c = new ChoiceViewModel {
					Tag = RangeValue.CurrentRange0To20.ToString("G"),
					Caption = TextResources.TranslateText("analogOutputRange_CurrentRange0To20")
				};
				CurrentRanges.Add(c);
				c = new ChoiceViewModel {
					Tag = RangeValue.CurrentRange4To20.ToString("G"),
					Caption = TextResources.TranslateText("analogOutputRange_CurrentRange4To20")
				};
				CurrentRanges.Add(c);
				c = new ChoiceViewModel {
					Tag = RangeValue.UserDefinedCurrentRange.ToString("G"),
					Caption = TextResources.TranslateText("analogOutputRange_UserDefinedRange")
				};
				CurrentRanges.Add(c);
			}
		}

		// Model methods
		private void WriteConfigurationToModel() {
			// Writes each modified value in the page's online or offline mode, then makes the
			// written value the new baseline and clears its Modified flag. Nothing is written
			// while either bound's Valid flag is false. The range has no parameter of its own and
			// reaches the device only as low and high.
			if (IsContentValid()) {
				uint online = Convert.ToUInt16(AdditionalPageStates.IsOnline);
				CheckLowHighConditions();
				if (ModelCollection.UserDefinedLowViewModel.Modified) {
					// Display units back to thousandths: "2.5" becomes 2500 and is sent as
					// invariant-culture text.
					var low = (uint)(Convert.ToDouble(ModelCollection.UserDefinedLowViewModel.Value, Helper.CurrentCulture) * 1000);
					DtmAccess.DtmParameters.SetParameterEngineeringValue(online, ACT20CInterfacesLib.EViewId.VIEW_ID_ANALOG_OUTPUT, ACT20CInterfacesLib.EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_DEF_LOW_VAL, low.ToString(CultureInfo.InvariantCulture));
					InitialModelState.UserdefinedLow = ModelCollection.UserDefinedLowViewModel.Value;
					ModelCollection.UserDefinedLowViewModel.Modified = false;
				}
				if (ModelCollection.UserDefinedHighViewModel.Modified) {
					var high = (uint)(Convert.ToDouble(ModelCollection.UserDefinedHighViewModel.Value, Helper.CurrentCulture) * 1000);
					DtmAccess.DtmParameters.SetParameterEngineeringValue(online, ACT20CInterfacesLib.EViewId.VIEW_ID_ANALOG_OUTPUT, ACT20CInterfacesLib.EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_DEF_HIGH_VAL, high.ToString(CultureInfo.InvariantCulture));
					InitialModelState.UserdefinedHigh = ModelCollection.UserDefinedHighViewModel.Value;
					ModelCollection.UserDefinedHighViewModel.Modified = false;
				}
				if (ModelCollection.OutputTypeViewModel.Modified) {
					ACT20CInterfacesLib.EAnalogOutputType outputType = ACT20CInterfacesLib.EAnalogOutputType.AOT_CURRENT; 
					if (ModelCollection.OutputTypeViewModel.Value == "V") {
						outputType = ACT20CInterfacesLib.EAnalogOutputType.AOT_VOLTAGE;
					}
					DtmAccess.DtmParameters.SetParameterEngineeringValue(online, ACT20CInterfacesLib.EViewId.VIEW_ID_ANALOG_OUTPUT, ACT20CInterfacesLib.EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_SELECT_TYPE, ((int)outputType).ToString(CultureInfo.InvariantCulture));
					InitialModelState.OutputType = ModelCollection.OutputTypeViewModel.Value;
					ModelCollection.OutputTypeViewModel.Modified = false;
				}
				// Only bit 0 changes and the other bits come from the last read: device value 6
				// becomes 7 when set, and 7 becomes 6 when cleared.
				if (ModelCollection.InvertedViewModel.Modified) {
					int inverted;
					if (ModelCollection.InvertedViewModel.BitEnumerators[0].BitSet) {
						inverted = (DeviceValues.Inverted | 1);
					} else {
						inverted = (DeviceValues.Inverted & ~1);
					}
					DtmAccess.DtmParameters.SetParameterEngineeringValue(online, ACT20CInterfacesLib.EViewId.VIEW_ID_ANALOG_OUTPUT, ACT20CInterfacesLib.EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_INVERTED, inverted.ToString(CultureInfo.InvariantCulture));
					InitialModelState.Inverted = ModelCollection.InvertedViewModel.BitEnumerators[0].BitSet;
					ModelCollection.InvertedViewModel.Modified = false;
				}
				if (ModelCollection.ErrorActionViewModel.Modified) {
					// Hold writes only the fail-safe mode; any other tag writes the custom mode
					// followed by a fail-safe value.
					if (ModelCollection.ErrorActionViewModel.Value == VoltageHoldLastValidAoValue || ModelCollection.ErrorActionViewModel.Value == CurrentHoldLastValidAoValue) {
						DtmAccess.DtmParameters.SetParameterEngineeringValue(online, ACT20CInterfacesLib.EViewId.VIEW_ID_ANALOG_OUTPUT, ACT20CInterfacesLib.EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_FAIL_SAFE_MODE, ((int)ACT20CInterfacesLib.EAnalogOutputFailsafeModeType.AOFMT_HOLD_LAST_VALID).ToString(CultureInfo.InvariantCulture));
					} else {
						DtmAccess.DtmParameters.SetParameterEngineeringValue(online, ACT20CInterfacesLib.EViewId.VIEW_ID_ANALOG_OUTPUT, ACT20CInterfacesLib.EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_FAIL_SAFE_MODE, ((int)ACT20CInterfacesLib.EAnalogOutputFailsafeModeType.AOFMT_CUSTOM_VALUE).ToString(CultureInfo.InvariantCulture));
						string enumValue = string.Empty;
						if (ModelCollection.OutputTypeViewModel.Value == "V") {
							switch (ModelCollection.ErrorActionViewModel.Value) {
							case VoltageDownscale00000Value:
								enumValue = ((int)ACT20CInterfacesLib.EAnalogOutputFailsafeValueV.AOFVV_DOWNSCALE_00000).ToString(CultureInfo.InvariantCulture);
								break;
							case VoltageDownscale00500Value:
								enumValue = ((int)ACT20CInterfacesLib.EAnalogOutputFailsafeValueV.AOFVV_DOWNSCALE_00500).ToString(CultureInfo.InvariantCulture);
								break;
							case VoltageUpscale05500Value:
								enumValue = ((int)ACT20CInterfacesLib.EAnalogOutputFailsafeValueV.AOFVV_UPSCALE_05500).ToString(CultureInfo.InvariantCulture);
								break;
							case VoltageUpscale11000Value:
								enumValue = ((int)ACT20CInterfacesLib.EAnalogOutputFailsafeValueV.AOFVV_UPSCALE_11000).ToString(CultureInfo.InvariantCulture);
								break;
							}
						} else {
							switch (ModelCollection.ErrorActionViewModel.Value) {
							case CurrentDownscale00000Value:
								enumValue = ((int)ACT20CInterfacesLib.EAnalogOutputFailsafeValueMA.AOFMV_DOWNSCALE_00000).ToString(CultureInfo.InvariantCulture);
								break;
							case CurrentDownscale03500Value:
								enumValue = ((int)ACT20CInterfacesLib.EAnalogOutputFailsafeValueMA.AOFMV_DOWNSCALE_03500).ToString(CultureInfo.InvariantCulture);
								break;
							case CurrentUpscale23000Value:
								enumValue = ((int)ACT20CInterfacesLib.EAnalogOutputFailsafeValueMA.AOFMV_UPSCALE_23000).ToString(CultureInfo.InvariantCulture);
								break;
							}
						}
						// The same enum value text goes to both the current and the voltage
						// fail-safe parameter, whatever type is selected.
						DtmAccess.DtmParameters.SetParameterEngineeringValue(online, ACT20CInterfacesLib.EViewId.VIEW_ID_ANALOG_OUTPUT, ACT20CInterfacesLib.EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_FAIL_SAFE_VALUE_MA, enumValue);
						DtmAccess.DtmParameters.SetParameterEngineeringValue(online, ACT20CInterfacesLib.EViewId.VIEW_ID_ANALOG_OUTPUT, ACT20CInterfacesLib.EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_FAIL_SAFE_VALUE_V, enumValue);
					}
					InitialModelState.Action = ModelCollection.ErrorActionViewModel.Value;
					ModelCollection.ErrorActionViewModel.Modified = false;
				}
				// The range baseline is updated unconditionally because its effect has already
				// been written through low and high.
				InitialModelState.Range = ModelCollection.RangeViewModel.Value;
				ModelCollection.RangeViewModel.Modified = false;
				// Offline edits are published to the frame; the online path has no such step here.
				if (!AdditionalPageStates.IsOnline) {
					DtmAccess.DtmParameters.PublishChangesOfOfflineModelToFrame();
				}
				SetPageState();
			}
		}

		// Setting page state methods
		private void UpdateGlobalPageState() {
			// Validation must run first because SetPageState reads the Valid flags it sets.
			CheckLowHighConditions();
			SetPageState();
		}

		/// <summary>
		/// Invalid input wins and gives InvalidValue. Valid and modified gives
		/// ValueIsChangedByUser; valid and unmodified gives Neutral unless the page is
		/// DynamicValue, which is kept so a failed read stays visible.
		/// </summary>
		private void SetPageState() {
			if (IsContentValid()) {
				if (IsContentModified()) {
					PageState = ParameterState.ValueIsChangedByUser;
				} else if (PageState != ParameterState.DynamicValue) {
					PageState = ParameterState.Neutral;
				}
			} else {
				PageState = ParameterState.InvalidValue;
			}
		}

		/// <summary>
		/// Compares every field with the baseline: type, range and action as text, inverted as a
		/// bool, and the bounds as numbers, so "4" and "4.0" count as equal while unparseable text
		/// counts as changed.
		/// </summary>
		private bool IsContentModified() {
			var modified = false;
			modified |= (InitialModelState.OutputType != ModelCollection.OutputTypeViewModel.Value)
				|| (InitialModelState.Range != ModelCollection.RangeViewModel.Value)
				|| (InitialModelState.Action != ModelCollection.ErrorActionViewModel.Value)
				|| !InitialModelState.Inverted.Equals(ModelCollection.InvertedViewModel.BitEnumerators[0].BitSet)
				|| (DoubleStringEquals(InitialModelState.UserdefinedLow, ModelCollection.UserDefinedLowViewModel.Value) != CompareResult.Equals)
				|| (DoubleStringEquals(InitialModelState.UserdefinedHigh, ModelCollection.UserDefinedHighViewModel.Value) != CompareResult.Equals);
			return modified;
		}

		private bool IsContentValid() {
			return ModelCollection.UserDefinedHighViewModel.Valid && ModelCollection.UserDefinedLowViewModel.Valid;
		}

		/// <summary>
		/// Parses both strings with double.TryParse's default number style and the thread's current
		/// culture; if either fails the result is Incomparable. For example "2.5" against "2.50"
		/// gives Equals, and "2" against "3" gives Smaller.
		/// </summary>
		private CompareResult DoubleStringEquals(string s1, string s2) {
			CompareResult result = CompareResult.Incomparable; // can't convert
			double d1;
			bool ok1 = double.TryParse(s1, out d1);
			double d2;
			bool ok2 = double.TryParse(s2, out d2);
			if (ok1 && ok2) {
				if (d1 < d2) {
					result = CompareResult.Smaller;
				} else if (d1 > d2) {
					result = CompareResult.Bigger;
				} else {
					result = CompareResult.Equals;
				}
			}
			return result;
		}

		private void SetControlTooltips() {
			ModelCollection.RangeViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_OUTPUT_UI_RANGE");
			// The inverted text goes to both the bit-enumerated view model and its single
			// enumerator.
			ModelCollection.InvertedViewModel.Tooltip = BitEnumerator.Tooltip = TextResources.TranslateText("TOOLTIP_OUTPUT_UI_INVERTED");
			ModelCollection.ErrorActionViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_OUTPUT_UI_ACTION");
			ModelCollection.UserDefinedLowViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_OUTPUT_UI_USER_DEFINED_LOW");
			ModelCollection.UserDefinedHighViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_OUTPUT_UI_USER_DEFINED_HIGH");
			ModelCollection.OutputTypeViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_OUTPUT_UI_TYPE");
		}

		/// <summary>
		/// Unsubscribing from UpdateUi keeps DtmAccess from calling into this control after it is
		/// disposed.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				DtmAccess.UpdateUi -= DtmAccessUpdateUi;
				if (components != null) {
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}
	}
}
