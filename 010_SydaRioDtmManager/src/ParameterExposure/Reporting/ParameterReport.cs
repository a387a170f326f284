namespace SydaRio.DtmManager.ParameterExposure.Reporting
{
    using System;
    using System.Globalization;

    using SydaRio.DtmManager.FdtIntegration;
    using SydaRio.DtmManager.Globalization;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
    
    /// <summary>
    /// A basic implementation of the <see cref="IReportDocument"/> interface.
    /// </summary>
    public class ParameterReport : IReportDocument
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterReport"/> class.
        /// </summary>
        /// <param name="fileName">The name of the report file.</param>
        /// <param name="titleToken">The token of the report title.</param>
        /// <param name="workingCopy">The working copy, to read values from parameters.</param>
        /// <param name="deviceModelBase">The <see cref="DeviceModelBase"/> instance.</param>
        public ParameterReport(string fileName, ResourceToken titleToken, IWorkingCopy workingCopy, DeviceModelBase deviceModelBase)
            : this(fileName, titleToken, workingCopy, deviceModelBase.ResourceProvider, deviceModelBase.CurrentCulture)
        {
            
        }

        /// <summary>
        /// resourceProvider and currentCulture are checked by the ReportDocumentMapper constructor,
        /// which throws ArgumentNullException for either.
        /// </summary>
        public ParameterReport(string fileName, ResourceToken titleToken, IWorkingCopy workingCopy, IResourceProvider resourceProvider, CultureInfo currentCulture)
        {
            if (String.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("The fileName can't be null or empty.", "fileName");
            }

            if (titleToken == null)
            {
                throw new ArgumentNullException("titleToken");
            }

            if (workingCopy == null)
            {
                throw new ArgumentNullException("workingCopy");
            }

            _fileName = fileName;
            _titleToken = titleToken;
            _workingCopy = workingCopy;

            _mapper = new ReportDocumentMapper(resourceProvider, currentCulture);

            _parameterIds = new System.Collections.Generic.List<string>();
            _propertys = new System.Collections.Generic.Dictionary<ushort, ResourceToken>();
        }

        string IReportDocument.FileName
        {
            get { return _fileName; }
        }

        /// <summary>
        /// Columns come from the properties added with AddColumn and rows from the parameters added
        /// with AddParameter, both in the order they were added.
        /// </summary>
        string IReportDocument.GetContent()
        {
            string columnHtml = ConvertPropertiesToHtmlColumn();
            string rowHtml = ConvertParametersToHtmlRow();
            // {0} holds the language name for xml:lang and lang; {1} the report title for the page
            // title and the first table.
            return String.Format(HtmlFormat, HtmlEncode(_mapper.GetCurrentCultureName()), HtmlEncode(_mapper.TranslateToken(_titleToken)), columnHtml, rowHtml);
        }

        /// <summary>
        /// Adds a property that is added as an additional column to the report for each parameter.
        /// </summary>
        /// <param name="propertyId">The id of the property that is to be rendered as additional column</param>
        /// <param name="token">The caption of the property that is preferred in new columns of the report.</param>
        public void AddColumn(ushort propertyId, ResourceToken token)
        {
            // Adding the same property twice keeps the first caption, so a column never appears
            // twice.
            if (_propertys.ContainsKey(propertyId))
            {
                return;
            }

            _propertys[propertyId] = token;
        }

        /// <summary>
        /// Adds a parameter to the report.
        /// </summary>
        /// <param name="parameterId">The id of the parameter that is to be added.</param>
        public void AddParameter(string parameterId)
        {
            // Duplicate parameter ids are ignored, so each parameter gets only one row.
            if (ExistsParameter(parameterId))
            {
                return;
            }

            _parameterIds.Add(parameterId);
        }

        #region Private

        private bool ExistsParameter(string parameterId)
        {
            return _parameterIds.IndexOf(parameterId) != -1;
        }

        /// <summary>
        /// A null value becomes an empty cell; every text is encoded so that the XHTML stays
        /// well-formed.
        /// </summary>
        private static string HtmlEncode(string text)
        {
            return System.Net.WebUtility.HtmlEncode(text ?? string.Empty);
        }

        private string ConvertPropertiesToHtmlColumn()
        {
            var sb = new System.Text.StringBuilder(1000);

            // Header cells and the data cells in ConvertParametersToHtmlRow walk the same
            // dictionary, so each column stays aligned with its header.
            foreach (var token in _propertys)
            {
                sb.AppendLine(String.Format(PropertyFormat, HtmlEncode(_mapper.TranslateToken(token.Value))));
            }
            return sb.ToString();
        }

        private string ConvertParametersToHtmlRow()
        {
            var sb = new System.Text.StringBuilder(10000);

            foreach (var parameterId in _parameterIds)
            {
                var parameter = _workingCopy.ParameterAccess.GetParameter(parameterId) as ParameterCore;
                // An id that cannot be resolved to a ParameterCore produces no row rather than an
                // empty one.
                if (parameter == null)
                {
                    continue;
                }

                var sbColumn = new System.Text.StringBuilder(1000);

                foreach (var property in _propertys)
                {
                    sbColumn.AppendLine(String.Format(ParameterItemFormat,
                                                      HtmlEncode(_mapper.GetPropertyValue(parameter, property.Key))));
                }

                sb.AppendLine(String.Format(ParameterFormat, sbColumn));
            }

            return sb.ToString();
        }

        #endregion

        /// <summary>
        /// Apostrophes and doubled quotes are used inside the verbatim string. Any literal brace
        /// added to this template would break String.Format.
        /// </summary>
        private const string HtmlFormat = @"<?xml version='1.0' encoding='UTF-8'?>
                <!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Strict//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd'>
                <html xmlns='http://www.w3.org/1999/xhtml' xml:lang=""{0}"" lang=""{0}"">
                    <head>
                        <meta http-equiv='content-type' content='text/html; charset=utf-8' />
                        <title>{1}</title>
                    </head>
                    <body>
                            <table>
			                <tr>
                                <td>{1}</td>
			                </tr>
		                </table>
                        <table style='border-collapse: collapse;' border='0' cellpadding='3' cellspacing='0' >
                        <tr>
                            {2}
                        </tr>
                        {3}
                        </table>
                    </body>
                </html>";

        private const string PropertyFormat = @"<th align='left'>{0}</th>";
        private const string ParameterFormat = @"<tr align='left' valign='top'>
				                                    {0}
			                                    </tr>";
        private const string ParameterItemFormat = @"<td>{0}</td>";

      

        private readonly ResourceToken _titleToken;
        private readonly string _fileName;
        private readonly System.Collections.Generic.IList<string> _parameterIds;
        private readonly System.Collections.Generic.IDictionary<ushort, ResourceToken> _propertys;
        private readonly IWorkingCopy _workingCopy;

        private readonly ReportDocumentMapper _mapper;
    }
}
