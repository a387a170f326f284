/*
 * Writes the XHTML prologue and closing tags that wrap a report, and copies an embedded assembly
 * resource to a file. WriteHeader must come before the report body and WriteFooter after it, since
 * the header leaves the body element open.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
#region Using Directives

using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

#endregion Using Directives

public static class ReportGenerationHelpers
{
    public static void WriteFooter(this StringBuilder stringBuilder)
    {
        stringBuilder.AppendLine("</body>");
        stringBuilder.AppendLine("</html>");
    }

    public static void WriteHeader(this StringBuilder stringBuilder, string title)
    {
        stringBuilder.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
        stringBuilder.AppendLine("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD XHTML 1.0 Strict//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd\">");
        stringBuilder.AppendLine("<html xmlns=\"http://www.w3.org/1999/xhtml\" xml:lang=\"en\" lang=\"en\">");
        stringBuilder.AppendLine("<head>");
        stringBuilder.AppendLine("    <meta http-equiv=\"content-type\" content=\"text/html; charset=utf-8\" />");
        stringBuilder.AppendLine($"    <title>{title}</title>");
        stringBuilder.AppendLine("</head>");
        stringBuilder.AppendLine("<body>");
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
    public static async Task ExtractFileResourceAsync(Assembly assembly, string resourceName, string fileName)
    {
        // A bare file name has no folder part, so no folder is created and the file goes to the
        // current directory.
        var folderName = Path.GetDirectoryName(fileName);
        if (!string.IsNullOrEmpty(folderName) && !Directory.Exists(folderName))
        {
            Directory.CreateDirectory(folderName);
        }

        var assemblyResourceNames = assembly.GetManifestResourceNames();
        // Picks the first manifest resource whose name contains resourceName as a case-sensitive
        // substring; First throws when none does.
        var firstResourceName = assemblyResourceNames.First(elem => elem.Contains(resourceName));

        using (var resourceStream = assembly.GetManifestResourceStream(firstResourceName))
        {
            // File.Create overwrites an existing file of the same name.
            using (var fileStream = File.Create(fileName))
            {
                await CopyStreamAsync(resourceStream, fileStream).ConfigureAwait(false);
            }
        }
    }

    private static async Task CopyStreamAsync(Stream input, Stream output)
    {
        var buffer = new byte[8192];
        int len;

        // Copies in 8192-byte chunks until Read returns 0 at the end of the resource stream.
        while ((len = input.Read(buffer, 0, buffer.Length)) > 0)
        {
            await output.WriteAsync(buffer, 0, len).ConfigureAwait(false);
        }
    }
}
}
