/*
 * Adapts the shared parameter report for these modules in three places. Scaled integer parameters
 * are reported by their formatted scaled value instead of the base formatting. The alarm relay
 * mapping group collapses into one label/value line that lists only the relays set to true. The
 * terminal connection section links to an image file in the report's image folder.
 */
using System.Linq;
using System.Text;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Types.Core;
using Telsarel.Dtm.Act20cCM.BusinessLogic.Model;
using Telsarel.Dtm.Act20cCM.Shared.Definitions;
using Telsarel.Dtm.Act20cCM.Shared.Resources;
using Telsarel.Dtm.Common;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.Gui.PresentationModel;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Reporting
{
	internal sealed class CmParameterReport : ParameterReportBase
	{
		public CmParameterReport(StringBuilder stringBuilder, IParameterAccess parameterAccess) : base(stringBuilder, parameterAccess)
		{
		}

		protected override string GetParameterValue(ParameterCore parameter)
		{
			if (ParameterModelDefinitions.IsScaledIntParameter(parameter.Id))
			{
				// The scaled value property is formatted with the parameter's display format. For
				// example, a scaled value of 12.5 with format "F2" prints 12.50 in a culture that
				// uses a point.
				double scale = parameter.GetProperty<double>(CmPropertyIds.ScaledValue);
				string formatString = parameter.GetProperty<string>(PropertyIds.DisplayFormat);
				return scale.ToString(formatString);
			}

			return base.GetParameterValue(parameter);
		}

		protected override void WriteScreenGroup(ScreenGroup screenGroup, int currentRecursionDepth, bool isFirstItemInGroup)
		{			
			// The relay mapping is presented as a list of booleans which have to be shown in a single line
			if (screenGroup.GroupId == "AlarmRelayMappingScreenGroup")
			{
				WriteGroupOfBooleans(screenGroup);
			}
			else
			{
				base.WriteScreenGroup(screenGroup, currentRecursionDepth, isFirstItemInGroup);
			}
		}

		protected override void WriteTerminalConnections()
		{
			string header = $"<p><strong>{CmGuiResourceStrings.TerminalConnection_Header}</strong></p>";
			// This relative path must match where CmReporting extracts the picture, which is
			// image/TerminalConnections.png under the report directory.
			WriteTerminalConnectionValues(header, "<p><img src=\"image\\TerminalConnections.png\"></p>");
		}

		private void WriteGroupOfBooleans(ScreenGroup screenGroup)
		{
			// Keeps only the children whose boolean value is true and joins their labels. With
			// children A, B and C where A and C are true, the line shows "A, C".
			string twoColumns = screenGroup.Children
				.Select(item => (ParameterCore)ParameterAccess.GetParameter(item.ParameterId))
				.Where(core => core.GetValue<bool>())
				.Select(GetParameterLabel)
				.JoinStrings(", ");

			// When no child is true, the joined text is empty and the localized "none" text is
			// shown instead.
			if (string.IsNullOrEmpty(twoColumns))
			{
				twoColumns = CmGuiResourceStrings.RelayAlarmMappings_None;
			}

			WriteLabelValuePair(screenGroup.GroupLabel, twoColumns);
		}
	}
}
