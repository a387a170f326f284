/*
 * Exercises ParameterView hosted in a Frame and fed by a DtmStandIn, checking how the DTM's state
 * and layout shape the navigation tree and view model, and how edited values travel back to the
 * DTM. Each test builds a DtmStandIn, optionally seeds parameters or a layout item, and wraps a
 * new ParameterView in a Frame given an id string. Disposing the Frame ends each case. The tree is
 * looked up by the control name "NavigationTree", so the assertions rely on the view using that
 * name.
 */
using System.Linq;
using System.Windows.Forms;
using ACT20CInterfacesLib;
using Act20cParameterUI.Controls.TableControl;
using SydaRio.DtmManager.DtmUi.ViewModel;
using Xunit;

namespace Act20cParameterUI.Tests
{
    public class ParameterViewTests
    {
        /// <summary>
        /// Returns the text of each top-level node only, in tree order; child nodes are not
        /// counted, so the totals 8 and 4 below refer to root entries.
        /// </summary>
        private static string[] Roots(Frame frame)
        {
            return frame.Find<TreeView>("NavigationTree").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        [Fact]
        public void InitBuildsOnlineAndOfflineNavigation()
        {
            var dtm = new DtmStandIn();
            // With the default DtmStandIn state and id "2", the view must be initialized with
            // eight roots, and the online parameter root must be both present and the node
            // selected first.
            using (var frame = new Frame(new ParameterView(), dtm, "2"))
            {
                Assert.True(frame.Initialized);
                Assert.Equal(8, Roots(frame).Length);
                Assert.Contains("UI_TEXT_NAVIGATION_AREA_PARAMETER_ONLINE", Roots(frame));
                Assert.Equal("UI_TEXT_NAVIGATION_AREA_PARAMETER_ONLINE", frame.Find<TreeView>("NavigationTree").SelectedNode.Text);
            }

            // With State set to "Configured" and id "1", exactly four roots are expected.
            // Assert.Equal on arrays also checks their order, and the offline parameter root takes
            // the place of the online one.
            dtm = new DtmStandIn { State = "Configured" };
            using (var frame = new Frame(new ParameterView(), dtm, "1"))
            {
                Assert.Equal(new[]
                {
                    "UI_TEXT_NAVIGATION_AREA_INFORMATION", "UI_TEXT_NAVIGATION_AREA_IDENTIFICATION",
                    "UI_TEXT_NAVIGATION_AREA_COMMUNICATION_PARAMS", "UI_TEXT_NAVIGATION_AREA_PARAMETER_OFFLINE"
                }, Roots(frame));
            }
        }

        [Fact]
        public void InitRefusesACallWithoutTheFunctionCallSchema()
        {
            var view = new ParameterView();
            // Init is reached through the explicit interface with a bare FDT element as its second
            // argument, and must return false. No Frame owns this view, so it is disposed by hand.
            Assert.False(((Jigfdt.Fdt100.IDtmActiveXControl)view).Init("1", "<FDT/>", new DtmStandIn()));
            view.Dispose();
        }

        [Fact]
        public void UpdateUiWithTheDtmGoneOfflineRebuildsNavigation()
        {
            var dtm = new DtmStandIn();
            using (var frame = new Frame(new ParameterView(), dtm, "2"))
            {
                // The state changes only after construction, so this passes through UpdateUI on
                // the DTM's control rather than through Init. After Frame.Pump the roots must drop
                // from eight to four and the status area must report Offline.
                dtm.State = "Configured";
                dtm.Control.UpdateUI(1, dtm.GetDTMInfo());
                Frame.Pump();

                Assert.Equal(4, Roots(frame).Length);
                Assert.Equal(ConnectionState.Offline, ((ParameterView)frame.View).ViewModel.StatusArea.ConnectionState);
            }
        }

        [Fact]
        public void LayoutAndDtmInfoMapToTheViewModel()
        {
            var dtm = new DtmStandIn();
            // The layout holds one GenericView "V1" and a navigation group "Group" with one entry
            // bound to V1. The test expects that entry, not the group, to become the active
            // element. DeviceName is asserted without being set here, so it comes from the
            // DtmStandIn's own DTM info.
            dtm.Items["Layout"] =
                "<UILayoutDescription>" +
                "<ApplicationArea enableIconTooltip='true'>" +
                "<GenericView viewId='V1' label='Values' layoutManager='Column'>" +
                "<FdtTextControl tag='T1' label='Tag name' stringLength='8'><Validator type='numericRange' min='0' max='9'/></FdtTextControl>" +
                "</GenericView></ApplicationArea>" +
                "<NavigationArea><Entry label='Group'><Entry label='Values' assignedApplicationViewId='V1'/></Entry></NavigationArea>" +
                "</UILayoutDescription>";
            using (var frame = new Frame(new ParameterView(), dtm, "2"))
            {
                var viewModel = ((ParameterView)frame.View).ViewModel;
                var group = viewModel.Navigation.RootElements.Single();
                Assert.Equal("Group", group.Label);
                Assert.Equal("V1", group.ChildItems.Single().ApplicationViewId);
                Assert.Same(group.ChildItems.Single(), viewModel.Navigation.ActiveElement);
                Assert.Equal("ACT20C test", viewModel.IdentificationArea.DeviceName);
                Assert.Equal(ConnectionState.Online, viewModel.StatusArea.ConnectionState);
            }
        }

        [Fact]
        public void OkAppliesAllPagesAndAsksTheFrameToClose()
        {
            var dtm = new DtmStandIn();
            // Both identification values are seeded so the page has data. Typing "NEW" into
            // fdtComment must enable OK. Pressing OK must store the comment in the DTM and record
            // one close request, "invoke-1".
            dtm.Set(EParameterIdentifier.EId_PID_COMMENT, "OLD");
            dtm.Set(EParameterIdentifier.EId_PID_LAST_CHANGE_DATE, "0");
            using (var frame = new Frame(new ParameterView(), dtm, "2"))
            {
                var page = frame.Open("UI_TEXT_NAVIGATION_AREA_IDENTIFICATION");
                Frame.Type(page.Controls.Find("fdtComment", true)[0], "NEW");
                Assert.True(frame.Find<Button>("OK").Enabled);

                frame.Press("OK");

                Assert.Equal("NEW", dtm[1, EParameterIdentifier.EId_PID_COMMENT]);
                Assert.Equal(new[] { "invoke-1" }, dtm.Closed.ToArray());
            }
        }

        [Fact]
        public void ParameterPageWritesTheChosenStatusCategory()
        {
            var dtm = new DtmStandIn();
            // Each NE107 category is a bit mask, and bit 7 is set only in MaintenanceRequired. The
            // row tagged AiCabelBreak shows MaintenanceRequired, so that row maps to bit 7.
            // AoSignalDeviation's bit is in no mask, so it shows "None".
            dtm.Set(EParameterIdentifier.eParNe107Failure, 0);
            dtm.Set(EParameterIdentifier.eParNe107CheckFunction, 1 << 14);   // overload at AO
            dtm.Set(EParameterIdentifier.eParNe107MaintenanceRequired, 1 << 7);
            dtm.Set(EParameterIdentifier.eParNe107OutOfSpecification, 0);
            using (var frame = new Frame(new ParameterView(), dtm, "2"))
            {
                var page = frame.Open("UI_TEXT_NAVIGATION_AREA_PARAMETER_ONLINE");
                var row = Frame.All(page).OfType<MultiRadioControl>().First(r => r.ViewModelElement.Tag == "AiCabelBreak");
                Assert.Equal("MaintenanceRequired", row.ViewModelElement.Value);
                Assert.Equal("None", Frame.All(page).OfType<MultiRadioControl>().First(r => r.ViewModelElement.Tag == "AoSignalDeviation").ViewModelElement.Value);

                // Choosing the failure column and pressing Apply must move bit 7: Failure becomes
                // 1 << 7 = 128, written as "128", and MaintenanceRequired falls from 128 to 0. So
                // a choice clears the bit from its old category as well as setting it in the new
                // one.
                row.Controls.OfType<RadioButton>().First().PerformClick();   // the failure column
                frame.Press("Apply");

                Assert.Equal((1 << 7).ToString(), dtm[1, EParameterIdentifier.eParNe107Failure]);
                Assert.Equal("0", dtm[1, EParameterIdentifier.eParNe107MaintenanceRequired]);
            }
        }
    }
}
