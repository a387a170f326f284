/*
 * Gives the control tests a fresh catalogue on each call and a way to run UI code on a new STA
 * thread. While a modal dialog's message loop runs on that thread, Run's timer hands every modal
 * form to the test's answer callback, turns a shown error dialog or a dialog left open too long
 * into a failure, and Run rethrows the first failure on the calling thread once the thread has
 * joined. Gui logs every message text it is asked to show and answers Yes or OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Cynorix.Dtm;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;
using OEMFDTContainer.Runtime.DTMCatalogData;

namespace OEMFDTContainer.Controls.Tests
{
    /// <summary>A small catalogue (a comm DTM, a gateway, a device) and a UI thread that answers dialogs.</summary>
    public static class Host
    {
        /// <summary>
        /// The one protocol ID that all the entries' protocol lists share.
        /// </summary>
        public const string Modbus = "6a1d3b2e-0000-4000-8000-00000000000a";

        public static DTMCatalog Catalog()
        {
            var modbus = new ProtocolEntry { ProtocolID = Modbus, Name = "Modbus" };
            var vendor = new DeviceVendorEntry { Name = "Telsarel" };
            var dtm = new DtmInfoEntry { Name = "Telsarel DTMs", Version = "1.0", Vendor = new DTMVendorEntry { Name = "Telsarel" }, FdtVersion = FDTVersion.FdtVersion2 };
            // Builds one entry; only the id, name, type, classification and the two protocol lists
            // vary, the rest is fixed.
            Func<string, string, DtmCategory, string, ProtocolEntry[], ProtocolEntry[], DeviceTypeInfoEntry> entry =
                (id, name, type, classification, supported, required) => new DeviceTypeInfoEntry
                    {
                        Id = id, Name = name, Version = "1.0", Date = "2020-01-01", Vendor = vendor, FdtVersion = FDTVersion.FdtVersion2,
                        DTMType = type, DTM = dtm, SupportedProtocols = supported, RequiredProtocols = required,
                        Classifications = new[] { new DeviceClassificationEntry { Id = classification, Classification = classification } },
                        TypeInfo = new DeviceTypeInfo { Descriptor = name + " device" },
                        FDTXml = "<DeviceTypeInfo xmlns=\"http://schemas.datacontract.org/2004/07/Fdt.Dtm\"><Descriptor>" + name + " device</Descriptor></DeviceTypeInfo>"
                    };
            var none = new ProtocolEntry[0];
            // The adapter supports Modbus and requires none, the gateway supports and requires it,
            // the monitor only requires it; so the monitor and the gateway fit under the adapter
            // or the gateway, and the adapter fits only at the top.
            var list = new[]
                           {
                               entry("cbx", "CBX Adapter", DtmCategory.CommunicationChannel, "communicationAdapter", new[] { modbus }, none),
                               entry("gtw", "Modbus Gateway", DtmCategory.Gateway, "communicationAdapter", new[] { modbus }, new[] { modbus }),
                               entry("tm", "Temperature Monitor", DtmCategory.Device, "temperature", none, new[] { modbus })
                           };
            // The DTM info refers back to the same array, so each entry's DTM lists all three
            // types.
            dtm.DeviceTypes = list;
            return new DTMCatalog(list);
        }

        /// <summary>Runs the body on its own UI thread; a timer there answers the dialogs the body opens.</summary>
        public static void Run(Action body, Action<Form> answer = null)
        {
            // Written by both the timer handler and the body; the ?? assignments keep only the
            // first failure.
            Exception failure = null;
            var thread = new Thread(() =>
            {
                // A WinForms timer ticks on the thread that created it and only while a message
                // loop runs there, such as a modal dialog's, so it never interrupts plain body
                // code.
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                var ticks = new Dictionary<Form, int>();
                timer.Tick += (s, e) =>
                {
                    // ToList copies the modal forms first, because closing or answering a form
                    // changes Application.OpenForms during the loop.
                    foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        if (form is ExceptionDialog)
                        {
                            // The error dialog's first TextBox is taken to hold the message.
                            failure = failure ?? new Exception("error shown: " + form.Controls.OfType<TextBox>().First().Text);
                            form.Close();
                        }
                        else if (answer != null)
                        {
                            answer(form);
                        }
                        // Ticks are counted per form; at 50 ms a tick, a form still visible on its
                        // 101st tick, after about five seconds, is closed and recorded as
                        // unanswered.
                        ticks[form] = ticks.TryGetValue(form, out int n) ? n + 1 : 1;
                        if (ticks[form] > 100 && form.Visible)
                        {
                            failure = failure ?? new Exception("unanswered dialog: " + form.Text);
                            form.Close();
                        }
                    }
                };
                timer.Start();
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    // An exception from the body is kept unless a dialog failure was recorded
                    // first.
                    failure = failure ?? e;
                }
                // Disposed on the thread that created the timer, once the body has returned.
                timer.Dispose();
            });
            // WinForms forms and dialogs need a single-threaded apartment on the thread that owns
            // them.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
            {
                // The first failure becomes the inner exception, so the test fails on the caller's
                // thread with its cause.
                throw new Exception("UI failure", failure);
            }
        }

        public static void Click(Form form, string buttonName)
        {
            // First throws if no control of that name exists, and the cast throws if the control
            // is not a Button.
            Control button = form.Controls.Find(buttonName, true).First();
            ((Button)button).PerformClick();
        }
    }

    /// <summary>The frame's message dialogs: answers Yes/OK and keeps the texts.</summary>
    public class Gui : IEnvironmentGui
    {
        public readonly List<string> Messages = new List<string>();

        public DTMDialog.ResultMessageEnum ShowDialog(string dtmID, string text, string caption, DTMDialog.MessageButtonsEnum buttons,
            DTMDialog.MessageTypeEnum icon, DTMDialog.DefaultMessageButtonsEnum defaultButton, string helpFile, string helpContext)
        {
            Messages.Add(text);
            // Yes/No questions get Yes and any other buttons get OK, so confirmations shown
            // through this class let the action go ahead.
            return buttons == DTMDialog.MessageButtonsEnum.msgButtonsYesNo ? DTMDialog.ResultMessageEnum.msgResultYes : DTMDialog.ResultMessageEnum.msgResultOk;
        }

        /// <summary>
        /// Window, dialog and progress requests throw, so a test reaching them fails through Run's
        /// catch.
        /// </summary>
        public IEnvironmentWindow OpenWindow(string dtmID, string caption, string functionID, bool isDefaultOfflineWindow,
            bool isDefaultOnlineWindow, bool captionIsApplicationID, bool sizable, IEnvironmentWindowCallback callback) => throw new NotSupportedException();

        public IEnvironmentDialog OpenDialog(string dtmID, string caption, bool captionIsApplicationID, bool sizable,
            IEnvironmentWindowCallback callback) => throw new NotSupportedException();

        public Fdt.Frame.Ui.IProgressUi ShowProgress(string dtmId, string caption, Fdt.Frame.Ui.CancelEventHandler cancelCallback) => throw new NotSupportedException();

        /// <summary>
        /// Captions pass through unchanged, and a UI function that fails to close reports false.
        /// </summary>
        public string GetWindowCaption(string dtmID, string defaultCaption, bool defaultCaptionIsApplicationID) => defaultCaption;

        public bool NotifyUiFunctionFailedToClose(string dtmId, Cynorix.Dtm.Functions.UiFunction uiFunction, string dtmTag, bool unexpectedError) => false;
    }
}
