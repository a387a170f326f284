/*
 * Writes the shared XHTML frame around a report and copies an embedded assembly resource to a
 * file. WriteHeader leaves the body and html elements open, so it must be paired with WriteFooter
 * on the same StringBuilder, with the report content appended between the two calls.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    public static class ReportGenerationHelpers
    {
        public static void WriteFooter(this StringBuilder stringBuilder)
        {
            stringBuilder.AppendLine("</body>");
            stringBuilder.AppendLine("</html>");
        }

        /// <summary>
        /// Emits an XML declaration, the XHTML 1.0 Strict doctype and a head element carrying the
        /// title. It ends with an open body tag that WriteFooter closes.
        /// </summary>
        public static void WriteHeader(this StringBuilder stringBuilder, string title)
        {
            stringBuilder.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
            stringBuilder.AppendLine(
                "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD XHTML 1.0 Strict//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd\">");
            stringBuilder.AppendLine("<html xmlns=\"http://www.w3.org/1999/xhtml\" xml:lang=\"en\" lang=\"en\">");
            stringBuilder.AppendLine("<head>");
            stringBuilder.AppendLine("    <meta http-equiv=\"content-type\" content=\"text/html; charset=utf-8\" />");
            stringBuilder.AppendLine(string.Format(CultureInfo.InvariantCulture, "    <title>{0}</title>", title));
            stringBuilder.AppendLine("</head>");
            stringBuilder.AppendLine("<body>");
        }

        #region Extract File Resource

        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        public static async Task ExtractFileResourceAsync(Assembly assembly, string resourceName, string fileName)
        {
            // For a bare file name GetDirectoryName returns an empty string; the current directory
            // is used then and nothing is created.
            var targetPath = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(targetPath) && !Directory.Exists(targetPath))
            {
                Directory.CreateDirectory(targetPath);
            }

            // Matches by substring, so the first resource whose full name contains resourceName is
            // taken. If no name matches, First throws InvalidOperationException before the target
            // file is created.
            var resName = assembly.GetManifestResourceNames().First(elem => elem.Contains(resourceName));
            using (Stream resourceStream = assembly.GetManifestResourceStream(resName))
            using (FileStream fileStream = File.Create(fileName))
            {
                await CopyStreamAsync(resourceStream, fileStream).ConfigureAwait(false);
            }
        }

        private static async Task CopyStreamAsync(Stream input, Stream output)
        {
            // Copies in 8192-byte chunks. Each read is synchronous and each write is awaited, and
            // the loop ends when Read returns 0 at the end of the stream.
            var buffer = new byte[8192];

            int len;
            while ((len = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                await output.WriteAsync(buffer, 0, len).ConfigureAwait(false);
            }
        }

        #endregion
    }
}
