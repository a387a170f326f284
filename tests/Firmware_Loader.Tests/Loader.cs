using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Devices.FirmwareTarget;
using Firmware_Loader.UIs;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Firmware_Loader.Tests
{
    /// <summary>
    /// The loader's main window on Xvfb, connected to a firmware target stand-in (the only FTDI port),
    /// with its private steps reached as the window's buttons reach them.
    /// </summary>
    internal sealed class Loader : IDisposable
    {
        static Loader()
        {
            // What the DTM's installer leaves: the key the version check reads (Mono's registry).
            using(var key = Registry.LocalMachine.CreateSubKey(
                @"Software\Wow6432Node\SOFTWARE\MICROSOFT\Windows\CurrentVersion\Uninstall\DTMs\DTMSolution"))
                key.SetValue(@"DTMSoftware\ParameterID", "4711");
        }

        internal Loader(Action<FirmwareTarget> setUp = null)
        {
            Device = new FirmwareTarget { EraseTime = TimeSpan.FromMilliseconds(500) };
            setUp?.Invoke(Device);
            Window = new MainWindow();
            Window.Show();
        }

        internal FirmwareTarget Device { get; }

        internal MainWindow Window { get; }

        internal object Call(string method, params object[] args)
        {
            return typeof(MainWindow).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(Window, args);
        }

        /// <summary>As ButtonSelectPath_Click after the file dialog: unpack, check, build the blocks.</summary>
        internal bool Load(string wfi)
        {
            var ok = (bool)Call("UnzipAndDeserialize", wfi);
            if(ok)
                typeof(MainWindow).GetField("_cmds", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(Window, new Protocol.XModem1K().GetUpdateCommands());
            return ok;
        }

        /// <summary>Runs the window's message loop (its timers) until the condition holds or time runs out.</summary>
        internal bool Pump(Func<bool> until, int timeoutMs)
        {
            var watch = Stopwatch.StartNew();
            while(!until() && watch.ElapsedMilliseconds < timeoutMs)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return until();
        }

        /// <summary>Closes an open message box (shown by the loader from any thread), if there is one.</summary>
        internal bool CloseMessageBox()
        {
            var box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form != Window);
            box?.BeginInvoke((Action)box.Close);
            return box != null;
        }

        /// <summary>Presses the answer's button in the next message box the window's thread shows.</summary>
        internal void Answer(DialogResult answer)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                var button = Application.OpenForms.Cast<Form>().Where(form => form != Window)
                    .SelectMany(form => form.Controls.OfType<Button>())
                    .FirstOrDefault(b => b.DialogResult == answer || b.Text.Replace("&", "") == answer.ToString());
                if(button != null)
                {
                    timer.Dispose();
                    button.PerformClick();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            foreach(var name in new[] { "_restartTimeout", "_restartErrorTimeout", "_restartEraseTimeout" })
                ((System.Windows.Forms.Timer)typeof(MainWindow).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)
                    .GetValue(Window)).Enabled = false;
            Window.Close();
            Window.Dispose();
            Device.Dispose();
        }
    }
}
