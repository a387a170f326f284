namespace Telsarel.CBX200.Dtm.ParameterExposure
{
    using System.IO;

    /// <summary>
    /// Provides support methods for HTML report generation.
    /// </summary>
    public class ReportGenerationHelpers
    {
        /// <summary>
        /// Writes footer section for the generated HTML report.
        /// </summary>
        /// <param name="textWriter">Writer for text output.</param>
        public static void WriteFooter(TextWriter textWriter)
        {
            // End the document.
            textWriter.WriteLine("</body>");
            // Pairs with WriteHeader, which opens the html and body elements.
            textWriter.WriteLine("</html>");
        }

        /// <summary>
        /// Writes header section for the generated HTML report.
        /// </summary>
        /// <param name="textWriter">Writer for text output.</param>
        /// <param name="title">Title for the HTML document.</param>
        public static void WriteHeader(TextWriter textWriter, string title)
        {
            // Write the HTML starting information.
            textWriter.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
            // The strict XHTML doctype means the report body must be well-formed XML.
            textWriter.WriteLine("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD XHTML 1.0 Strict//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd\">");
            textWriter.WriteLine("<html xmlns=\"http://www.w3.org/1999/xhtml\" xml:lang=\"en\" lang=\"en\">");
            textWriter.WriteLine("<head>");
            textWriter.WriteLine("    <meta http-equiv=\"content-type\" content=\"text/html; charset=utf-8\" />");
            // The title is written unescaped, so callers must pass text that is already valid
            // markup.
            textWriter.WriteLine("    <title>{0}</title>", title);
            textWriter.WriteLine("</head>");
            textWriter.WriteLine("<body>");
        }
    }
}
