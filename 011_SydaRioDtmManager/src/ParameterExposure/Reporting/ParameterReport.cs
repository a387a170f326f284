/*
 * Builds an XHTML report that lists selected parameters as table rows, with one column per chosen
 * property. Callers register columns with AddColumn and parameter IDs with AddParameter, and
 * duplicates in either are ignored. GetContent renders the header cells from the column
 * dictionary. It then builds one row for each parameter that resolves in a fresh working copy of
 * the parameter model, taking each cell's text from the mapper for that property ID. Both passes
 * walk the same dictionary, so each cell falls under its header.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Globalization;

namespace SydaRio.DtmManager.ParameterExposure.Reporting
{
    public class ParameterReport : IReportDocument
    {
        private readonly ResourceToken _titleToken;
        private readonly string _fileName;
        /// <summary>
        /// Insertion order here is the row order of the report.
        /// </summary>
        private readonly IList<string> _parameterIds;
        /// <summary>
        /// Keyed by property ID. The token is the header label, and the key is also what
        /// GetPropertyValue receives for each cell.
        /// </summary>
        private readonly IDictionary<UInt16, ResourceToken> _propertys;
        private readonly ParameterModelCore _parameterModel;
        private readonly ReportDocumentMapper _mapper;

        /// <summary>
        /// Placeholders: {0} is the current culture name, used in the lang attributes and the title
        /// element; {1} is the translated title in a one-cell table; {2} is the header cells; {3}
        /// is the rows.
        /// </summary>
        private const string HtmlFormat =
            @"<?xml version='1.0' encoding='UTF-8'?>
                <!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Strict//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd'>
                <html xmlns='http://www.w3.org/1999/xhtml' xml:lang={0} lang={0}>
                    <head>
                        <meta http-equiv='content-type' content='text/html; charset=utf-8' />
                        <title>{0}</title>
                    </head>
                    <body>
                            <table width='100%'>
			                <tr>
                                <td>{1}</td>
			                </tr>
		                </table>
                        <table style='border-collapse: collapse;' border='0' cellpadding='3' cellspacing='0' width='100%'>
                        <tr>
                            {2}
                        </tr>
                        {3}
                        </table>
                    </body>
                </html>";

        private const string PropertyFormat = @"<th align='left' width='{0}%'>{1}</th>";

        private const string ParameterFormat = @"<tr align='left' valign='top'>
				                                    {0}
			                                    </tr>";

        private const string ParameterItemFormat = @"<td>{0}</td>";

        /// <summary>
        /// Only stores its inputs and reads nothing from the parameter model until GetContent runs,
        /// so columns and parameters can be added in any order beforehand.
        /// </summary>
        public ParameterReport(string fileName, ResourceToken titleToken, ParameterModelCore parameterModel, IResourceProvider resourceProvider)
        {
            _fileName = fileName;
            _titleToken = titleToken;
            _parameterModel = parameterModel;
            _mapper = new ReportDocumentMapper(resourceProvider);
            _parameterIds = new List<string>();
            _propertys = new Dictionary<UInt16, ResourceToken>();
        }

        string IReportDocument.FileName
        {
            get { return _fileName; }
        }

        string IReportDocument.GetContent()
        {
            string columns = ConvertPropertiesToHtmlColumn();
            string rows = ConvertParametersToHtmlRow();

            return string.Format(HtmlFormat, _mapper.GetCurrentCultureName(), _mapper.TranslateToken(_titleToken), columns, rows);
        }

        /// <summary>
        /// The first token registered for a property ID wins; later calls with the same ID change
        /// nothing.
        /// </summary>
        public void AddColumn(UInt16 propertyId, ResourceToken token)
        {
            if (_propertys.ContainsKey(propertyId))
            {
                return;
            }

            _propertys[propertyId] = token;
        }

        public void AddParameter(string parameterId)
        {
            if (ExistsParameter(parameterId))
            {
                return;
            }

            _parameterIds.Add(parameterId);
        }

        private bool ExistsParameter(string parameterId)
        {
            // Linear search by string equality, so each AddParameter costs time in proportion to
            // the IDs already added.
            return _parameterIds.IndexOf(parameterId) != -1 ? true : false;
        }

        private string ConvertPropertiesToHtmlColumn()
        {
            StringBuilder sb = new StringBuilder(1000);
            int width = 100;

            if (_propertys.Count > 1)
            {
                width = 100 / _propertys.Count;
            }

            // Each header's percentage depends only on its key: property 4 gets 33, property 14
            // gets 50 and any other gets 17. With columns 4, 14 and one more, the three sum to
            // 100.
            foreach (KeyValuePair<UInt16, ResourceToken> keyValuePairProperty in _propertys)
            {
                if (keyValuePairProperty.Key == 4)
                {
                    width = 33;
                }
                else if (keyValuePairProperty.Key == 14)
                {
                    width = 50;
                }
                else
                {
                    width = 17;
                }

                // InvariantCulture keeps the width digits free of culture-specific formatting
                // inside the attribute.
                sb.AppendLine(string.Format(PropertyFormat, width.ToString(CultureInfo.InvariantCulture), _mapper.TranslateToken(keyValuePairProperty.Value)));
            }

            return sb.ToString();
        }

        private string ConvertParametersToHtmlRow()
        {
            StringBuilder sb = new StringBuilder(10000);

            // A new working copy is made on every call, so each GetContent reflects the model's
            // state at that moment.
            IWorkingCopy newWorkingCopy = _parameterModel.CreateWorkingCopy();

            foreach (string parameterId in _parameterIds)
            {
                ParameterCore parameter = newWorkingCopy.ParameterAccess.GetParameter(parameterId) as ParameterCore;
                // IDs that do not resolve to a ParameterCore are skipped with no row and no error,
                // so the report may list fewer parameters than were added.
                if (parameter == null)
                {
                    continue;
                }

                StringBuilder col = new StringBuilder(1000);

                foreach (KeyValuePair<UInt16, ResourceToken> keyValuePairProperty in _propertys)
                {
                    // One cell per registered column, in the same dictionary order as the headers.
                    col.AppendLine(string.Format(ParameterItemFormat, _mapper.GetPropertyValue(parameter, keyValuePairProperty.Key)));
                }

                // string.Format calls ToString on the builder, inserting the collected cells into
                // the row.
                sb.AppendLine(string.Format(ParameterFormat, col));
            }

            return sb.ToString();
        }
    }
}
