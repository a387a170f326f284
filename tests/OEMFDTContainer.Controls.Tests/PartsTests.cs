/*
 * Exercises the container's WinForms parts one at a time: the DTM function context menu built from
 * an XML template, the device and project property dialogs, the progress dialog, the error
 * reporter's log file, the DTM message dialog, and the status and action areas. Most tests build
 * their control inside Host.Run. They drive it by clicking buttons or raising events, then assert
 * on texts, enabled states and the values that come back. The catalog-based tests take device type
 * entry 2 from Host.Catalog and, for the menu, open it as a DTM in a new FrameProject. The status
 * and action areas are fed by the two private fakes at the end, which return fixed values and turn
 * most events into no-ops.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cynorix.ClrExtension;
using Cynorix.Dtm;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Fdt;
using OEMFDTContainer.Controls.ButtonlessUi;
using OEMFDTContainer.Controls.Project_View;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;
using OEMFDTContainer.Runtime.DTMCatalogData;
using Xunit;

namespace OEMFDTContainer.Controls.Tests
{
    public class PartsTests
    {
        /// <summary>
        /// The template names two standard functions with captions and help texts. Its menu has
        /// Parameterize at the top, then a separator, then a More submenu holding Observe. The
        /// captions in StandardFunctionNames are the texts the built menu is expected to show, not
        /// the appIDs.
        /// </summary>
        private const string Template =
            "<Main><StandardFunctionNames>" +
            "<Data appID='fdtParameterize' caption='Parameter...' help='Edit the parameters'/>" +
            "<Data appID='fdtObserve' caption='Measured values' help='Observe'/>" +
            "</StandardFunctionNames><MenuTemplate>" +
            "<StandardMenu appID='fdtParameterize'/><Separator/>" +
            "<SubMenu appID='more' caption='More'><StandardMenu appID='fdtObserve'/></SubMenu>" +
            "</MenuTemplate></Main>";

        [Fact]
        public void FunctionMenuFollowsTheTemplate()
        {
            DTMCatalog catalog = Host.Catalog();
            // Device type entry 2 is added to a fresh project outside the UI run, and its DTM is
            // opened inside it, so BuildMenu works on a live DTM.
            IDTMListItem monitor = new FrameProject(catalog, null).DTMs.AddDtm(TypeInfoProvider.Create(catalog.DeviceTypes[2]));
            Host.Run(() =>
            {
                var ctrl = new DTMFunctionMenuCtrl();
                ctrl.LoadMenuTemplate(Template);
                ContextMenu menu = ctrl.BuildMenu(monitor.OpenDTM());
                // The top level follows the template order, the Separator element becomes a "-"
                // item, and the submenu takes its caption attribute rather than its appID.
                Assert.Equal(new[] { "Parameter...", "-", "More" }, menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
                MenuItem observe = menu.MenuItems[2].MenuItems[0];
                Assert.Equal("Measured values", observe.Text);
                // Observe stays in the menu but is disabled for this DTM. The More submenu, whose
                // only entry it is, is disabled along with it.
                Assert.False(observe.Enabled);
                Assert.False(menu.MenuItems[2].Enabled);

                FunctionItem clicked = null;
                ctrl.DTMContextFunctionMenuClicked += (s, e) => clicked = e.FunctionItem;
                // Clicking the first item raises DTMContextFunctionMenuClicked with the function
                // behind it, which must be an ExecutableFunction carrying the parameterize
                // function id.
                menu.MenuItems[0].PerformClick();
                Assert.Equal(DTMProxy.ParameterizeFunctionId, ((ExecutableFunction)clicked).FunctionId);
            });
        }

        [Fact]
        public void FunctionMenuDropsTemplateEntriesTheDtmDoesNotOffer()
        {
            DTMCatalog catalog = Host.Catalog();
            IDTMListItem monitor = new FrameProject(catalog, null).DTMs.AddDtm(TypeInfoProvider.Create(catalog.DeviceTypes[2]));
            Host.Run(() =>
            {
                var ctrl = new DTMFunctionMenuCtrl();
                // This appends a Tools submenu whose only entry is fdtDiagnosis, which has no
                // caption in StandardFunctionNames. Unlike Observe, it is not kept disabled: the
                // whole Tools submenu is left out, so the top level stays Parameter..., -, More.
                ctrl.LoadMenuTemplate(Template.Replace("</MenuTemplate>",
                    "<SubMenu appID='tools' caption='Tools'><StandardMenu appID='fdtDiagnosis'/></SubMenu></MenuTemplate>"));
                ContextMenu menu = ctrl.BuildMenu(monitor.OpenDTM());
                Assert.Equal(new[] { "Parameter...", "-", "More" }, menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
            });
        }

        [Fact]
        public void DevicePropertiesComeFromFdt12AndFdt2TypeXml()
        {
            DeviceTypeInfoEntry entry = Host.Catalog().DeviceTypes[2];
            var manager = new DialogPropertiesManager();
            // Properties read from the entry as the catalog supplies it give the information text,
            // the DTM name and the classification.
            DeviceProperties fdt2 = manager.GetDeviceProperties(entry);
            Assert.Equal("Temperature Monitor device", fdt2.DeviceInformation);
            Assert.Equal("Telsarel DTMs", fdt2.DtmName);
            Assert.Equal("temperature", fdt2.DeviceClassification);

            // Replacing FDTXml with an FDT 1.2 DtmDeviceType element makes DeviceInformation come
            // from its deviceTypeInformation attribute instead of the text read above.
            entry.FDTXml = "<fdt:DtmDeviceType xmlns:fdt='x-schema:FDTDataTypesSchema.xml' deviceTypeInformation='4..20 mA transmitter'/>";
            Assert.Equal("4..20 mA transmitter", manager.GetDeviceProperties(entry).DeviceInformation);
        }

        [Fact]
        public void ProjectDescriptionIsKeptInTheCustomAttribute()
        {
            var project = new FrameProject(Host.Catalog(), null);
            IPropertiesManager manager = new DialogPropertiesManager();
            // The second lambda is handed the properties form that DisplayProjectProperties opens.
            // It types two lines into the comment box and presses OK, so the values are stored
            // only through the dialog's own OK path.
            Host.Run(() => manager.DisplayProjectProperties(false, project, null), form =>
            {
                ((TextBox)form.Controls.Find("commentTextBox", true).Single()).Lines = new[] { "Plant A", "Line 2" };
                Host.Click(form, "btnOK");
            });
            // The description is stored as a project custom attribute under this key. Reading the
            // properties back yields the same two lines as separate entries, not one joined
            // string.
            Assert.True(project.CustomAttributes.Exists("CXProfibus_ProjectProperties"));
            Assert.Equal(new[] { "Plant A", "Line 2" }, manager.GetProjectProperties(project).ProjectDescription);
        }

        [Fact]
        public void ProgressDialogShowsProgressAndAsksToCancel()
        {
            Host.Run(() =>
            {
                var dialog = new ProgressDialog();
                bool cancelAsked = false;
                // The last argument is the cancel callback, and the flag records whether the
                // dialog called it.
                dialog.Initialize("DTM1", "Upload", () => cancelAsked = true);
                dialog.Show();
                // Progress is pushed through the IProgressUi interface. At 40 percent with a
                // message, both the bar value and the message label must follow.
                Fdt.Frame.Ui.IProgressUi progress = dialog;
                progress.UpdateProgress(new ProgressInfo { Message = "Reading", PercentComplete = 40 });
                Assert.Equal(40, dialog.Controls.OfType<ProgressBar>().Single().Value);
                Assert.Equal("Reading", dialog.Controls.Find("_lblMessage", false).Single().Text);
                // Pressing Cancel must call the callback and leave the Cancel button disabled
                // afterwards.
                Host.Click(dialog, "_btnCancel");
                Assert.True(cancelAsked);
                Assert.False(dialog.Controls.Find("_btnCancel", false).Single().Enabled);
            });
        }

        [Fact]
        public void ErrorReportIsAppendedToTheLogFile()
        {
            // A fresh temp name is taken and its file deleted, so the reporter starts with no file
            // and everything read back is its own output.
            string log = Path.GetTempFileName();
            File.Delete(log);
            Host.Run(() =>
            {
                var reporter = new Reporter(false);
                reporter.SetInformations("V 1.0", log);
                // Send returns false for both reports here; what matters is what lands in the
                // file.
                Assert.False(reporter.Send("first", new string[0]));
                Assert.False(reporter.Send("second", new string[0]));
            });
            string nl = Environment.NewLine;
            // Trace: each report writes the version line and then its message. One blank line
            // stands between the two reports and none follows the last, so simply appending a
            // separator after every report would not match.
            Assert.Equal("V 1.0" + nl + "first" + nl + nl + "V 1.0" + nl + "second" + nl, File.ReadAllText(log));
        }

        /// <summary>
        /// Each case names a button set and its default button. The expected result is that
        /// default's answer; for example, YesNoCancel with default button 2 gives No, and
        /// AbortRetryIgnore with the Ignore default gives Ignore.
        /// </summary>
        [Theory]
        [InlineData(DTMDialog.MessageButtonsEnum.msgButtonsYesNoCancel, DTMDialog.DefaultMessageButtonsEnum.msgDefaultButtons2, DTMDialog.ResultMessageEnum.msgResultNo)]
        [InlineData(DTMDialog.MessageButtonsEnum.msgButtonsYesNoCancel, DTMDialog.DefaultMessageButtonsEnum.msgDefaultButtonsCancel, DTMDialog.ResultMessageEnum.msgResultCancel)]
        [InlineData(DTMDialog.MessageButtonsEnum.msgButtonsAbortRetryIgnore, DTMDialog.DefaultMessageButtonsEnum.msgDefaultButtonsIgnore, DTMDialog.ResultMessageEnum.msgResultIgnore)]
        public void EnterAnswersTheDefaultButtonTheDtmAsksFor(DTMDialog.MessageButtonsEnum buttons, DTMDialog.DefaultMessageButtonsEnum defaultButton, DTMDialog.ResultMessageEnum expected)
        {
            var result = DTMDialog.ResultMessageEnum.msgResultNone;
            Host.Run(() => result = new ProjectViewDialog(null, false).ShowDialog("DTM1", "Save?", "DTM", buttons,
                DTMDialog.MessageTypeEnum.msgQuestion, defaultButton, null, null),
                form => ((Button)form.ActiveControl).PerformClick()); // Enter presses the focused default button
            Assert.Equal(expected, result);
        }

        [Fact]
        public void StatusAreaShowsTheConnectionState()
        {
            Host.Run(() =>
            {
                // The state starts as Connected so the first text can be checked before any event
                // is raised.
                var status = new FakeStatus { OnlineState = OnlineState.Connected };
                var area = new StatusArea();
                var form = new Form();
                form.Controls.Add(area);
                form.Show();
                // Initialize runs after the form is shown and must show the current state straight
                // away. The first item of the area's status strip is the connection state.
                area.Initialize(status);
                ToolStripItem connection = area.Controls.OfType<StatusStrip>().Single().Items[0];
                Assert.Equal(Texts.DTMConnectionStates.Connected, connection.Text);

                status.OnlineState = OnlineState.Disconnected;
                // Raising OnlineStateChanged after the property changes makes the area show the
                // Disconnected text.
                status.RaiseOnline();
                Assert.Equal(Texts.DTMConnectionStates.Disconnected, connection.Text);
            });
        }

        [Fact]
        public void ActionAreaOffersTheStandardActions()
        {
            Host.Run(() =>
            {
                var actions = new FakeActions();
                var area = new ActionArea { Width = 400, Height = 34 };
                var form = new Form();
                form.Controls.Add(area);
                form.Show();
                area.Initialize(actions, null);
                // Buttons sorted by their left edge come out in the order of the fake's
                // ActionItemSet: Close, then Apply.
                Assert.Equal(new[] { "Close", "Apply" }, area.Controls.OfType<Button>().OrderBy(b => b.Left).Select(b => b.Text));
                area.Controls.OfType<Button>().Single(b => b.Text == "Apply").PerformClick();
                // Clicking a button calls InvokeStandardAction with that button's action id, which
                // the fake records.
                Assert.Equal(StandardActionId.Apply, actions.Invoked);
            });
        }

        /// <summary>
        /// Offers two standard actions and records the last one invoked. The set-changed event
        /// discards its handlers, so the area never hears of a change.
        /// </summary>
        private class FakeActions : IStandardActions
        {
            public StandardActionId? Invoked;
            public event StandardActionItemSetChangedHandler StandardActionItemSetChanged { add { } remove { } }
            public FdtList<StandardActionItem> ActionItemSet { get; } =
                new FdtList<StandardActionItem>(new StandardActionItem(true, StandardActionId.Close), new StandardActionItem(true, StandardActionId.Apply));
            public void InvokeStandardAction(StandardActionId action) => Invoked = action;
        }

        /// <summary>
        /// Only OnlineStateChanged keeps its handlers, and every other event drops its subscribers.
        /// The properties are fixed apart from OnlineState, and both device-status read calls throw
        /// NotSupportedException.
        /// </summary>
        private class FakeStatus : IUiStatusFacade
        {
            public event OnlineStateChangedEventHandler OnlineStateChanged;
            public event CommunicationInProgressChangedEventHandler CommunicationInProgressChanged { add { } remove { } }
            public event ModifiedInDtmChangedEventHandler ModifiedInDtmChanged { add { } remove { } }
            public event ModifiedInDeviceChangedEventHandler ModifiedInDeviceChanged { add { } remove { } }
            public event DataSourceChangedHandler DataSourceChanged { add { } remove { } }
            public event ParametersSummaryStateChangedHandler ParametersSummaryStateChanged { add { } remove { } }
            public event ServiceModeActiveChangedHandler ServiceModeActiveChanged { add { } remove { } }
            public event DeviceStatusChangedEventHandler DeviceStatusChanged { add { } remove { } }
            public bool IsCommunicationAllowed => true;
            public OnlineState OnlineState { get; set; }
            public bool CommunicationInProgress => false;
            public DataSource DataSource => DataSource.DataSet;
            public ModificationInDtm ModifiedInDtm => default(ModificationInDtm);
            public ModificationInDevice? ModifiedInDevice => null;
            public ParametersSummaryState ParameterSummaryState => ParametersSummaryState.AllValuesValid;
            public bool ServiceModeIsActive => false;
            public string ServiceModeDescriptor => null;
            public bool SupportsOnlineOperation => true;
            public DeviceStatus CachedDeviceStatus => null;
            public IAsyncResult BeginReadDeviceStatus(ProgressCallback progress, AsyncCallback callback, object asyncState) => throw new NotSupportedException();
            public DeviceStatus EndReadDeviceStatus(IAsyncResult asyncResult) => throw new NotSupportedException();
            /// <summary>
            /// Fires OnlineStateChanged with an empty Guid, the current state and null. It needs a
            /// subscriber, or the invoke throws NullReferenceException.
            /// </summary>
            public void RaiseOnline() => OnlineStateChanged(Guid.Empty, OnlineState, null);
        }
    }
}
