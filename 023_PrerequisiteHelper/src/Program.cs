/*
 * Runs the program named by the first argument with the remaining arguments, but only if the
 * Windows version and service-pack level pass a check. It returns that program's exit code, or -1
 * when the check fails or anything throws. The service-pack level comes from a registry value.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace PrerequisiteHelper
{
    class Program
    {
        static int Main(string[] args)
        {
            int returnCode = 0;
            try
            {
                string arguments = string.Empty;
                // With no arguments this throws IndexOutOfRangeException, which the catch below
                // turns into a message box and -1.
                string path = args[0];
                if (args.Length > 1)
                {
                    for (int i = 1; i < args.Length; i++)
                    {
                        // Example: {"setup.exe","/q","/norestart"} yields "/q /norestart " with a
                        // trailing space, and arguments are not re-quoted.
                        arguments += args[i] + " ";
                    }
                }

                if (!IsSupported(Environment.OSVersion))
                {
                    MessageBox.Show("Microsoft .NET Framework 4.5.2 requires Windows Vista SP2, Windows 7 SP1, Windows 8, Windows Server 2008 SP2, Windows Server 2012 or higher version.");
                    return -1;
                }

                Process process = Process.Start(path, arguments);
                // Waiting is required so the child's exit code can be forwarded as this process's
                // own.
                process.WaitForExit();
                returnCode = process.ExitCode;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                returnCode = -1;
            }

            return returnCode;
        }

        private static bool IsSupported(OperatingSystem os)
        {
            // Read before any version test, so a registry failure throws even on major version 5,
            // ending as -1 in Main.
            int servicePackVersion = GetServicePackVersion();
            // Not support XP
            if (os.Version.Major == 5)
            {
                return false;
            }

            // Not support Vista SP0/SP1
            if (os.Version.Major == 6 && os.Version.Minor == 0 && servicePackVersion < 512)
            {
                return false;
            }

            // Not support Windows 7 SP0
            if (os.Version.Major == 6 && os.Version.Minor == 1 && servicePackVersion < 256)
            {
                return false;
            }

            // Minor versions 2 and above, and any major version other than 5 or 6, pass.
            return true;
        }

        // Get the service pack version
        private static int GetServicePackVersion()
        {
            // A missing key or value causes a NullReferenceException, and non-numeric text causes
            // a FormatException.
            return int.Parse(Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\Control\Windows").GetValue("CSDVersion").ToString());
        }
    }
}
