/*
 * Runs DISM against the running Windows installation to enable the NetFx3 feature and its parent
 * features, then waits for DISM to finish.
 */
using System;
using System.Diagnostics;

namespace EnableNetFramework
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            string dismPath = @"C:\Windows\system32\DISM.exe";
            // A 32-bit process on 64-bit Windows is redirected from system32, so sysnative is used
            // to reach the 64-bit DISM.
            if (Environment.Is64BitOperatingSystem)
                dismPath = @"C:\Windows\sysnative\DISM.exe";
            var proc = Process.Start(dismPath, @"/Online /Enable-Feature /FeatureName:NetFx3 /All");
            // Process.Start can return null, so the wait is skipped in that case.
            proc?.WaitForExit();
        }
    }
}
