using System.Text;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Act20cGwt1.Shared.Resources;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.DeviceModelInterfaces.Reporting
{
    /// <summary>
    /// Class GwtParameterReport.
    /// </summary>
    /// <seealso cref="Telsarel.Dtm.Common.BusinessLogic.ParameterExposure.ParameterReportBase" />
    internal sealed class GwtParameterReport : ParameterReportBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GwtParameterReport"/> class.
        /// </summary>
        /// <param name="stringBuilder">The string builder.</param>
        /// <param name="parameterAccess">The parameter access.</param>
        public GwtParameterReport(StringBuilder stringBuilder, IParameterAccess parameterAccess
            ) : base( stringBuilder, parameterAccess )
        {
        }

        /// <summary>
        /// Called to write the TAP.
        /// Can be overriden by specific implementations.
        /// </summary>
        protected override void WriteTerminalConnections()
        {
            // The header text comes from CwtGuiResources, so it follows the resource culture.
            string header = string.Format( "<p><strong>{0}</strong></p>", CwtGuiResources.TerminalConnection_Header );
            // The image path is relative and must resolve next to the generated report.
            string image = "<p><img src=\"image\\Act20cGwt100TerminalConnection.png\" /></p>";

            WriteTerminalConnectionValues( header, image );
        }
    }
}
