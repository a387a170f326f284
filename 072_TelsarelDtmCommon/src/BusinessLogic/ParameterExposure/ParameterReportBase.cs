/*
 * Renders a screen definition as an HTML parameter report into a caller-supplied StringBuilder.
 * WriteParameterReport writes the document header, opens a table, walks the screen tree
 * recursively, closes the table, lets derived classes add terminal connection content, and writes
 * the footer. Only items with at least one visible parameter are written. Plain parameters become
 * label/value rows, ParameterPair groups collapse into one row, and other groups get a heading row
 * whose style depends on nesting depth. Virtual members let subclasses change value and label
 * text, group rendering and the terminal section.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
#region Using Directives

using System.Linq;
using System.Text;

using SydaRio.DtmManager;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

using Telsarel.Dtm.Common.Gui.PresentationModel;

#endregion Using Directives

public class ParameterReportBase
{
    private const ushort NamePropertyId = 4;
    private const ushort UnitTextPropertyId = 5;
    private const ushort VisiblePropertyId = 20;

    private readonly StringBuilder _stringBuilder;

    public ParameterReportBase(StringBuilder stringBuilder, IParameterAccess parameterAccess)
    {
        _stringBuilder = stringBuilder;
        ParameterAccess = parameterAccess;
    }

    protected IParameterAccess ParameterAccess { get; }

    public void WriteParameterReport(string title, ScreenDefinition screenDefinition)
    {
        _stringBuilder.WriteHeader(title);

        WriteTableHeader();

        // Depth 0 here becomes 1 for the top-level children, which is the depth that gets bold
        // group headings.
        WriteScreenGroupContent(screenDefinition.Children, 0);

        WriteTableFooter();

        WriteTerminalConnections();

        _stringBuilder.WriteFooter();
    }

    protected virtual string GetParameterValue(ParameterCore parameter)
    {
        return DtmManagerHelperMethods.GetParameterValue(parameter);
    }

    protected virtual string GetParameterLabel(ParameterCore parameter)
    {
        var parameterLabel = parameter.GetProperty<SydaRio.DtmManager.Globalization.ResourceToken>(NamePropertyId);

        return parameterLabel.ConstantValue;
    }

    protected virtual void WriteScreenGroup(ScreenGroup screenGroup, int currentRecursionDepth, bool isFirstItemInGroup)
    {
        // This is an exact, case-sensitive match on the presentation type; any other value is
        // rendered as a normal group.
        if (screenGroup.SpecialPresentationType == "ParameterPair")
        {
            WriteParameterPair(screenGroup);
        }
        else
        {
            WriteNormalScreenGroup(screenGroup, currentRecursionDepth, isFirstItemInGroup);
        }
    }

    protected virtual void WriteLabelValuePair(string label, string value)
    {
        // Labels and values are HTML-encoded before they go into the table.
        _stringBuilder.AppendLine($"<tr><td>{System.Net.WebUtility.HtmlEncode(label)}</td><td></td><td>{System.Net.WebUtility.HtmlEncode(value)}</td></tr>");
    }

    /// <summary>
    /// Empty by default; it runs after the table is closed and before the footer, so overrides can
    /// append content there, for example through WriteTerminalConnectionValues.
    /// </summary>
    protected virtual void WriteTerminalConnections()
    {
    }

    private bool IsVisible(ScreenItem screenItem)
    {
        // A group counts as visible when any descendant parameter is, so empty groups and groups
        // of hidden parameters are dropped along with their headings.
        if (screenItem is ScreenGroup screenGroup)
        {
            return screenGroup.Children.Any(IsVisible);
        }

        if (screenItem is ScreenParameter screenParameter)
        {
            var parameter = (ParameterCore)ParameterAccess.GetParameter(screenItem.ParameterId);
            var visible = parameter.GetProperty<bool>(VisiblePropertyId);

            return visible;
        }

        // Screen items that are neither groups nor parameters are never written.
        return false;
    }

    /// <summary>
    /// Called without arguments, the params array is empty, so only the opening table tag is
    /// written.
    /// </summary>
    private void WriteTableHeader(params string[] columnHeaders)
    {
        _stringBuilder.AppendLine("    <table>");

        if ((columnHeaders != null) && columnHeaders.Any())
        {
            _stringBuilder.AppendLine("        <thead>");
            _stringBuilder.AppendLine("            <tr>");

            foreach (var columnHeader in columnHeaders)
            {
                _stringBuilder.AppendLine($"                <th>{columnHeader}</th>");
            }

            _stringBuilder.AppendLine("            </tr>");
            _stringBuilder.AppendLine("        </thead>");
        }
    }

    private void WriteTableFooter()
    {
        _stringBuilder.AppendLine("    </table>");
    }

    private void WriteScreenItem(ScreenItem screenItem, int currentRecursionDepth, bool isFirstItemInGroup)
    {
        if (screenItem is ScreenGroup screenGroup)
        {
            WriteScreenGroup(screenGroup, currentRecursionDepth, isFirstItemInGroup);
        }
        else if (screenItem is ScreenParameter screenParameter)
        {
            WriteScreenParameter(screenParameter);
        }
    }

    private void WriteScreenParameter(ScreenParameter screenItem)
    {
        var parameter = (ParameterCore)ParameterAccess.GetParameter(screenItem.ParameterId);

        WriteLabelValuePair(GetParameterLabel(parameter), GetFormattedParameterValue(parameter));
    }

    private string GetFormattedParameterValue(ParameterCore parameter)
    {
        var parameterValue = GetParameterValue(parameter);

        if (parameter.HasProperty(UnitTextPropertyId))
        {
            var parameterUnit = parameter.GetProperty<SydaRio.DtmManager.Globalization.ResourceToken>(UnitTextPropertyId);
            // The unit follows the value after one space, e.g. "12.5" and unit "mA" give "12.5
            // mA".
            parameterValue = $"{parameterValue} {parameterUnit.ConstantValue}";
        }

        return parameterValue;
    }

    private void WriteParameterPair(ScreenGroup screenGroup)
    {
        // Expects at least two children and uses only the first two, giving a row such as "12.5 mA
        // (Limit: 20 mA)" labelled with the first parameter.
        var parameter1 = (ParameterCore)ParameterAccess.GetParameter(screenGroup.Children.First().ParameterId);
        var parameter2 = (ParameterCore)ParameterAccess.GetParameter(screenGroup.Children.ElementAt(1).ParameterId);

        var values = $"{GetFormattedParameterValue(parameter1)} ({GetParameterLabel(parameter2)}: {GetFormattedParameterValue(parameter2)})";

        WriteLabelValuePair(GetParameterLabel(parameter1), values);
    }

    private void WriteNormalScreenGroup(ScreenGroup screenGroup, int currentRecursionDepth, bool isFirstItemInGroup)
    {
        WriteScreenGroupHeader(screenGroup.GroupLabel, currentRecursionDepth, isFirstItemInGroup);

        WriteScreenGroupContent(screenGroup.Children, currentRecursionDepth);
    }

    private void WriteScreenGroupContent(System.Collections.Generic.IEnumerable<ScreenItem> children, int currentRecursionDepth)
    {
        // Children are one level deeper than the group that holds them.
        currentRecursionDepth++;
        // Starts false and turns true after the first visible child, so only that child is passed
        // isFirstItemInGroup = true; hidden children are filtered out first and never take that
        // place.
        var firstItem = false;

        foreach (var screenItem in children.Where(IsVisible))
        {
            WriteScreenItem(screenItem, currentRecursionDepth, !firstItem);

            firstItem = true;
        }
    }

    private void WriteScreenGroupHeader(string screenGroupLabel, int currentRecursionDepth, bool isFirstItemInGroup)
    {
        if (!string.IsNullOrEmpty(screenGroupLabel))
        {
            // Top-level groups get a bold heading, deeper ones an italic heading.
            var headerFormatString = currentRecursionDepth == 1 ? "<tr><td colspan=\"3\"><strong>{0}</strong></td></tr>" :
                                                                  "<tr><td colspan=\"3\"><em>{0}</em></td></tr>";

            // Groups after the first visible item get an empty spacer row before the heading; an
            // unlabelled group still gets the spacer but no heading.
            if (!isFirstItemInGroup)
            {
                headerFormatString = "<tr><td><br/></td></tr>" + headerFormatString;
            }

            _stringBuilder.AppendLine(string.Format(headerFormatString, screenGroupLabel));
        }
        else if (!isFirstItemInGroup)
        {
            _stringBuilder.AppendLine("<tr><td><br/></td></tr>");
        }
    }

    protected void WriteTerminalConnectionValues(string formatString, string imageString)
    {
        _stringBuilder.AppendLine(formatString);
        _stringBuilder.AppendLine(imageString);
    }
}
}
