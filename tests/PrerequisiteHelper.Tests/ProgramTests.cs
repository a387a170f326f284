/*
 * Exercises the helper's Main by reflection under a faked OS version and service-pack registry
 * value. RunMain writes the registry value, replaces Environment's cached OS object, invokes Main
 * and restores the real object in finally, reporting how many forms its timer closed. A supported
 * system given a script returns the script's exit code with no box, while a missing argument or an
 * unsupported system shows one box and returns -1.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace PrerequisiteHelper.Tests
{
    // Runs the program's Main in-process. Mono's registry is pointed at a folder beside the tests;
    // the OS version Main reads gets a Windows version number (the platform stays: WinForms needs
    // it); a timer on the test thread, run by the message box's own loop, closes the modal box and
    // counts the boxes shown.
    public class ProgramTests
    {
        static readonly string RegistryPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry");

        static ProgramTests()
        {
            // Set in the static constructor so the variable is in place before any registry call
            // these tests make.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", RegistryPath);
        }

        static int RunMain(Version windows, int servicePack, string[] args, out int boxes)
        {
            // Registry.SetValue stores the int as a DWORD, the service pack value Main reads,
            // before each run.
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\System\CurrentControlSet\Control\Windows", "CSDVersion", servicePack);
            var main = Assembly.Load("PrerequisiteHelper").GetType("PrerequisiteHelper.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            int closed = 0;
            // This timer ticks on the test thread only while a message loop runs there, such as
            // MessageBox's; every tick closes and counts each open form.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        closed++;
                        form.Close();
                    }
                };
                timer.Start();
                // Environment.OSVersion returns the object cached in this private static field, so
                // replacing it keeps the real platform but reports the given version.
                var osField = typeof(Environment).GetField("os", BindingFlags.Static | BindingFlags.NonPublic);
                var realOs = Environment.OSVersion;
                osField.SetValue(null, new OperatingSystem(realOs.Platform, windows));
                try
                {
                    return (int)main.Invoke(null, new object[] { args });
                }
                finally
                {
                    // Restored in finally, so a throwing Main still leaves later tests the real OS
                    // value; boxes is assigned on both paths.
                    osField.SetValue(null, realOs);
                    boxes = closed;
                }
            }
        }

        [Fact]
        public void SupportedSystemRunsTheProgramAndPassesBackItsExitCode()
        {
            var script = Path.Combine(Path.GetTempPath(), "prereq-" + Guid.NewGuid().ToString("N") + ".sh");
            File.WriteAllText(script, "exit 7\n");
            try
            {
                // Main is expected to run /bin/sh on the script, pass back its exit code 7, and
                // show no box.
                Assert.Equal(7, RunMain(new Version(6, 1, 7601), 256, new[] { "/bin/sh", script }, out int boxes));
                Assert.Equal(0, boxes);
            }
            finally { File.Delete(script); }
        }

        [Fact]
        public void NoArgumentShowsTheErrorAndReturnsMinusOne()
        {
            Assert.Equal(-1, RunMain(new Version(6, 1, 7601), 256, new string[0], out int boxes));
            Assert.Equal(1, boxes);
        }

        [Theory]
        [InlineData(5, 1, 768)] // Windows XP
        [InlineData(6, 1, 0)]   // Windows 7 without SP1
        public void UnsupportedVersionOrServicePackReturnsMinusOne(int major, int minor, int servicePack)
        {
            // /bin/true is a valid argument, so the -1 and the one box come from the version check
            // alone.
            Assert.Equal(-1, RunMain(new Version(major, minor), servicePack, new[] { "/bin/true" }, out int boxes));
            Assert.Equal(1, boxes);
        }
    }
}
