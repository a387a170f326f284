/*
 * Shows live input and output process values of a PR3114 device in a WinForms panel, driven by a
 * DTM view model. AttachViewModelElement finds the child text view models by their Tag, subscribes
 * to their PropertyChanged events and to the panel view model's, then fills all displays once.
 * Later value changes arrive in HandleViewModelPropertyChanged, which maps them to a tag name that
 * UpdateProperty uses to refresh only the affected text box, progress bar or status light. Unit
 * labels, range limits and the output bar's scale limits are recomputed by SetInputUnitAndRange
 * and SetOutputUnitAndRange on attach and when the view model requests UpdateAll.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ACT20MParameterInput.PR3114ParameterInput;
using ACT20MParameterInput.Properties;
using ACT20MParameterInput.Tools;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using Jigfdt.Fdt100;

namespace ACT20MParameterInput.PR3114Observe
{
	public class PR3114ObserveUi : UserControl, IDtmUiArea<PR3114ObserveViewModel>, IApplicationView
	{
		/// <summary>
		/// Panel view model; null while detached, and set again only through
		/// AttachViewModelElement.
		/// </summary>
		private PR3114ObserveViewModel _viewModel;

		/// <summary>
		/// Child view models are found by Tag in AttachControlViewModels; every "Backup" one holds
		/// a configuration value that the display math reads.
		/// </summary>
		private TextControlViewModel mErrorStatus;

		private TextControlViewModel mRelativePV;

		private TextControlViewModel mOutF;

		private TextControlViewModel mPercentPVInt;

		private TextControlViewModel mDisplayValue;

		private TextControlViewModel mInputType;

		private TextControlViewModel mTempUnit;

		private TextControlViewModel mOutputType;

		private TextControlViewModel mOutputRangeVoltage;

		private TextControlViewModel mOutputRangeCurrent;

		private TextControlViewModel mLinResLow;

		private TextControlViewModel mLinResHigh;

		private TextControlViewModel mOutLow;

		private TextControlViewModel mOutHigh;

		private TextControlViewModel mInputRangeVoltage;

		private TextControlViewModel mInputRangeCurrent;

		private TextControlViewModel mDisplayLow;

		private TextControlViewModel mDisplayHigh;

		private TextControlViewModel mCalibRangeLow;

		private TextControlViewModel mCalibRangeHigh;

		private TextControlViewModel mUseCalib;

		private IContainer components;

		private ToolTip toolTipController;

		private GroupBox mGBProcessValues;

		private Label mLPowerMode;

		private PictureBox mPBPowerMode;

		private FlowLayoutPanel flowLayoutObserve;

		private Panel mPanelProcessvalues;

		private Label mLInputHighLimit;

		private Label mLInputLowLimit;

		private Label mLOutputHighLimit;

		private Label mLOutputLowLimit;

		private Label mLInput;

		private Label mLOutputUnit;

		private PercentProgressBar mPBOutputValue;

		private PercentProgressBar mPBInputValue;

		private Label mLOutput;

		private TextBox mTBOutputValue;

		private TextBox mTBInputValue;

		private Label mLInputUnit;

		/// <summary>
		/// Output scale limits used by updateOutputProgressBar; they stay 4 to 20 until
		/// SetOutputUnitAndRange parses the limits for the configured output range.
		/// </summary>
		private double mOutLowLimitPb = 4.0;

		private double mOutHighLimitPb = 20.0;

		/// <summary>
		/// Codes held in mInputType.Value; calculateProcessValue switches on the same numbers as
		/// literals 2, 3 and 4.
		/// </summary>
		private enum INPUT_TYPE
		{
			INPUT_TYPE_TEMP = 0,
			INPUT_TYPE_POTM = 1,
			INPUT_TYPE_LINR = 2,
			INPUT_TYPE_CURR = 3,
			INPUT_TYPE_VOLT = 4
		};

		public PR3114ObserveUi()
		{
			InitializeComponent();
			this.mPBInputValue.Minimum = 0;
			this.mPBInputValue.Maximum = 10000; // 100.0 % * 100
		}

		/// <summary>
		/// Detaches the panel view model and its child control view models, and can be called
		/// repeatedly.
		/// </summary>
		public void ReleaseViewModelElement()
		{
			if (_viewModel != null)
			{
				_viewModel.PropertyChanged -= HandleViewModelPropertyChanged;
				foreach (ControlViewModel controlViewModel in _viewModel.Controls)
					controlViewModel.PropertyChanged -= HandleViewModelPropertyChanged;
				_viewModel = null;
			}
		}

		/// <summary>
		/// Releasing first keeps a second attach from adding handlers twice;
		/// AttachControlViewModels must run before UpdateProperty(null) because that reads the
		/// child fields. Because OnUpdateUiElements runs last, the first output bar refresh uses
		/// the 4 to 20 default limits.
		/// </summary>
		public void AttachViewModelElement(PR3114ObserveViewModel viewModelElement)
		{
			ReleaseViewModelElement();
			_viewModel = viewModelElement;
			_viewModel.PropertyChanged += HandleViewModelPropertyChanged;
			AttachControlViewModels();
			UpdateProperty(null);
			UpdateLanguage();
			// The help enum value is stored as its decimal number in string form.
			_viewModel.HelpContextId =
				Convert.ToString(Convert.ToInt32(MyDtmController.HELP_ID.HELP_ID_OBSERVE));

			OnUpdateUiElements();
		}

		/// <summary>
		/// Each of the first fourteen fields listed below must be found, since their subscriptions
		/// dereference them; the range, display, calibration and useCalib view models are read but
		/// not subscribed, so their changes show only on an UpdateAll request.
		/// </summary>
		private void AttachControlViewModels()
		{
			foreach (ControlViewModel controlViewModel in _viewModel.Controls)
			{
				if (controlViewModel.Tag == "errorStatus")
				{
					mErrorStatus = controlViewModel as TextControlViewModel;
				}
				else if (controlViewModel.Tag == "relativePV")
				{
					mRelativePV = controlViewModel as TextControlViewModel;
				}
				else if (controlViewModel.Tag == "outF")
				{
					mOutF = controlViewModel as TextControlViewModel;
				}
				else if (controlViewModel.Tag == "percentPVInt")
				{
					mPercentPVInt = controlViewModel as TextControlViewModel;
				}
				else if (controlViewModel.Tag == "displayValue")
				{
					mDisplayValue = controlViewModel as TextControlViewModel;
				}
				else if (controlViewModel.Tag == "inputTypeBackup")
				{
					mInputType = controlViewModel as TextControlViewModel;
				}
				else if (controlViewModel.Tag == "temperatureUnitBackup")
				{
					mTempUnit = controlViewModel as TextControlViewModel;
				}
				else if (controlViewModel.Tag == "outputTypeBackup")
				{
					mOutputType = controlViewModel as TextControlViewModel;
				}
				else if (controlViewModel.Tag == "vOutputRangeBackup")
				{
					mOutputRangeVoltage = controlViewModel as TextControlViewModel;
				}
				else if (controlViewModel.Tag == "iOutputRangeBackup")
				{
					mOutputRangeCurrent = controlViewModel as TextControlViewModel;
				}
				else if (controlViewModel.Tag == "linResLowBackup")
				{
					mLinResLow = controlViewModel as TextControlViewModel;
				}
				else if (controlViewModel.Tag == "linResHighBackup")
				{
					mLinResHigh = controlViewModel as TextControlViewModel;
				}
				else if (controlViewModel.Tag == "temperatureLowBackup")
				{
					mOutLow = controlViewModel as TextControlViewModel;
				}
				else if (controlViewModel.Tag == "temperatureHighBackup")
				{
					mOutHigh = controlViewModel as TextControlViewModel;
				}
				else if (controlViewModel.Tag == "voltageRangeBackup")
				{
					mInputRangeVoltage = controlViewModel as TextControlViewModel;
				}
				else if (controlViewModel.Tag == "currentRangeBackup")
				{
					mInputRangeCurrent = controlViewModel as TextControlViewModel;
				}
				else if (controlViewModel.Tag == "displayLowBackup")
				{
					mDisplayLow = controlViewModel as TextControlViewModel;
				}
				else if (controlViewModel.Tag == "displayHighBackup")
				{
					mDisplayHigh = controlViewModel as TextControlViewModel;
				}
				else if (controlViewModel.Tag == "calibRangeLowBackup")
				{
					mCalibRangeLow = controlViewModel as TextControlViewModel;
				}
				else if (controlViewModel.Tag == "calibRangeHighBackup")
				{
					mCalibRangeHigh = controlViewModel as TextControlViewModel;
				}
				else if (controlViewModel.Tag == "useCalibBackup")
				{
					mUseCalib = controlViewModel as TextControlViewModel;
				}

			}
            mErrorStatus.PropertyChanged += HandleViewModelPropertyChanged;
			mRelativePV.PropertyChanged += HandleViewModelPropertyChanged;
			mOutF.PropertyChanged += HandleViewModelPropertyChanged;
			mPercentPVInt.PropertyChanged += HandleViewModelPropertyChanged;
			mDisplayValue.PropertyChanged += HandleViewModelPropertyChanged;
			mInputType.PropertyChanged += HandleViewModelPropertyChanged;
			mTempUnit.PropertyChanged += HandleViewModelPropertyChanged;
			mOutputType.PropertyChanged += HandleViewModelPropertyChanged;
			mOutputRangeVoltage.PropertyChanged += HandleViewModelPropertyChanged;
			mOutputRangeCurrent.PropertyChanged += HandleViewModelPropertyChanged;
			mLinResLow.PropertyChanged += HandleViewModelPropertyChanged;
			mLinResHigh.PropertyChanged += HandleViewModelPropertyChanged;
			mOutLow.PropertyChanged += HandleViewModelPropertyChanged;
			mOutHigh.PropertyChanged += HandleViewModelPropertyChanged;
		}

		public PR3114ObserveViewModel ViewModelElement
		{
			get { return _viewModel; }
		}

		/// <summary>
		/// Keeps whatever label width the caller proposes.
		/// </summary>
		int IApplicationView.GetLabelWidth(int defaultWidth)
		{
			return defaultWidth;
		}

		void IApplicationView.SetTooltip(Control control, String caption)
		{
            toolTipController.SetToolTip(control, caption);
		}

		/// <summary>
		/// A "Value" change from a child is routed under that child's Tag, so UpdateProperty can
		/// tell which field changed; other property names, such as "Update" from the panel view
		/// model, pass through unchanged. A "Value" change from a sender that is not a
		/// TextControlViewModel leaves the name empty, which matches no branch.
		/// </summary>
		private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			string propertyName = "";
			if (e.PropertyName == "Value")
			{
				TextControlViewModel controlViewModel = sender as TextControlViewModel;
				if (controlViewModel != null)
				{
					propertyName = controlViewModel.Tag;
				}
			}
			else
			{
				propertyName = e.PropertyName;
			}
			UpdateProperty(propertyName);
		}

		/// <summary>
		/// A null name refreshes the status light, output, input bar and display value, but not the
		/// "Update" branch, which needs the exact name.
		/// </summary>
		private void UpdateProperty(string propertyName)
		{
			bool allProperties = propertyName == null;
			if (allProperties || propertyName == "errorStatus")
			{
				// The status is parsed as a hex string; with "0800" bit 0x800 is set, so
				// processing is false, the green light shows and the value panel is disabled,
				// while "0000" shows the grey light and enables it.
				bool processing = (Convert.ToInt16(mErrorStatus.Value, 16) & 0x800) == 0;
				mPBPowerMode.Image = processing ? (Image)Resources.wi_light_grey_off_22x22 : (Image)Resources.wi_light_green_on_22x22;
                mPanelProcessvalues.Enabled = processing;
			}
            if (allProperties||propertyName == "outF")
			{
				updateOutputValue();
				updateOutputProgressBar();
			}
            if (allProperties||propertyName == "percentPVInt")
			{
				updateInputProgressBar();
			}
            if (allProperties || propertyName == "displayValue")
			{
				updateDisplayValue();
			}
			if (propertyName == "Update")
			{
				// After a full refresh the request is set back to Done.
				if (this.ViewModelElement.Update == PR3114ObserveViewModel.UpdateReason.UpdateAll)
				{
					SetInputUnitAndRange();
					SetOutputUnitAndRange();
					updateDisplayValue();
					updateInputProgressBar();
					updateOutputProgressBar();
					this.ViewModelElement.Update = PR3114ObserveViewModel.UpdateReason.Done;
				}
			}

		}


		/// <summary>
		/// Parse errors from mOutF or mOutputType are not caught here, unlike in
		/// updateOutputProgressBar.
		/// </summary>
		private void updateOutputValue()
		{
			double outval = double.Parse(mOutF.Value, CultureInfo.InvariantCulture);
            if (Convert.ToUInt16(mOutputType.Value) == 0) //Ampere
            {
				// Type "0" divides the raw value by 1,000,000 and any other type by 1000. Example:
				// "12000000" shows 12.000, and "5000" shows 5.000.
				outval = outval / 1000000.0;
            }
            else //Volt
            {
				outval = outval / 1000.0;
            }
			// Three decimals in invariant culture, so the separator is always a point.
			mTBOutputValue.Text = String.Format(CultureInfo.InvariantCulture, "{0:0.000}", outval);
        }

		/// <summary>
		/// Scales the output in its engineering unit to a 0 to 100 position between the current
		/// limits. Example: type 0 with "12000000" gives 12, limits 4 to 20 give mult 100/16 =
		/// 6.25, and (12 - 4) * 6.25 = 50. Any exception is written to the trace and the bar keeps
		/// its old value.
		/// </summary>
		private void updateOutputProgressBar()
		{
			try
			{
				double outval = double.Parse(mOutF.Value, CultureInfo.InvariantCulture);
				if (Convert.ToUInt16(mOutputType.Value) == 0) //Ampere
				{
					outval = outval / 1000000.0;
				}
				else //Volt
				{
					outval = outval / 1000.0;
				}
				double mult = 100.0 / (mOutHighLimitPb - mOutLowLimitPb);
				outval = mult * (outval - mOutLowLimitPb);
				mPBOutputValue.ValidatedValue = Convert.ToInt32(outval);
				mPBOutputValue.ValidatedValue = Convert.ToInt32(outval);
			}
			catch (Exception e)
			{
				Trace.WriteLine("--> Failed to update output progress bar " + mRelativePV.Value + " " + e.Message);
			}
			
		}


		/// <summary>
		/// The input bar runs from 0 to 10000, so a raw "5000" fills half of it; a value that does
		/// not convert is only traced.
		/// </summary>
		private void updateInputProgressBar()
		{
			try
			{
				mPBInputValue.ValidatedValue = Convert.ToInt32(mPercentPVInt.Value);
			}
			catch (Exception e)
			{
				Trace.WriteLine("--> Failed to update input progress bar " + mPercentPVInt.Value + " " + e.Message);
			}
		}

		private void updateDisplayValue()
		{
			// Rounded to two places before formatting, so the text always shows exactly two
			// decimals.
			double processValue = Math.Round(calculateProcessValue(), 2);
            string processValueString = String.Format(CultureInfo.InvariantCulture, "{0:0.00}", processValue);
			mTBInputValue.Text = processValueString;
		}

		/// <summary>
		/// Type 0 scales the raw display value by 0.1, so "235" gives 23.5; every other type maps
		/// the raw value linearly from the display range onto the input range [vmin, vmax].
		/// Example: display range 0 to 1000, voltage range 0 to 10 and raw 500 give (500 - 0) * 10
		/// / 1000 + 0 = 5.
		/// </summary>
		private double calculateProcessValue()
		{
			double scale = 0.1;
			double val = Conv.ToDouble(mDisplayValue.Value, 0);

			// Types without a case, such as 1, keep the 0 to 100 input range.
			double vmax = 100.0;
			double vmin = 0.0;
			switch (Convert.ToUInt16(mInputType.Value))
			{
				case 2:
					vmin = Convert.ToInt16(mLinResLow.Value);
					vmax = Convert.ToInt16(mLinResHigh.Value);
					break;
				case 3:
					vmin = getRangeValue(false, mInputRangeCurrent.Value, PR3114ParameterInputUi.CURRENT_RANGES);
					vmax = getRangeValue(true, mInputRangeCurrent.Value, PR3114ParameterInputUi.CURRENT_RANGES);
					break;
				case 4:
					vmin = getRangeValue(false, mInputRangeVoltage.Value, PR3114ParameterInputUi.VOLTAGE_RANGES);
					vmax = getRangeValue(true, mInputRangeVoltage.Value, PR3114ParameterInputUi.VOLTAGE_RANGES);
					break;
			}

			int omax = Convert.ToInt16(mDisplayHigh.Value);
			int omin = Convert.ToInt16(mDisplayLow.Value);
			double rval = 0;
			if (Convert.ToUInt16(mInputType.Value) == 0)
			{
				rval = val * scale;
			}
			else
			{
				rval = (val - omin) * (vmax - vmin) / (omax - omin) + vmin;
			}
			return rval;
		}

		/// <summary>
		/// Without calibration the fixed range code is a row index into ranges, with column 0 as
		/// the low limit and 1 as the high. With calibration the stored value is divided by 1000
		/// and rounded to two places, so "4000" gives 4 and "12340" gives 12.34.
		/// </summary>
		private double getRangeValue(bool high, string fixedRange, double[,] ranges)
		{
            double vrange = 0;
			if (!IsCalibUsed())
			{
				int index = Convert.ToInt16(fixedRange);
				vrange = ranges[index, high ? 1 : 0];
			}
			else
			{
				string calibrange = high ? mCalibRangeHigh.Value: mCalibRangeLow.Value;
				vrange = Math.Round(Conv.ToDouble(calibrange, 0) / 1000, 2);
			}
            return vrange;
        }

		private bool IsCalibUsed ()
		{
			// Only the exact string "1" counts as calibration in use.
			return mUseCalib.Value == "1";
        }

		/// <summary>
		/// Texts come from the DTM controller's translation, so this needs an attached view model;
		/// the input and output captions get a colon appended.
		/// </summary>
		private void UpdateLanguage()
		{
            
            mGBProcessValues.Text = _viewModel.myDtmController.TranslateText((MyTxtId)Tt.TXT_PROCESS_VALUES);
            mLInput.Text = _viewModel.myDtmController.TranslateText((MyTxtId)Tt.TXT_INPUT) +":";
            mLOutput.Text = _viewModel.myDtmController.TranslateText((MyTxtId)Tt.TXT_OUTPUT) + ":";
            mLPowerMode.Text = _viewModel.myDtmController.TranslateText((MyTxtId)Tt.TXT_POWER_ONLY);
			toolTipController.SetToolTip(mGBProcessValues, _viewModel.myDtmController.TranslateText((MyTxtId)Tt.TP_GROUPBOX_PROCVALUES));
			toolTipController.SetToolTip(mLPowerMode, _viewModel.myDtmController.TranslateText((MyTxtId)Tt.TP_LABEL_POWER));
		}

		private void OnUpdateUiElements()
		{
			SetInputUnitAndRange();
			SetOutputUnitAndRange();
		}

		/// <summary>
		/// An input type without a case keeps the "unit", "x" and "x+1" placeholders.
		/// </summary>
		private void SetInputUnitAndRange()
		{
			string unit = "unit";
			string min = "x";
			string max = "x+1";
			double range = 0;
			int iRange = 0;
			switch (Convert.ToUInt16(mInputType.Value))
			{
				case (UInt16)INPUT_TYPE.INPUT_TYPE_TEMP: //Temperature
					unit = (Convert.ToUInt16(mTempUnit.Value) == 0) ? "[°C]" : "[°F]";

					// Temperature limits are stored in tenths: "-500" shows as -50 and "1500" as
					// 150. Convert.ToString uses the current culture, so the decimal separator can
					// vary.
					range = Convert.ToInt64(mOutLow.Value) / 10.0;
					min = Convert.ToString(range);
					range = Convert.ToInt64(mOutHigh.Value) / 10.0;
					max = Convert.ToString(range);
					break;
				case (UInt16)INPUT_TYPE.INPUT_TYPE_POTM: //Potmeter
					unit = "[%]";
					min = "0";
					max = "100";
					break;
				case (UInt16)INPUT_TYPE.INPUT_TYPE_LINR: //Resistor
					unit = "[" + 'Ω' + "]";

					iRange = Convert.ToInt16(mLinResLow.Value);
					min = Convert.ToString(iRange);
					iRange = Convert.ToInt16(mLinResHigh.Value);
					max = Convert.ToString(iRange);
					break;
				case (UInt16)INPUT_TYPE.INPUT_TYPE_CURR: //Current
					unit = "[mA]";
					range = getRangeValue(false, mInputRangeCurrent.Value, PR3114ParameterInputUi.CURRENT_RANGES);
					min = Convert.ToString(range);
					range = getRangeValue(true, mInputRangeCurrent.Value, PR3114ParameterInputUi.CURRENT_RANGES);
					max = Convert.ToString(range);
					break;
				case (UInt16)INPUT_TYPE.INPUT_TYPE_VOLT: //Voltage
					unit = "[V]";
					range = getRangeValue(false, mInputRangeVoltage.Value, PR3114ParameterInputUi.VOLTAGE_RANGES);
					min = Convert.ToString(range);
					range = getRangeValue(true, mInputRangeVoltage.Value, PR3114ParameterInputUi.VOLTAGE_RANGES);
					max = Convert.ToString(range);
					break;
			}
			mLInputUnit.Text = unit;
			mLInputLowLimit.Text = min  +" " +unit;
			mLInputHighLimit.Text = max + " " + unit;
			// Only the high limit label is moved, since its width changes with the text while the
			// low label stays left-aligned.
			ResizeLabel(mLInputHighLimit);
        }

		/// <summary>
		/// Range codes come in pairs with the same limits, such as 1 and 4 for 4 to 20 mA. Besides
		/// the labels, the limits are parsed into mOutLowLimitPb and mOutHighLimitPb, so the output
		/// bar scales to the configured range.
		/// </summary>
		private void SetOutputUnitAndRange()
		{
            string unit = "";
            string min = "x";
            string max = "x+1";
            if (Convert.ToUInt16(mOutputType.Value) == 0) //Current
            {
                unit = "[mA]";
                UInt16 range = Convert.ToUInt16(mOutputRangeCurrent.Value);
                switch (range)
                {
                    case 0:
                    case 3:
                        min = "0";
                        max = "20";
                        break;
                    case 1:
                    case 4:
                        min = "4";
                        max = "20";
                        break;
                }
            }
            else
            {
                unit = "[V]";
                UInt16 range = Convert.ToUInt16(mOutputRangeVoltage.Value);
                switch (range)
                {
                    case 0:
                    case 6:
                        min = "0";
                        max = "1";
                        break;
                    case 1:
                    case 7:
                        min = "0.2";
                        max = "1";
                        break;
                    case 2:
                    case 8:
                        min = "0";
                        max = "5";
                        break;
                    case 3:
                    case 9:
                        min = "1";
                        max = "5";
                        break;
                    case 4:
                    case 10:
                        min = "0";
                        max = "10";
                        break;
                    case 5:
                    case 11:
                        min = "2";
                        max = "10";
                        break;
                }
            }
			mLOutputUnit.Text = unit;
            mLOutputLowLimit.Text = min +" " + unit;
            mLOutputHighLimit.Text = max + " " + unit;
            mOutLowLimitPb = double.Parse(min, CultureInfo.InvariantCulture);
			mOutHighLimitPb = double.Parse(max, CultureInfo.InvariantCulture);
			ResizeLabel(mLOutputHighLimit);
        }

		/// <summary>
		/// Right-aligns the label with the right edge of the input bar: X 62 plus width 144 gives
		/// 206, so a label 47 wide is moved to X 159. The output limit labels share that edge,
		/// because both bars have the same position and width.
		/// </summary>
		private void ResizeLabel (Label label)
		{
			Size currentSize = label.Size;

			int right = mPBInputValue.Location.X + mPBInputValue.Width;
			label.Location = new Point(right - currentSize.Width, label.Location.Y);
		}

		/// <summary>
		/// Disposes the designer container, which owns the tooltip component.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the control tree. The designer texts are placeholders that UpdateLanguage and the
		/// unit and range methods overwrite, and mPanelProcessvalues holds every value control, so
		/// disabling it through the status bit disables them all.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTipController = new System.Windows.Forms.ToolTip(this.components);
			this.mGBProcessValues = new System.Windows.Forms.GroupBox();
			this.mPanelProcessvalues = new System.Windows.Forms.Panel();
			this.mLInputHighLimit = new System.Windows.Forms.Label();
			this.mLInputLowLimit = new System.Windows.Forms.Label();
			this.mLOutputHighLimit = new System.Windows.Forms.Label();
			this.mLOutputLowLimit = new System.Windows.Forms.Label();
			this.mLInput = new System.Windows.Forms.Label();
			this.mLOutputUnit = new System.Windows.Forms.Label();
			this.mPBOutputValue = new PercentProgressBar();
			this.mPBInputValue = new PercentProgressBar();
			this.mLOutput = new System.Windows.Forms.Label();
			this.mTBOutputValue = new System.Windows.Forms.TextBox();
			this.mTBInputValue = new System.Windows.Forms.TextBox();
			this.mLInputUnit = new System.Windows.Forms.Label();
			this.mPBPowerMode = new System.Windows.Forms.PictureBox();
			this.mLPowerMode = new System.Windows.Forms.Label();
			this.flowLayoutObserve = new System.Windows.Forms.FlowLayoutPanel();
			this.mGBProcessValues.SuspendLayout();
			this.mPanelProcessvalues.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mPBPowerMode)).BeginInit();
			this.flowLayoutObserve.SuspendLayout();
			this.SuspendLayout();
			// 
			// mGBProcessValues
			// 
			this.mGBProcessValues.Controls.Add(this.mPanelProcessvalues);
			this.mGBProcessValues.Controls.Add(this.mPBPowerMode);
			this.mGBProcessValues.Controls.Add(this.mLPowerMode);
			this.mGBProcessValues.Location = new System.Drawing.Point(13, 13);
			this.mGBProcessValues.Name = "mGBProcessValues";
			this.mGBProcessValues.Size = new System.Drawing.Size(245, 218);
			this.mGBProcessValues.TabIndex = 3;
			this.mGBProcessValues.TabStop = false;
			this.mGBProcessValues.Text = "Process Values";
			// 
			// mPanelProcessvalues
			// 
			this.mPanelProcessvalues.Controls.Add(this.mLInputHighLimit);
			this.mPanelProcessvalues.Controls.Add(this.mLInputLowLimit);
			this.mPanelProcessvalues.Controls.Add(this.mLOutputHighLimit);
			this.mPanelProcessvalues.Controls.Add(this.mLOutputLowLimit);
			this.mPanelProcessvalues.Controls.Add(this.mLInput);
			this.mPanelProcessvalues.Controls.Add(this.mLOutputUnit);
			this.mPanelProcessvalues.Controls.Add(this.mPBOutputValue);
			this.mPanelProcessvalues.Controls.Add(this.mPBInputValue);
			this.mPanelProcessvalues.Controls.Add(this.mLOutput);
			this.mPanelProcessvalues.Controls.Add(this.mTBOutputValue);
			this.mPanelProcessvalues.Controls.Add(this.mTBInputValue);
			this.mPanelProcessvalues.Controls.Add(this.mLInputUnit);
			this.mPanelProcessvalues.Location = new System.Drawing.Point(10, 19);
			this.mPanelProcessvalues.Name = "mPanelProcessvalues";
			this.mPanelProcessvalues.Size = new System.Drawing.Size(225, 162);
			this.mPanelProcessvalues.TabIndex = 7;
			// 
			// mLInputHighLimit
			// 
			this.mLInputHighLimit.AutoSize = true;
			this.mLInputHighLimit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mLInputHighLimit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.mLInputHighLimit.Location = new System.Drawing.Point(159, 65);
			this.mLInputHighLimit.Name = "mLInputHighLimit";
			this.mLInputHighLimit.Size = new System.Drawing.Size(47, 13);
			this.mLInputHighLimit.TabIndex = 18;
			this.mLInputHighLimit.Text = "x+1[uint]";
			this.mLInputHighLimit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// mLInputLowLimit
			// 
			this.mLInputLowLimit.AutoSize = true;
			this.mLInputLowLimit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mLInputLowLimit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.mLInputLowLimit.Location = new System.Drawing.Point(62, 65);
			this.mLInputLowLimit.Name = "mLInputLowLimit";
			this.mLInputLowLimit.Size = new System.Drawing.Size(35, 13);
			this.mLInputLowLimit.TabIndex = 17;
			this.mLInputLowLimit.Text = "x[unit]";
			this.mLInputLowLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mLOutputHighLimit
			// 
			this.mLOutputHighLimit.AutoSize = true;
			this.mLOutputHighLimit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mLOutputHighLimit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.mLOutputHighLimit.Location = new System.Drawing.Point(159, 144);
			this.mLOutputHighLimit.Name = "mLOutputHighLimit";
			this.mLOutputHighLimit.Size = new System.Drawing.Size(47, 13);
			this.mLOutputHighLimit.TabIndex = 16;
			this.mLOutputHighLimit.Text = "x+1[unit]";
			this.mLOutputHighLimit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// mLOutputLowLimit
			// 
			this.mLOutputLowLimit.AutoSize = true;
			this.mLOutputLowLimit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mLOutputLowLimit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.mLOutputLowLimit.Location = new System.Drawing.Point(62, 144);
			this.mLOutputLowLimit.Name = "mLOutputLowLimit";
			this.mLOutputLowLimit.Size = new System.Drawing.Size(35, 13);
			this.mLOutputLowLimit.TabIndex = 15;
			this.mLOutputLowLimit.Text = "x[unit]";
			this.mLOutputLowLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mLInput
			// 
			this.mLInput.AutoSize = true;
			this.mLInput.Location = new System.Drawing.Point(5, 16);
			this.mLInput.Name = "mLInput";
			this.mLInput.Size = new System.Drawing.Size(34, 13);
			this.mLInput.TabIndex = 14;
			this.mLInput.Text = "Input:";
			// 
			// mLOutputUnit
			// 
			this.mLOutputUnit.AutoSize = true;
			this.mLOutputUnit.Location = new System.Drawing.Point(176, 95);
			this.mLOutputUnit.Name = "mLOutputUnit";
			this.mLOutputUnit.Size = new System.Drawing.Size(30, 13);
			this.mLOutputUnit.TabIndex = 13;
			this.mLOutputUnit.Text = "[unit]";
			// 
			// mPBOutputValue
			// 
			this.mPBOutputValue.ForeColor = System.Drawing.Color.Lime;
			this.mPBOutputValue.Location = new System.Drawing.Point(62, 118);
			this.mPBOutputValue.Name = "mPBOutputValue";
			this.mPBOutputValue.Size = new System.Drawing.Size(144, 23);
			this.mPBOutputValue.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.mPBOutputValue.TabIndex = 8;
			this.mPBOutputValue.UseGradient = false;
			this.mPBOutputValue.ValidatedValue = 0;
			// 
			// mPBInputValue
			// 
			this.mPBInputValue.ForeColor = System.Drawing.Color.Lime;
			this.mPBInputValue.Location = new System.Drawing.Point(62, 39);
			this.mPBInputValue.Name = "mPBInputValue";
			this.mPBInputValue.Size = new System.Drawing.Size(144, 23);
			this.mPBInputValue.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.mPBInputValue.TabIndex = 7;
			this.mPBInputValue.UseGradient = false;
			this.mPBInputValue.ValidatedValue = 0;
			// 
			// mLOutput
			// 
			this.mLOutput.AutoSize = true;
			this.mLOutput.Location = new System.Drawing.Point(5, 95);
			this.mLOutput.Name = "mLOutput";
			this.mLOutput.Size = new System.Drawing.Size(42, 13);
			this.mLOutput.TabIndex = 11;
			this.mLOutput.Text = "Output:";
			// 
			// mTBOutputValue
			// 
			this.mTBOutputValue.BackColor = System.Drawing.SystemColors.Window;
			this.mTBOutputValue.Location = new System.Drawing.Point(62, 92);
			this.mTBOutputValue.Name = "mTBOutputValue";
			this.mTBOutputValue.ReadOnly = true;
			this.mTBOutputValue.Size = new System.Drawing.Size(108, 20);
			this.mTBOutputValue.TabIndex = 10;
			this.mTBOutputValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// mTBInputValue
			// 
			this.mTBInputValue.BackColor = System.Drawing.SystemColors.Window;
			this.mTBInputValue.Location = new System.Drawing.Point(62, 13);
			this.mTBInputValue.Name = "mTBInputValue";
			this.mTBInputValue.ReadOnly = true;
			this.mTBInputValue.Size = new System.Drawing.Size(108, 20);
			this.mTBInputValue.TabIndex = 9;
			this.mTBInputValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// mLInputUnit
			// 
			this.mLInputUnit.AutoSize = true;
			this.mLInputUnit.Location = new System.Drawing.Point(176, 16);
			this.mLInputUnit.Name = "mLInputUnit";
			this.mLInputUnit.Size = new System.Drawing.Size(30, 13);
			this.mLInputUnit.TabIndex = 12;
			this.mLInputUnit.Text = "[unit]";
			// 
			// mPBPowerMode
			// 
			this.mPBPowerMode.Image = global::ACT20MParameterInput.Properties.Resources.wi_light_grey_off_22x22;
			this.mPBPowerMode.Location = new System.Drawing.Point(18, 185);
			this.mPBPowerMode.Name = "mPBPowerMode";
			this.mPBPowerMode.Size = new System.Drawing.Size(22, 22);
			this.mPBPowerMode.TabIndex = 6;
			this.mPBPowerMode.TabStop = false;
			// 
			// mLPowerMode
			// 
			this.mLPowerMode.AutoSize = true;
			this.mLPowerMode.Location = new System.Drawing.Point(46, 189);
			this.mLPowerMode.Name = "mLPowerMode";
			this.mLPowerMode.Size = new System.Drawing.Size(123, 13);
			this.mLPowerMode.TabIndex = 5;
			this.mLPowerMode.Text = "Configuration power only";
			// 
			// flowLayoutObserve
			// 
			this.flowLayoutObserve.Controls.Add(this.mGBProcessValues);
			this.flowLayoutObserve.Location = new System.Drawing.Point(0, 0);
			this.flowLayoutObserve.Name = "flowLayoutObserve";
			this.flowLayoutObserve.Padding = new System.Windows.Forms.Padding(10);
			this.flowLayoutObserve.Size = new System.Drawing.Size(279, 251);
			this.flowLayoutObserve.TabIndex = 4;
			// 
			// PR3114ObserveUi
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.Controls.Add(this.flowLayoutObserve);
			this.Name = "PR3114ObserveUi";
			this.Size = new System.Drawing.Size(531, 474);
			this.mGBProcessValues.ResumeLayout(false);
			this.mGBProcessValues.PerformLayout();
			this.mPanelProcessvalues.ResumeLayout(false);
			this.mPanelProcessvalues.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.mPBPowerMode)).EndInit();
			this.flowLayoutObserve.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
