/*
 * Exercises the user-defined transfer-function table. ParameterPairTableVm imports pairs from a
 * CSV file and exports them again, each time through a real Windows Forms file dialog. Page gives
 * the table an operation controller and records message-box texts, answering OK, while its unused
 * members return null or throw. WithFileDialog answers the dialog from a timer because the table's
 * command does not return until the dialog closes. Column builds the 101-entry float columns the
 * table is given.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt;
using Fdt.Frame.Ui;
using Cynorix.Dtm.Functions;
using Telsarel.Dtm.Act20pPriveLor.Gui.ParameterPairTableControl;
using Telsarel.Dtm.Act20pPriveLor.Gui.ViewModel;
using Xunit;
using Forms = System.Windows.Forms;

namespace Telsarel.Dtm.PriveLorTorteVo.Tests
{
    [Collection("PriveLor")] // one DTM at a time: the DTM keeps its scaling in static fields
    public class PriveLorCsvTests
    {
        /// <summary>The page's side of the runtime: operations run by the runtime stand-in, message boxes recorded.</summary>
        private class Page : IUserInterfaceFunctionComponent, IFrameUi
        {
            /// <summary>
            /// Any recorded text means the table reported something; the test expects none during
            /// import.
            /// </summary>
            public readonly List<string> Messages = new List<string>();
            public IDtmOperationController DtmOperation { get; } = new DtmOperationController();
            public IFrameUi FrameUi => this;
            /// <summary>
            /// The other overloads all end here, so every message box is recorded once and answered
            /// OK.
            /// </summary>
            public MessageBoxResult ShowMessageBox(string text, string caption, MessageBoxButton button) { Messages.Add(text); return MessageBoxResult.OK; }
            public MessageBoxResult ShowMessageBox(string text, string caption, MessageBoxButton button, MessageBoxImage icon) => ShowMessageBox(text, caption, button);
            public MessageBoxResult ShowMessageBox(string text) => ShowMessageBox(text, null, MessageBoxButton.OK);
            public MessageBoxResult ShowMessageBox(string text, string caption) => ShowMessageBox(text, caption, MessageBoxButton.OK);
            public MessageBoxResult ShowMessageBox(string text, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult d) => ShowMessageBox(text, caption, button);
            // Not used by the table.
            public IDtmUiMessaging DtmUiMessaging => null;
            public IUserInterfaceFunctionController Function => null;
            public IDtmLogger Logger => null;
            public string DtmRootPath => null;
            public TypeInfo GetDtmTypeInfo() => null;
            public UserInfo GetUserInfo() => null;
            public IAsyncResult BeginCloseDtmUi(InvokeId i, AsyncCallback cb, object s) => throw new NotSupportedException();
            public IAsyncResult BeginOpenDtmUi(UiFunction f, AsyncCallback cb, object s) => throw new NotSupportedException();
            public IAsyncResult BeginOpenDtmUiModal(UiFunction f, AsyncCallback cb, object s) => throw new NotSupportedException();
            public void EndCloseDtmUi(IAsyncResult r) => throw new NotSupportedException();
            public void EndOpenDtmUi(IAsyncResult r) => throw new NotSupportedException();
            public FunctionResult EndOpenDtmUiModal(IAsyncResult r) => throw new NotSupportedException();
            public IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback) => throw new NotSupportedException();
        }

        /// <summary>
        /// Each column starts with 101 empty float entries, the count the test expects the table to
        /// keep.
        /// </summary>
        private static CollectionControlViewModel Column(string id) =>
            new CollectionControlViewModel(id, new ObservableCollection<CollectionItemViewModel>(Enumerable.Range(0, 101).Select(_ => new CollectionItemViewModel { Value = string.Empty })), CollectionType.Float);

        /// <summary>Runs a table command whose file dialog is answered with the given path, as a user does.</summary>
        private static void WithFileDialog(string path, Action command)
        {
            // A Forms timer ticks through the UI thread's message loop, which the modal dialog
            // keeps pumping, so ticks fire every 100 ms while the command below is blocked.
            var timer = new Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // The dialog is taken to be the first open form that has an accept button; until
                // one exists, the tick does nothing and the timer keeps polling.
                var dialog = Forms.Application.OpenForms.Cast<Forms.Form>().FirstOrDefault(f => f.AcceptButton != null);
                if (dialog == null)
                    return;
                // Stopped before acting, so a later tick cannot fill in or click the same dialog
                // twice.
                timer.Stop();
                // The file-name field is an editable combo box; every such box in the dialog gets
                // the path.
                foreach (var box in Descendants(dialog).OfType<Forms.ComboBox>().Where(c => c.DropDownStyle == Forms.ComboBoxStyle.DropDown))
                    box.Text = path;
                ((Forms.Button)dialog.AcceptButton).PerformClick();
            };
            timer.Start();
            // Runs the table command, which returns only after the dialog has been answered; the
            // timer is disposed after that.
            command();
            timer.Dispose();
        }

        /// <summary>
        /// Depth first: each child, followed by all of its own descendants.
        /// </summary>
        private static IEnumerable<Forms.Control> Descendants(Forms.Control control) =>
            control.Controls.Cast<Forms.Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        [Fact]
        public void TransferFunctionPairsGoToACsvFileAndBack()
        {
            // A fresh directory under the temp path for each run, so the import and export files
            // never collide with those of other runs.
            var directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(directory);
            var page = new Page();
            var table = new ParameterPairTableVm("UserDefinedTransferFunction", 0, page) { MainParameterList = Column("In"), ChildParameterList = Column("Out") };

            // A file of 102 pairs: the table keeps the 101 the transfer-function arrays hold.
            var import = Path.Combine(directory, "in.csv");
            // The first line is en-US, then 102 lines of the form "i;i*0.5", e.g. "100;50" for i =
            // 100, so pair index 100 has child value 50.
            File.WriteAllLines(import, new[] { "en-US" }.Concat(Enumerable.Range(0, 102).Select(i => i + ";" + i * 0.5)));
            WithFileDialog(import, () => table.LoadFromFile.Execute(null));

            Assert.Empty(page.Messages);
            Assert.Equal(101, table.ParameterPairList.Count);
            // Index 100 is the last pair kept: 100 * 0.5 gives 50.
            Assert.Equal(50, table.ParameterPairList[100].ChildParameterValue);

            var export = Path.Combine(directory, "out.csv");
            // The save command gets "SaveAs" as its parameter and asks for the path through the
            // same kind of dialog.
            WithFileDialog(export, () => table.SaveAsToFile.Execute("SaveAs"));

            var lines = File.ReadAllLines(export);
            Assert.Equal(102, lines.Length); // the culture, then the pairs
            // Quotes are stripped, so the check holds whether or not the export quotes its fields;
            // lines[101] holds the last pair.
            Assert.Equal("100;50", lines[101].Replace("\"", string.Empty));
        }
    }
}
