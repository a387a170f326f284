/*
 * Static helpers for report output. Two extension methods write the opening and closing XHTML
 * wrapper around report content on a StringBuilder, and an async method copies an embedded
 * assembly resource to a file. WriteHeader must be called before the body content and WriteFooter
 * after it, as ParameterReportBase.WriteParameterReport does: the header opens body, and the
 * footer closes body and html.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace Telsarel.Dtm.Common.Reporting
{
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
            stringBuilder.AppendLine(
                @"<!DOCTYPE HTML PUBLIC ""-//W3C//DTD XHTML 1.0 Strict//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd"">");
            stringBuilder.AppendLine(@"<html xmlns=""http://www.w3.org/1999/xhtml"" xml:lang=""en"" lang=""en"">");
            stringBuilder.AppendLine("<head>");
            stringBuilder.AppendLine(@"    <meta http-equiv=""content-type"" content=""text/html; charset=utf-8"" />");
            // The title is inserted between the title tags exactly as given.
            stringBuilder.AppendLine(string.Format(@"    <title>{0}</title>", title));
            stringBuilder.AppendLine("</head>");
            stringBuilder.AppendLine("<body>");
        }

        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        public static async Task ExtractFileResourceAsync(Assembly assembly, string resourceName, string fileName)
        {
            var fileDirectory = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(fileDirectory) && !Directory.Exists(fileDirectory))
            {
                // CreateDirectory creates missing parents too. A bare file name yields an empty
                // directory name, so the current directory is used and nothing is created.
                Directory.CreateDirectory(fileDirectory);
            }
            // Picks the first manifest resource name that contains resourceName as a substring, so
            // a short name can match a fully qualified one. First throws InvalidOperationException
            // when nothing matches.
            var manifestResourceName = assembly.GetManifestResourceNames().First(elem => elem.Contains(resourceName));
            // Both streams are disposed when the copy ends or fails. File.Create overwrites any
            // existing file.
            using (var resourceStream = assembly.GetManifestResourceStream(manifestResourceName))
            using (var fileStream = File.Create(fileName))
            {
                // ConfigureAwait(false) lets the continuation run without returning to the
                // caller's synchronization context.
                await ReportGenerationHelpers.CopyStreamAsync(resourceStream, fileStream).ConfigureAwait(false);
            }
        }

        private static async Task CopyStreamAsync(Stream input, Stream output)
        {
            int len;
            var buffer = new byte[8192];

            // Reads synchronously and writes asynchronously in 8192-byte chunks until Read returns
            // 0 at the end of the stream. Only the bytes actually read are written, so a final
            // partial chunk of, say, 100 bytes writes just those 100.
            while ((len = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                await output.WriteAsync(buffer, 0, len).ConfigureAwait(false);
            }
        }
    }
}
