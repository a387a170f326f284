namespace SydaRio.DtmManager.ParameterExposure.Reporting
{
    /// <summary>
    /// Represent a report document.
    /// </summary>
    public interface IReportDocument
    {
        /// <summary>
        /// Gets the name of the document.
        /// </summary>
        /// <value>The name of the document.</value>
        string FileName { get; }

        /// <summary>
        /// Gets the content of the document.
        /// </summary>
        /// <returns>The string representing the content of this document.</returns>
        string GetContent();
    }
}
