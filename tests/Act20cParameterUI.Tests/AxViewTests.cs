using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ACT20MParameterInput;
using SydaRio.DtmManager.DtmUi.ViewModel;
using Xunit;

namespace Act20cParameterUI.Tests
{
    /// <summary>The layout-driven user interface of 002, created and driven as a frame does.</summary>
    public class AxViewTests
    {
        /// <summary>
        /// ApplicationArea declares the views by viewId and NavigationArea the tree that points at
        /// them; entry 10 has no view of its own and holds entries 13 and 14, so RootViewIds gives
        /// 10 but not 13 or 14. Each Choice pairs a stored value (tag) with its caption, for
        /// example value 4 with '0..10 V'.
        /// </summary>
        private const string Layout =
            "<UILayoutDescription><ApplicationArea>" +
            "<GenericView viewId='1' label='Information' layoutManager='Column'><FdtStaticTextControl tag='TAG_Device' label='Device'/></GenericView>" +
            "<PR3114Identification viewId='2' label='Identification' layoutManager='Column'>" +
            "<FdtTextControl tag='TAG_SerialNumber'/><FdtTextControl tag='TAG_VerificationDate'/><FdtTextControl tag='TAG_CalibSwVersion'/>" +
            "<FdtTextControl tag='TAG_ChannelTag.Online'/><FdtTextControl tag='TAG_LastConfigUser'/><FdtTextControl tag='TAG_LastConfigDate'/>" +
            "<FdtTextControl tag='TAG_Notes'/></PR3114Identification>" +
            "<PR3114ParameterOutput viewId='14' label='Output.Online' layoutManager='Column'>" +
            "<ListBoxControl tag='TAG_VoltageOutputRange.Online'><ChoiceCollection><Choice tag='4' caption='0..10 V'/><Choice tag='5' caption='2..10 V'/></ChoiceCollection></ListBoxControl>" +
            "<ListBoxControl tag='TAG_CurrentOutputRange.Online'><ChoiceCollection><Choice tag='0' caption='0..20 mA'/><Choice tag='1' caption='4..20 mA'/></ChoiceCollection></ListBoxControl>" +
            "<ListBoxControl tag='TAG_OutputErrorAction.Online'><ChoiceCollection><Choice tag='0' caption='hold'/><Choice tag='1' caption='low'/><Choice tag='2' caption='high'/></ChoiceCollection></ListBoxControl>" +
            "<FdtTextControl tag='TAG_LimitOutputToRange.Online'/></PR3114ParameterOutput>" +
            "<PR3114ParameterInput viewId='13' label='Input.Online' layoutManager='Column'>" +
            "<TempSensorTypeControl label='Temperature' subTypeTag='TAG_TempSubType.Online' connTypeTag='TAG_TempConn.Online'>" +
            "<SubTypeChoices><Choice tag='0' caption='Pt100'/><Choice tag='1' caption='Ni100'/></SubTypeChoices>" +
            "<ConnTypeChoices><Choice tag='2' caption='2-wire'/><Choice tag='3' caption='3-wire'/></ConnTypeChoices></TempSensorTypeControl>" +
            "<TempSensorTypeControl label='Current' connTypeDisabled='true' subTypeTag='TAG_CurrentRange.Online'>" +
            "<SubTypeChoices><Choice tag='0' caption='0..20 mA'/><Choice tag='1' caption='4..20 mA'/></SubTypeChoices></TempSensorTypeControl>" +
            "</PR3114ParameterInput>" +
            "<PR3114Observe viewId='15' label='Observe' layoutManager='Column'>" +
            "<FdtTextControl tag='errorStatus'/><FdtTextControl tag='relativePV'/><FdtTextControl tag='outF'/><FdtTextControl tag='percentPVInt'/><FdtTextControl tag='displayValue'/><FdtTextControl tag='inputTypeBackup'/><FdtTextControl tag='temperatureUnitBackup'/><FdtTextControl tag='outputTypeBackup'/><FdtTextControl tag='vOutputRangeBackup'/><FdtTextControl tag='iOutputRangeBackup'/><FdtTextControl tag='linResLowBackup'/><" +
            "FdtTextControl tag='linResHighBackup'/><FdtTextControl tag='temperatureLowBackup'/><FdtTextControl tag='temperatureHighBackup'/><FdtTextControl tag='voltageRangeBackup'/><FdtTextControl tag='currentRangeBackup'/><FdtTextControl tag='displayLowBackup'/><FdtTextControl tag='displayHighBackup'/><FdtTextControl tag='calibRangeLowBackup'/><FdtTextControl tag='calibRangeHighBackup'/><FdtTextControl tag='useCalibBackup'/>" +
            "</PR3114Observe>" +
            "<PR3114Diagnose viewId='16' label='Diagnosis' layoutManager='Column'><FdtTextControl tag='errorStatus'/><FdtTextControl tag='measureStatus'/></PR3114Diagnose>" +
            "<GenericView viewId='18' label='Factory settings' layoutManager='Column'><FdtStaticTextControl tag='TAG_Factory' label='Factory settings'/></GenericView>" +
            "</ApplicationArea><NavigationArea>" +
            "<Entry label='Information' assignedApplicationViewId='1'/><Entry label='Identification' assignedApplicationViewId='2'/>" +
            "<Entry label='Parameters (Online)' assignedApplicationViewId='10'><Entry label='Input' assignedApplicationViewId='13'/><Entry label='Output' assignedApplicationViewId='14'/></Entry>" +
            "<Entry label='Observe' assignedApplicationViewId='15'/><Entry label='Diagnosis' assignedApplicationViewId='16'/>" +
            "<Entry label='Factory settings' assignedApplicationViewId='18'/>" +
            "</NavigationArea></UILayoutDescription>";

        private static DtmStandIn NewDtm()
        {
            var dtm = new DtmStandIn();
            dtm.Items["Layout"] = Layout;
            dtm.TagValues["TAG_SerialNumber"] = "SN-4711";
            dtm.TagValues["TAG_ChannelTag.Online"] = "TT-101";
            dtm.TagValues["TAG_Notes"] = string.Empty;
            dtm.TagValues["TAG_OutputType.Online"] = "1";
            dtm.TagValues["TAG_VoltageOutputRange.Online"] = "4";
            dtm.TagValues["TAG_CurrentOutputRange.Online"] = "1";
            dtm.TagValues["TAG_OutputErrorAction.Online"] = "0";
            dtm.TagValues["TAG_LimitOutputToRange.Online"] = "1";
            dtm.TagValues["TAG_InputType.Online"] = "0";
            // Zero for the Observe tags whose values no assertion depends on; the lines below set
            // the ones that get other values, including high ends (100, 1000) above the zero low
            // ends.
            foreach (var tag in new[] { "errorStatus", "relativePV", "percentPVInt", "displayValue", "inputTypeBackup", "temperatureUnitBackup",
                "vOutputRangeBackup", "linResLowBackup", "temperatureLowBackup", "voltageRangeBackup", "displayLowBackup",
                "calibRangeLowBackup", "calibRangeHighBackup", "useCalibBackup" })
                dtm.TagValues[tag] = "0";
            dtm.TagValues["outputTypeBackup"] = "0";   // current output (0), as on the output page
            dtm.TagValues["iOutputRangeBackup"] = "1";
            dtm.TagValues["currentRangeBackup"] = "1";
            dtm.TagValues["linResHighBackup"] = "100";
            dtm.TagValues["temperatureHighBackup"] = "100";
            dtm.TagValues["displayHighBackup"] = "1000";
            // The Observe page shows this as "12.000", and 8000000 as "8.000" in
            // ObserveShowsTheValuesThePollingBrings, that is, divided by 1 000 000 with three
            // decimals.
            dtm.TagValues["outF"] = "12000000";
            dtm.TagValues["measureStatus"] = "0";
            return dtm;
        }

        /// <summary>
        /// Casts frame.View, so this works only for frames built around an AxView, as every test
        /// here builds them.
        /// </summary>
        private static DtmUiViewModel ViewModel(Frame frame)
        {
            return ((AxView)frame.View).ViewModel;
        }

        /// <summary>
        /// Only top-level entries, in layout order; nested entries such as 13 and 14 under 10 are
        /// left out.
        /// </summary>
        private static string[] RootViewIds(Frame frame)
        {
            return ViewModel(frame).Navigation.RootElements.Select(e => e.ApplicationViewId).ToArray();
        }

        /// <summary>Selects the navigation element of the view, as a click in the tree does, and returns the view shown.</summary>
        private static Control Open(Frame frame, string viewId)
        {
            var tree = frame.Find<TreeView>("NavigationTree");
            // The search has to reach child nodes, since views 13 and 14 sit under entry 10; First
            // throws if no node has the id, for example one that the state removed from
            // navigation.
            tree.SelectedNode = Frame.Nodes(tree.Nodes).First(n => ((NavigationElementViewModel)n.Tag).ApplicationViewId == viewId);
            Frame.Pump();
            return frame.Find<SydaRio.DtmManager.DtmUi.WinFormsControls.ApplicationAreaControl>("ApplicationArea").CurrentView;
        }

        [Fact]
        public void InitBuildsOnlineAndOfflineNavigationFromTheLayout()
        {
            using (var frame = new Frame(new AxView(), NewDtm(), "2"))
            {
                Assert.True(frame.Initialized);
                // Online state: every top-level navigation entry of the layout in order, with view
                // 2 current.
                Assert.Equal(new[] { "1", "2", "10", "15", "16", "18" }, RootViewIds(frame));
                Assert.Equal("2", ViewModel(frame).ApplicationArea.CurrentViewId);
            }

            var dtm = NewDtm();
            dtm.State = "Configured";
            using (var frame = new Frame(new AxView(), dtm, "2"))
            {
                Assert.Equal(new[] { "1", "2", "18" }, RootViewIds(frame));
            }
        }

        [Fact]
        public void ValuesShowAndAnEditedValueGoesToTheDtmAndIsApplied()
        {
            var dtm = NewDtm();
            using (var frame = new Frame(new AxView(), dtm, "2"))
            {
                var view = Open(frame, "2");
                Assert.Equal("SN-4711", Frame.TextOf(view.Controls.Find("fdtTextSerialNr", true)[0]));
                var tag = view.Controls.Find("fdtTextChannelTag", true)[0];
                Assert.Equal("TT-101", Frame.TextOf(tag));

                Frame.Type(tag, "TT-102");
                frame.Press("Apply");

                // Assert.Equal on the whole list proves there are exactly these two writes: one
                // SetValue for the edited tag, ahead of the Apply entry. Opening view 2 writes
                // nothing and brings no poll entries.
                Assert.Equal(new[] { "SetValue::TAG_ChannelTag.Online=TT-102", "Apply=2" }, dtm.ItemWrites.ToArray());
            }
        }

        [Fact]
        public void UpdateUiReloadsValuesAndNavigation()
        {
            var dtm = NewDtm();
            using (var frame = new Frame(new AxView(), dtm, "2"))
            {
                var tag = Open(frame, "2").Controls.Find("fdtTextChannelTag", true)[0];
                dtm.TagValues["TAG_ChannelTag.Online"] = "TT-200";
                // The update carries view data for the changed tag, and the same control object
                // found before the call then shows TT-200, so no new lookup is needed.
                dtm.Control.UpdateUI(100, dtm.ViewData(new[] { "TAG_ChannelTag.Online" }));
                Frame.Pump();
                Assert.Equal("TT-200", Frame.TextOf(tag));

                dtm.State = "Configured";
                // With State now Configured, an update carrying the DTM info cuts navigation down
                // to entries 1, 2 and 18, as at start-up in the first test.
                dtm.Control.UpdateUI(1, dtm.GetDTMInfo());
                Frame.Pump();
                Assert.Equal(new[] { "1", "2", "18" }, RootViewIds(frame));
            }
        }

        [Fact]
        public void InputPageWritesTheChosenInputType()
        {
            var dtm = NewDtm();
            using (var frame = new Frame(new AxView(), dtm, "2"))
            {
                var view = Open(frame, "13");
                // Single throws unless exactly one radio button on the page reads Current.
                var current = Frame.All(view).OfType<RadioButton>().Single(r => r.Text == "Current");
                current.Checked = true;
                Frame.Pump();

                // Contains rather than Equal, since changing the input type may write other tags
                // too; the test only needs value 3 for TAG_InputType.Online.
                Assert.Contains("SetValue::TAG_InputType.Online=3", dtm.ItemWrites);
            }
        }

        [Fact]
        public void OutputPageShowsTheOutputTypeAndWritesTheChosenOne()
        {
            var dtm = NewDtm();
            using (var frame = new Frame(new AxView(), dtm, "2"))
            {
                var view = Open(frame, "14");
                var outputType = (ComboBox)view.Controls.Find("cbOutputType", true)[0];
                // Index 1 and the checked box come from the "1" values of TAG_OutputType.Online
                // and TAG_LimitOutputToRange.Online in NewDtm; choosing index 0 then writes 0.
                Assert.Equal(1, outputType.SelectedIndex);
                Assert.True(((CheckBox)view.Controls.Find("cbLimitToRange", true)[0]).Checked);

                outputType.SelectedIndex = 0;
                Frame.Pump();

                Assert.Contains("SetValue::TAG_OutputType.Online=0", dtm.ItemWrites);
            }
        }

        [Fact]
        public void ObserveShowsTheValuesThePollingBrings()
        {
            var dtm = NewDtm();
            using (var frame = new Frame(new AxView(), dtm, "2"))
            {
                var output = Open(frame, "15").Controls.Find("mTBOutputValue", true)[0];
                Assert.Equal("12.000", output.Text);

                dtm.TagValues["outF"] = "8000000";
                // Eight 100 ms sleeps, each followed by DoEvents, wait about 800 ms while letting
                // the UI thread run, longer than one 500 ms polling period, so a poll picks up the
                // new outF.
                for (int i = 0; i < 8; i++) { Thread.Sleep(100); Application.DoEvents(); }

                Assert.Equal("8.000", output.Text);
            }
        }

        [Fact]
        public void ObserveAndDiagnosisArePolledEvery500Ms()
        {
            var dtm = NewDtm();
            using (var frame = new Frame(new AxView(), dtm, "2"))
            {
                Open(frame, "15");
                for (int i = 0; i < 8; i++) { Thread.Sleep(100); Application.DoEvents(); }
                Open(frame, "16");
                for (int i = 0; i < 8; i++) { Thread.Sleep(100); Application.DoEvents(); }
                Open(frame, "2");
                // Counted after switching to view 2, so writes made by the switch are left out; an
                // unchanged count over the next 800 ms shows that view 2 is not polled and that
                // polling of 15 and 16 has stopped.
                int writes = dtm.ItemWrites.Count;
                for (int i = 0; i < 8; i++) { Thread.Sleep(100); Application.DoEvents(); }

                // Each polled view leaves its own entry: 301=15 for Observe and 300=16 for
                // Diagnosis.
                Assert.Contains("301=15", dtm.ItemWrites);
                Assert.Contains("300=16", dtm.ItemWrites);
                Assert.Equal(writes, dtm.ItemWrites.Count);
            }
        }

        [Fact]
        public void FactorySettingsInvokeTheDtmFunction()
        {
            var dtm = NewDtm();
            dtm.Items["FactorySettingsFunctionCall"] = "<FDT><FDTFunctionCall functionId='factory'/></FDT>";
            using (var frame = new Frame(new AxView(), dtm, "2"))
            {
                Open(frame, "18");
                Assert.Equal(new[] { "<FDT><FDTFunctionCall functionId='factory'/></FDT>" }, dtm.FunctionCalls.ToArray());
            }
        }

        [Fact]
        public void DiagnosisReadsTheErrorStatusAsHex()
        {
            var dtm = NewDtm();
            dtm.TagValues["errorStatus"] = "0A";
            using (var frame = new Frame(new AxView(), dtm, "16"))
            {
                Assert.NotNull(Open(frame, "16"));
                // "0A" fails a decimal parse, so a log with no "[Error]" entry shows the view
                // reads errorStatus as hexadecimal.
                Assert.DoesNotContain(ViewModel(frame).LogService.Messages, m => m.Contains("[Error]"));
            }
        }
    }
}
