/*
 * Runs command function 107 on a GwtHost, with the WPF save dialog answered by a delegate that
 * picks a temporary CSV path. It then reads the file and checks the header and two rows of the
 * exported register table.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Fdt;
using Xunit;

namespace Telsarel.Dtm.Act20c.Tests
{
    public class GwtModbusTableExportTests
    {
        [Fact]
        public void CommandFunction107WritesTheRegisterTableToTheChosenFile()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            // The user (WPF's save dialog stand-in on Mono) picks the file.
            var user = Type.GetType("Microsoft.Win32.CommonDialog, PresentationFramework").GetProperty("User");
            // The delegate sets the dialog's FileName and returns true, as if the user had chosen
            // the file and pressed OK.
            user.SetValue(null, (Func<Microsoft.Win32.CommonDialog, bool?>)(dialog => { ((Microsoft.Win32.FileDialog)dialog).FileName = path; return true; }));
            try
            {
                using (var host = new GwtHost())
                {
                    // Wait blocks until the export finishes, and disposing the host afterwards
                    // releases the slave before the file is read.
                    host.Core.CommandFunction.ExecuteAsync(107, new FdtList<Cynorix.Dtm.Functions.FunctionArgument>(), null, CancellationToken.None).Wait();
                }

                var lines = File.ReadAllLines(path);
                Assert.Equal("Register;Bit;Bits;Function;Parameter;Label;Unit", lines[0]);
                // 32768 is 0x8000, the first register in the table.
                Assert.StartsWith("32768;0;64;HoldingRegister;HardwareVersion;", lines[1]);
                Assert.Contains(lines, line => line.StartsWith("32842;0;16;HoldingRegister;LockDevice;"));
            }
            finally
            {
                // Clears the static dialog answer so later tests are not affected; the file is
                // deleted even when an assertion fails.
                user.SetValue(null, null);
                File.Delete(path);
            }
        }
    }
}
