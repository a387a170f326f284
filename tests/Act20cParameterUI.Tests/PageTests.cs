using System.Linq;
using System.Windows.Forms;
using ACT20CInterfacesLib;
using Xunit;

namespace Act20cParameterUI.Tests
{
    /// <summary>Each page shows the DTM's values and writes an edited value back (online data set).</summary>
    public class PageTests
    {
        /// <summary>
        /// Every test opens its view through this helper, so all pages share the same ParameterView
        /// type and a function id of "2" unless a caller passes another.
        /// </summary>
        private static Frame Open(DtmStandIn dtm, string functionId = "2")
        {
            return new Frame(new ParameterView(), dtm, functionId);
        }

        [Fact]
        public void IdentificationShowsDeviceDataAndAppliesComment()
        {
            // Each of the six identification values is seeded so the page has a value for every
            // field it reads.
            var dtm = new DtmStandIn();
            dtm.Set(EParameterIdentifier.EId_PID_43_DEVICE_SERIAL_NUMBER, "SN-4711");
            dtm.Set(EParameterIdentifier.EId_PID_44_HARDWARE_REVISION, "1");
            dtm.Set(EParameterIdentifier.EId_PID_45_SOFTWARE_REVISION_MAIN, "2");
            dtm.Set(EParameterIdentifier.EId_PID_46_SOFTWARE_REVISION_SUB, "3");
            dtm.Set(EParameterIdentifier.EId_PID_COMMENT, "OLD");
            dtm.Set(EParameterIdentifier.EId_PID_LAST_CHANGE_DATE, "0");
            using (var frame = Open(dtm))
            {
                var page = frame.Open("UI_TEXT_NAVIGATION_AREA_IDENTIFICATION");
                Assert.Contains(ERequestType.RT_READ, dtm.Requests);
                Assert.Equal("SN-4711", Frame.TextOf(page.Controls.Find("fdtSerialNumber", true)[0]));
                // The version is built from the hardware revision 1, software main 2 and software
                // sub 3, joined with dots into "1.2.3".
                Assert.Equal("1.2.3", Frame.TextOf(page.Controls.Find("fdtSoftwareVersion", true)[0]));

                Frame.Type(page.Controls.Find("fdtComment", true)[0], "NEW");
                frame.Press("Apply");

                // The value is read back from data set 1, the same index that the other tests use
                // for both lookups and write tuples.
                Assert.Equal("NEW", dtm[1, EParameterIdentifier.EId_PID_COMMENT]);
                Assert.Equal(1, dtm.Published);

                // An edit not yet applied survives a later read completion of the same session.
                Frame.Type(page.Controls.Find("fdtComment", true)[0], "EDITED");
                // This calls UpdateUI directly to fake the completion of another RT_READ, with no
                // new Apply. The typed "EDITED" must then still be in the box after the pump.
                dtm.Control.UpdateUI((int)ERequestType.RT_READ, "SUCCESS");
                Frame.Pump();
                Assert.Equal("EDITED", Frame.TextOf(page.Controls.Find("fdtComment", true)[0]));
            }
        }

        [Fact]
        public void CommunicationShowsAddressAndAppliesEditedAddress()
        {
            var dtm = new DtmStandIn();
            dtm.Set(EParameterIdentifier.P_DEV_CONN_TYPE_SET_BITS, 0);
            dtm.Set(EParameterIdentifier.P_DEV_CONN_TCPIP_IP, 0x0100A8C0);
            dtm.Set(EParameterIdentifier.P_DEV_CONN_TCPIP_SM, 0x00FFFFFF);
            dtm.Set(EParameterIdentifier.P_DEV_CONN_TCPIP_GW, 0xFE00A8C0);
            using (var frame = Open(dtm))
            {
                var page = frame.Open("UI_TEXT_NAVIGATION_AREA_COMMUNICATION_PARAMS");
                var ip = page.Controls.Find("ipacIpAddress", true)[0];
                Assert.Equal("192.168.0.1", Frame.TextOf(ip));

                Frame.Type(ip, "192.168.0.2");
                frame.Press("Apply");

                Assert.Equal("33597632", dtm[1, EParameterIdentifier.P_DEV_CONN_TCPIP_IP]);
            }
        }
    
        [Fact]
        public void InputShowsLimitsAndWritesOnlyTheEditedLimit()
        {
            var dtm = new DtmStandIn();
            // Every limit and hysteresis is seeded because the page reads all of them. Only
            // P_LOWLOW is edited later, so any other write would break the single-entry Writes
            // check.
            dtm.Set(EParameterIdentifier.P_INPUT_TYPE, 48);
            dtm.Set(EParameterIdentifier.P_USER_DEFINED_LOW, 4000);
            dtm.Set(EParameterIdentifier.P_USER_DEFINED_HIGH, 20000);
            dtm.Set(EParameterIdentifier.P_DISPLAY_UNIT, 0);
            dtm.Set(EParameterIdentifier.P_LOWLOW, 5000);
            dtm.Set(EParameterIdentifier.P_LOW, 6000);
            dtm.Set(EParameterIdentifier.P_HIGH, 18000);
            dtm.Set(EParameterIdentifier.P_HIGHHIGH, 19000);
            dtm.Set(EParameterIdentifier.P_LOWLOW_HISTERESIS, 100);
            dtm.Set(EParameterIdentifier.P_LOW_HISTERESIS, 100);
            dtm.Set(EParameterIdentifier.P_HIGH_HISTERESIS, 100);
            dtm.Set(EParameterIdentifier.P_HIGHHIGH_HISTERESIS, 100);
            using (var frame = Open(dtm))
            {
                var page = frame.Open("UI_TEXT_NAVIGATION_AREA_PARAMS_ONLINE_INPUT");
                // The input page refreshes through an eRtConfigurationDataUpdate request, not the
                // RT_READ used by identification.
                Assert.Contains(ERequestType.eRtConfigurationDataUpdate, dtm.Requests);
                var lowLow = page.Controls.Find("ctcLimitLowLow", true)[0];
                // The stored 5000 is shown as 5.0, a factor of 1000, and the same factor turns the
                // typed 5.5 back into "5500".
                Assert.Equal(5.0, double.Parse(Frame.TextOf(lowLow)));

                Frame.Type(lowLow, (5.5).ToString());
                frame.Press("Apply");

                Assert.Equal("5500", dtm[1, EParameterIdentifier.P_LOWLOW]);
                // Writes holds exactly one tuple, so the page must not write back the limits that
                // it only displayed.
                Assert.Equal(new[] { System.Tuple.Create(1u, EParameterIdentifier.P_LOWLOW, "5500") }, dtm.Writes.ToArray());
            }
        }
    
        [Fact]
        public void OutputShowsRangeAndWritesInvertedFlag()
        {
            var dtm = new DtmStandIn();
            dtm.Set(EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_SELECT_TYPE, (int)EAnalogOutputType.AOT_CURRENT);
            dtm.Set(EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_DEF_LOW_VAL, 4000);
            dtm.Set(EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_DEF_HIGH_VAL, 20000);
            dtm.Set(EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_FAIL_SAFE_MODE, (int)EAnalogOutputFailsafeModeType.AOFMT_HOLD_LAST_VALID);
            dtm.Set(EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_FAIL_SAFE_VALUE_MA, 0);
            dtm.Set(EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_FAIL_SAFE_VALUE_V, 0);
            dtm.Set(EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_INVERTED, 0);
            using (var frame = Open(dtm))
            {
                var page = frame.Open("UI_TEXT_NAVIGATION_AREA_PARAMS_ONLINE_OUTPUT");
                Assert.Contains(ERequestType.REQUEST_UPDATE_INTERNAL_MODEL, dtm.Requests);
                // The range and the other list boxes hold their ComboBox as a child control, so
                // the test searches the children for the first one.
                var range = page.Controls.Find("fdtListboxRange", true)[0].Controls.OfType<ComboBox>().First();
                // AOT_CURRENT with limits 4000 and 20000 must select the 4 to 20 entry. The
                // expected text is the entry's key as the combo box shows it.
                Assert.Equal("analogOutputRange_CurrentRange4To20", range.Text);

                page.Controls.Find("checkBoxInverted", true)[0].Controls.OfType<CheckBox>().First().Checked = true;
                frame.Press("Apply");

                // Only the inverted flag changes, from 0 to "1". The range and fail-safe values it
                // shows are not written.
                Assert.Equal(new[] { System.Tuple.Create(1u, EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_INVERTED, "1") }, dtm.Writes.ToArray());
            }
        }

        [Fact]
        public void OutputInVoltageModeShowsHoldLastValid()
        {
            var dtm = new DtmStandIn();
            // This is the same setup as the current test, except for the voltage type and a 0 to
            // 10000 range. The same HOLD_LAST_VALID mode must therefore show its voltage entry.
            dtm.Set(EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_SELECT_TYPE, (int)EAnalogOutputType.AOT_VOLTAGE);
            dtm.Set(EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_DEF_LOW_VAL, 0);
            dtm.Set(EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_DEF_HIGH_VAL, 10000);
            dtm.Set(EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_FAIL_SAFE_MODE, (int)EAnalogOutputFailsafeModeType.AOFMT_HOLD_LAST_VALID);
            dtm.Set(EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_FAIL_SAFE_VALUE_MA, 0);
            dtm.Set(EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_FAIL_SAFE_VALUE_V, 0);
            dtm.Set(EParameterIdentifier.ACT20C_PARAM_ANALOG_OUTPUT_INVERTED, 0);
            using (var frame = Open(dtm))
            {
                var page = frame.Open("UI_TEXT_NAVIGATION_AREA_PARAMS_ONLINE_OUTPUT");
                var action = page.Controls.Find("fdtListboxErrorAction", true)[0].Controls.OfType<ComboBox>().First();
                Assert.Equal("analogOutputVoltageHoldLastValidAO", action.Text);
            }
        }
    
        [Fact]
        public void ObservePollsAndShowsProcessValues()
        {
            var dtm = new DtmStandIn();
            dtm.Set(EParameterIdentifier.P_INPUT_TYPE, 0x30);
            dtm.Set(EParameterIdentifier.P_USER_DEFINED_LOW, 4000);
            dtm.Set(EParameterIdentifier.P_USER_DEFINED_HIGH, 20000);
            dtm.Set(EParameterIdentifier.P_DISPLAY_UNIT, 1);
            dtm.Set(EParameterIdentifier.P_DISPLAY_2ND_UNIT, 0);
            dtm.Set(EParameterIdentifier.P_DISPLAY_FORMAT, 1);
            dtm.Set(EParameterIdentifier.P_DISPLAY_LOWER_LIMIT, 0);
            dtm.Set(EParameterIdentifier.P_DISPLAY_UPPER_LIMIT, 10000);
            // The output signal type matches the input type 0x30 and uses the same 4000 to 20000
            // span, so 8000 on the output reads as 8.0.
            dtm.Set(EParameterIdentifier.PO_AO_Signal, 0x30);
            dtm.Set(EParameterIdentifier.PO_AO_4mA, 4000);
            dtm.Set(EParameterIdentifier.PO_AO_20mA, 20000);
            dtm.Set(EParameterIdentifier.PAUXOBSERVE_Input, 12000);
            dtm.Set(EParameterIdentifier.PAUXOBSERVE_Output, 8000);
            using (var frame = Open(dtm))
            {
                var page = frame.Open("UI_TEXT_NAVIGATION_AREA_OBSERVE");
                // The observe page polls on its own, so the test waits 300 ms and pumps before
                // reading any control.
                System.Threading.Thread.Sleep(300);
                Frame.Pump();

                Assert.Equal(12.0, double.Parse(Frame.TextOf(page.Controls.Find("FdtTextControlAnalogIn", true)[0])));
                Assert.Equal(8.0, double.Parse(Frame.TextOf(page.Controls.Find("FdtTextControlAnalogOut", true)[0])));
                // An input of 12 mA lies halfway between 4 and 20 mA. The expected main value 5.0
                // is half of the upper display limit 10000 read as 10, formatted with one decimal
                // in the current culture.
                Assert.Equal((5.0).ToString("F1"), page.Controls.Find("MainDisplay", true)[0].Controls.Find("ValueControl", true)[0].Text);

                // After one failed reply the page keeps polling and shows the next value.
                dtm.RequestReply = "Fail";
                // Each loop sleeps 100 ms ten times, about one second in all, and runs
                // Application.DoEvents so that timer ticks and replies are handled on this thread.
                for (int i = 0; i < 10; i++) { System.Threading.Thread.Sleep(100); Application.DoEvents(); }
                dtm.RequestReply = "Success";
                // The new input 16000 is set only after replies succeed again, so seeing 16.0
                // proves that polling went on after the failure.
                dtm.Set(EParameterIdentifier.PAUXOBSERVE_Input, 16000);
                for (int i = 0; i < 10; i++) { System.Threading.Thread.Sleep(100); Application.DoEvents(); }
                Assert.Equal(16.0, double.Parse(Frame.TextOf(page.Controls.Find("FdtTextControlAnalogIn", true)[0])));
            }
        }

        [Theory]
        [InlineData(6, 7, 300.0)]     // 5 l/s is 300 l/min
        [InlineData(9, 10, 0.005)]    // 5 l is 0.005 m3
        [InlineData(12, 11, 5000.0)]  // 5 t is 5000 kg
        public void ObserveSecondDisplayConvertsTheMainValue(int unit, int secondUnit, double expected)
        {
            var dtm = new DtmStandIn();
            dtm.Set(EParameterIdentifier.P_INPUT_TYPE, 0x30);
            dtm.Set(EParameterIdentifier.P_USER_DEFINED_LOW, 4000);
            dtm.Set(EParameterIdentifier.P_USER_DEFINED_HIGH, 20000);
            dtm.Set(EParameterIdentifier.P_DISPLAY_UNIT, unit);
            dtm.Set(EParameterIdentifier.P_DISPLAY_2ND_UNIT, secondUnit);
            // Format 3 is used here, where the main-display test used format 1. Each case keeps
            // the same 12 mA input, which gives the main value 5 that the inline comments convert.
            dtm.Set(EParameterIdentifier.P_DISPLAY_FORMAT, 3);
            dtm.Set(EParameterIdentifier.P_DISPLAY_LOWER_LIMIT, 0);
            dtm.Set(EParameterIdentifier.P_DISPLAY_UPPER_LIMIT, 10000);
            dtm.Set(EParameterIdentifier.PO_AO_Signal, 0x30);
            dtm.Set(EParameterIdentifier.PO_AO_4mA, 4000);
            dtm.Set(EParameterIdentifier.PO_AO_20mA, 20000);
            dtm.Set(EParameterIdentifier.PAUXOBSERVE_Input, 12000);
            dtm.Set(EParameterIdentifier.PAUXOBSERVE_Output, 8000);
            using (var frame = Open(dtm))
            {
                var page = frame.Open("UI_TEXT_NAVIGATION_AREA_OBSERVE");
                System.Threading.Thread.Sleep(300);
                Frame.Pump();

                Assert.Equal(expected, double.Parse(page.Controls.Find("SecondDisplay", true)[0].Controls.Find("ValueControl", true)[0].Text));
            }
        }
    
        [Fact]
        public void DiagnosisDecodesStatusWordsAgainstConfiguredCategories()
        {
            var dtm = new DtmStandIn();
            // The configuration words (Ch1PV and DigOutputBitFlags) are kept apart from the raised
            // status words (TiSynthesisStaus and ChValStatus). The page must compare the bit
            // positions of the two kinds.
            dtm.Set(EParameterIdentifier.eParCh1PV, (1 << 7) | (1 << 8));       // failure configured: AI cable break, AI short circuit
            dtm.Set(EParameterIdentifier.eParCh2PV, 0);
            dtm.Set(EParameterIdentifier.eParDigInputBitFlags, 0);
            dtm.Set(EParameterIdentifier.eParDigOutputBitFlags, 1 << 9);         // out of specification configured: sensor supply
            dtm.Set(EParameterIdentifier.eParTiSynthesisStaus, 1 << 7);          // failure raised: AI cable break
            dtm.Set(EParameterIdentifier.eParModuleStatus, 0);
            dtm.Set(EParameterIdentifier.eParDrValStatus, 0);
            dtm.Set(EParameterIdentifier.eParChValStatus, 1 << 9);               // out of specification raised: sensor supply
            dtm.Set(EParameterIdentifier.eParEx1ValStatus, 0);
            dtm.Set(EParameterIdentifier.eParEx2ValStatus, 0);
            dtm.Set(EParameterIdentifier.eParEx3ValStatus, 0);
            using (var frame = Open(dtm))
            {
                var page = frame.Open("UI_TEXT_NAVIGATION_AREA_DIAGNOSIS");
                System.Threading.Thread.Sleep(400);
                Frame.Pump();

                // Nodes from the frame is used here instead of the TreeView's own Nodes
                // collection, so nodes at every level are searched by their text.
                var nodes = Frame.Nodes(((TreeView)page.Controls.Find("TVDiagnosis", true)[0]).Nodes).ToList();
                System.Func<string, int> state = text => nodes.First(n => n.Text == text).StateImageIndex;
                Assert.Equal(5, state("parameterCablebreakAtAI"));            // Failure
                Assert.Equal(1, state("parameterShortCircuitAtAI"));          // Good: configured, not raised
                Assert.Equal(3, state("parameterSensorSupplyOverloadAtAI"));  // OutOfSpecification
                Assert.Equal(0, state("parameterOutOfParameterizedRange"));   // None: not configured
            }
        }

        [Fact]
        public void DiagnosisRetriesTheRealTimeReadAfterAFailedReply()
        {
            // Every reply fails from the start. The page therefore never gets a real-time table,
            // and each later request counts as a retry.
            var dtm = new DtmStandIn { RequestReply = "Fail" };
            using (var frame = Open(dtm))
            {
                frame.Open("UI_TEXT_NAVIGATION_AREA_DIAGNOSIS");
                for (int i = 0; i < 10; i++) { System.Threading.Thread.Sleep(100); Application.DoEvents(); }

                // Within about one second at least two eREAD_RT_TAB requests must have gone out,
                // so one failure must not stop the reads.
                Assert.True(dtm.Requests.Count(r => r == ERequestType.eREAD_RT_TAB) >= 2);
            }
        }
    
        [Fact]
        public void ConditionMonitoringShowsDeviceValuesAndResetsMinimum()
        {
            var dtm = new DtmStandIn();
            dtm.Set(EParameterIdentifier.INPUT_TYPE, 0x30);
            dtm.Set(EParameterIdentifier.INPUT_START, 4000);
            dtm.Set(EParameterIdentifier.INPUT_END, 20000);
            dtm.Set(EParameterIdentifier.OUTPUT_TYPE, 0x30);
            dtm.Set(EParameterIdentifier.MINIMUM_RANGE_CURRENT, 4000);
            dtm.Set(EParameterIdentifier.MAXIMUM_RANGE_CURRENT, 20000);
            dtm.Set(EParameterIdentifier.TIME_OPERATING, 1234);
            // The temperatures are stored in tenths of a degree: 455 is shown as 45.5.
            dtm.Set(EParameterIdentifier.MAX_TEMPERATURE, 455);
            dtm.Set(EParameterIdentifier.ACTUAL_TEMPERATURE, 300);
            // The minimum input current 4100 is shown as 4.1 mA, with the same factor of 1000 used
            // on the input page.
            dtm.Set(EParameterIdentifier.MIN_INPUT_CURRENT, 4100);
            dtm.Set(EParameterIdentifier.MAX_INPUT_CURRENT, 19000);
            dtm.Set(EParameterIdentifier.MIN_OUT_CURRENT, 4000);
            dtm.Set(EParameterIdentifier.MAX_OUT_CURRENT, 20000);
            dtm.Set(EParameterIdentifier.CURRENT_INPUT, 12000);
            dtm.Set(EParameterIdentifier.OUTPUT, 8000);
            using (var frame = Open(dtm))
            {
                var page = frame.Open("UI_TEXT_NAVIGATION_AREA_CONDITION_MONITORING");
                System.Threading.Thread.Sleep(300);
                Frame.Pump();

                Assert.Equal("1234", Frame.TextOf(page.Controls.Find("CtcOperatingTime", true)[0]));
                Assert.Equal(4.1, double.Parse(Frame.TextOf(page.Controls.Find("CtcAnalogInMin", true)[0])));

                ((Button)page.Controls.Find("BAnalogInMinReset", true)[0]).PerformClick();

                // The reset writes "0" to MIN_INPUT_CURRENT in data set 1 and nothing else, even
                // though the page also shows the maximum and the output values.
                Assert.Equal(new[] { System.Tuple.Create(1u, EParameterIdentifier.MIN_INPUT_CURRENT, "0") }, dtm.Writes.ToArray());

                var maxTemperature = page.Controls.Find("CtcMaxDeviceTemp", true)[0];
                Assert.Equal(45.5, double.Parse(Frame.TextOf(maxTemperature)));
                ((ToolStripButton)frame.Find<ToolStrip>("_toolStrip").Items["_cmdToggleTemperatureUnit"]).Checked = true;
                Frame.Pump();
                // Checking the toolbar button switches to Fahrenheit: 45.5 × 9 / 5 + 32 = 81.9 +
                // 32 = 113.9.
                Assert.Equal(113.9, double.Parse(Frame.TextOf(maxTemperature)));
            }
        }
    
        [Fact]
        public void ProcessAlarmsLightTheLimitsTheValueCrossed()
        {
            var dtm = new DtmStandIn();
            dtm.Set(EParameterIdentifier.EParameterIdentifierLowLowMeasurementLimit, 4000);
            dtm.Set(EParameterIdentifier.EParameterIdentifierLowMeasurementLimit, 6000);
            dtm.Set(EParameterIdentifier.EParameterIdentifierHighMeasurementLimit, 16000);
            dtm.Set(EParameterIdentifier.EParameterIdentifierHighHighMeasurementLimit, 18000);
            // The value 17000 is above the high limit 16000 but below the high-high limit 18000,
            // so only the high light may turn red.
            dtm.Set(EParameterIdentifier.EParameterIdentifierAiScaledValue, 17000);
            using (var frame = Open(dtm))
            {
                var page = frame.Open("UI_TEXT_NAVIGATION_AREA_PROCESS_ALARMS");
                System.Threading.Thread.Sleep(300);
                Frame.Pump();

                // Each light is checked through its view-model value, not its drawing. The control
                // names are used as they stand.
                System.Func<string, string> light = name => ((Controls.FdtStateControl.FdtStateControl)page.Controls.Find(name, true)[0]).ViewModelElement.Value;
                Assert.Equal("RedOn", light("highSate"));
                Assert.Equal("GreenOn", light("highHighSate"));
                Assert.Equal("GreenOn", light("lowSate"));

                // After one failed reply the page keeps polling and shows the next value.
                dtm.RequestReply = "Fail";
                for (int i = 0; i < 10; i++) { System.Threading.Thread.Sleep(100); Application.DoEvents(); }
                dtm.RequestReply = "Success";
                // The value 19000 passes 18000, so after polling resumes the high-high light must
                // turn red too.
                dtm.Set(EParameterIdentifier.EParameterIdentifierAiScaledValue, 19000);
                for (int i = 0; i < 10; i++) { System.Threading.Thread.Sleep(100); Application.DoEvents(); }
                Assert.Equal("RedOn", light("highHighSate"));
            }

            // With no process value seeded the page cannot judge any limit, and it must report
            // InvalidValue and not a load error.
            dtm = new DtmStandIn();   // the limits read, the process value does not
            dtm.Set(EParameterIdentifier.EParameterIdentifierLowLowMeasurementLimit, 4000);
            dtm.Set(EParameterIdentifier.EParameterIdentifierLowMeasurementLimit, 6000);
            dtm.Set(EParameterIdentifier.EParameterIdentifierHighMeasurementLimit, 16000);
            dtm.Set(EParameterIdentifier.EParameterIdentifierHighHighMeasurementLimit, 18000);
            using (var frame = Open(dtm))
            {
                var page = frame.Open("UI_TEXT_NAVIGATION_AREA_PROCESS_ALARMS");
                System.Threading.Thread.Sleep(300);
                Frame.Pump();

                Assert.Equal(SydaRio.DtmManager.DtmUi.ViewModel.ParameterState.InvalidValue, ((IParameterView)page).PageState);
            }
        }

        [Fact]
        public void AdditionalFunctionsRequestTheResets()
        {
            var dtm = new DtmStandIn();
            using (var frame = Open(dtm))
            {
                var page = frame.Open("UI_TEXT_NAVIGATION_AREA_ADDITIONAL_FUNCTIONS");
                ((Button)page.Controls.Find("btnComm", true)[0]).PerformClick();
                ((Button)page.Controls.Find("btnAll", true)[0]).PerformClick();

                // Only the last two requests are compared, so requests made while the page opened
                // do not matter. The button order must be kept.
                Assert.Equal(new[] { ERequestType.ResetCommunication, ERequestType.ResetAll }, dtm.Requests.Skip(dtm.Requests.Count - 2).ToArray());
            }
        }
    
        [Fact]
        public void InputWhoseDeviceReadFailsIsNotAvailableAndWritesNothing()
        {
            // Reads fail before the page opens, so even the seeded P_LOWLOW of 5000 must not make
            // the page usable.
            var dtm = new DtmStandIn { RequestReply = "Fail" };
            dtm.Set(EParameterIdentifier.P_LOWLOW, 5000);
            using (var frame = Open(dtm))
            {
                var page = frame.Open("UI_TEXT_NAVIGATION_AREA_PARAMS_ONLINE_INPUT");
                Assert.Equal(SydaRio.DtmManager.DtmUi.ViewModel.ParameterState.LoadError, ((IParameterView)page).PageState);

                Frame.Type(page.Controls.Find("ctcLimitLowLow", true)[0], "5.5");
                frame.Press("Apply");

                // A page in LoadError must not send the typed value on Apply: Writes stays empty.
                Assert.Empty(dtm.Writes);
            }
        }

        [Fact]
        public void WholeNumberRangeAcceptsANegativeValueInside()
        {
            // The validator type is looked up by its full name in the view's assembly and built by
            // reflection, not by naming it in code.
            var type = typeof(ParameterView).Assembly.GetType("Act20cParameterUI.UiParameterInput.ValidatorNumericRangeFdtDouble");
            // The range is −10 to 10 in the invariant culture, so "-5" is parsed with a minus sign
            // and a dot as in that culture.
            var validator = (SydaRio.DtmManager.DtmUi.ViewModel.IValidator)System.Activator.CreateInstance(type, -10.0, 10.0, System.Globalization.CultureInfo.InvariantCulture, 0, null);
            Assert.True(validator.IsValid("-5"));
        }
    }
}
