/*
 * Renders a screen definition tree as an XHTML report of label and value rows, appending
 * everything to a StringBuilder supplied by the caller. WriteParameterReport writes the page
 * header, one table for the whole tree and then the page footer. Between the table and the footer
 * it calls a hook for terminal connections, which does nothing here. The tree is walked
 * recursively and only visible items are written. Groups get optional header rows styled by depth,
 * pair groups collapse into one row, and each plain parameter becomes one row, with values read
 * through the shared IParameterAccess. Derived classes can change labels, values and group output,
 * and can add terminal connection content.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

using Telsarel.Dtm.Common.Gui.PresentationModel;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.Dtm.Common.Reporting
{
    public class ParameterReportBase
    {
        /// <summary>
        /// Property ids passed to GetProperty and HasProperty on ParameterCore to read the label,
        /// the unit and the visibility flag.
        /// </summary>
        private const ushort NameProperty = 4;
        private const ushort UnitProperty = 5;
        private const ushort IsVisibleProperty = 20;
        /// <summary>
        /// A group whose SpecialPresentationType equals this string is rendered as one combined row
        /// instead of a headed group.
        /// </summary>
        private const string ParameterPairPresentationType = "ParameterPair";

        private readonly StringBuilder _stringBuilder;

        public ParameterReportBase(
            StringBuilder stringBuilder,
            IParameterAccess parameterAccess)
        {
            this._stringBuilder = stringBuilder;

            this.ParameterAccess = parameterAccess;
        }

        protected IParameterAccess ParameterAccess { get; }

        public void WriteParameterReport(string title, ScreenDefinition screenDefinition)
        {
            ReportGenerationHelpers.WriteHeader(this._stringBuilder, title);

            // Called with no column headers, so only the opening table tag is written.
            this.WriteTableHeader();
            // The root's children are written at depth 1, because WriteScreenGroupContent
            // increments the depth it receives.
            this.WriteScreenGroupContent(screenDefinition.Children, 0);
            this.WriteTableFooter();

            // Runs after the table is closed, so any derived content appears below it.
            this.WriteTerminalConnections();

            ReportGenerationHelpers.WriteFooter(this._stringBuilder);
        }

        protected virtual string GetParameterValue(ParameterCore parameter)
        {
            return DtmManagerHelperMethods.GetParameterValue(parameter);
        }

        protected virtual string GetParameterLabel(ParameterCore parameter)
        {
            // Reads the constant value of the name property. A derived class can override this to
            // change how labels are obtained.
            return parameter.GetProperty<ResourceToken>(NameProperty).ConstantValue;
        }

        protected virtual void WriteScreenGroup(ScreenGroup screenGroup, int currentRecursionDepth, bool isFirstItemInGroup)
        {
            if (screenGroup.SpecialPresentationType == ParameterPairPresentationType)
            {
                this.WriteParameterPair(screenGroup);
            }
            else
            {
                this.WriteNormalScreenGroup(screenGroup, currentRecursionDepth, isFirstItemInGroup);
            }
        }

        protected virtual void WriteLabelValuePair(string label, string value)
        {
            // The middle cell is left empty on purpose to keep the three-column layout that group
            // headers span with colspan 3. Label and value are HTML-encoded before insertion.
            this._stringBuilder.AppendLine($"<tr><td>{WebUtility.HtmlEncode(label)}</td><td></td><td>{WebUtility.HtmlEncode(value)}</td></tr>");
        }

        protected virtual void WriteTerminalConnections()
        {
        }

        private bool IsVisible(ScreenItem screenItem)
        {
            ScreenGroup screenGroup = screenItem as ScreenGroup;
            if (screenGroup?.Children != null)
            {
                // A pair is shown only when both halves are visible; any other group is shown when
                // at least one descendant is, checked recursively. A group whose Children is null
                // falls through to the parameter check below.
                if(screenGroup.SpecialPresentationType == ParameterPairPresentationType)
                    return screenGroup.Children.All(IsVisible);
                return screenGroup.Children.Any(IsVisible);
            }

            // Only ScreenParameter items can be visible on their own, and their visibility is the
            // parameter's boolean visibility property.
            return screenItem is ScreenParameter && ((ParameterCore)this.ParameterAccess.GetParameter(screenItem.ParameterId)).GetProperty<bool>(IsVisibleProperty);
        }

        private void WriteTableHeader(params string[] columnHeaders)
        {
            this._stringBuilder.AppendLine("    <table>");
            // When the params array is empty, as in WriteParameterReport, no thead section is
            // written.
            if (columnHeaders != null && columnHeaders.Any())
            {
                this._stringBuilder.AppendLine("        <thead>");
                this._stringBuilder.AppendLine("            <tr>");

                foreach (string columnHeader in columnHeaders)
                {
                    this._stringBuilder.AppendLine($"                <th>{columnHeader}</th>");
                }

                this._stringBuilder.AppendLine("            </tr>");
                this._stringBuilder.AppendLine("        </thead>");
            }
        }

        private void WriteTableFooter()
        {
            this._stringBuilder.AppendLine("    </table>");
        }

        private void WriteScreenItem(ScreenItem screenItem, int currentRecursionDepth, bool isFirstItemInGroup)
        {
            // Items that are neither groups nor parameters are skipped silently.
            ScreenGroup screenGroup = screenItem as ScreenGroup;
            if (screenGroup != null)
            {
                this.WriteScreenGroup(screenGroup, currentRecursionDepth, isFirstItemInGroup);
            }
            else if (screenItem is ScreenParameter)
            {
                this.WriteScreenParameter((ScreenParameter)screenItem);
            }
        }

        private void WriteScreenParameter(ScreenParameter screenItem)
        {
            var parameter = (ParameterCore)this.ParameterAccess.GetParameter(screenItem.ParameterId);
            this.WriteLabelValuePair(this.GetParameterLabel(parameter), this.GetFormattedParameterValue(parameter));
        }

        private string GetFormattedParameterValue(ParameterCore parameter)
        {
            var value = this.GetParameterValue(parameter);
            // The unit is appended after a space when the parameter defines one: value "230" with
            // unit "V" gives "230 V". Without the property, the bare value is returned.
            if (parameter.HasProperty(UnitProperty))
            {
                var unit = parameter.GetProperty<ResourceToken>(UnitProperty).ConstantValue;
                value = $"{value} {unit}";
            }
            return value;
        }

        private void WriteParameterPair(ScreenGroup screenGroup)
        {
            // A pair group needs at least two children, and only the first two are used. For
            // example, children Min = 4 mA and Max = 20 mA produce a row labelled Min with the
            // value "4 mA,  Max:   20 mA".
            var parameter1 = (ParameterCore)this.ParameterAccess.GetParameter(screenGroup.Children.First().ParameterId);
            var parameter2 = (ParameterCore)this.ParameterAccess.GetParameter(screenGroup.Children.ElementAt(1).ParameterId);
            var content = $"{this.GetFormattedParameterValue(parameter1)},  {this.GetParameterLabel(parameter2)}:   {this.GetFormattedParameterValue(parameter2)}";
            this.WriteLabelValuePair(this.GetParameterLabel(parameter1), content);
        }

        private void WriteNormalScreenGroup(ScreenGroup screenGroup, int currentRecursionDepth, bool isFirstItemInGroup)
        {
            this.WriteScreenGroupHeader(screenGroup.GroupLabel, currentRecursionDepth, isFirstItemInGroup);
            this.WriteScreenGroupContent(screenGroup.Children, currentRecursionDepth);
        }

        private void WriteScreenGroupContent(IEnumerable<ScreenItem> children, int currentRecursionDepth)
        {
            // Children are written at one level deeper than their parent, so direct children of
            // the root are at depth 1.
            currentRecursionDepth++;

            // The flag becomes true once an item has been written, so its negation passes true
            // only for the first visible item. With visible children X, Y and Z, X gets true while
            // Y and Z get false.
            var isFirstItem = false;
            foreach (var screenItem in children.Where(this.IsVisible))
            {
                this.WriteScreenItem(screenItem, currentRecursionDepth, !isFirstItem);
                isFirstItem = true;
            }
        }

        private void WriteScreenGroupHeader(string screenGroupLabel, int currentRecursionDepth, bool isFirstItemInGroup)
        {
            if (string.IsNullOrEmpty(screenGroupLabel))
            {
                // An unlabelled group adds only a blank spacer row, and none at all when it is the
                // first item, so nothing comes before a group's first content.
                if(!isFirstItemInGroup)
                    this._stringBuilder.AppendLine("<tr><td><br/></td></tr>");
            }
            else
            { 
                // Top-level groups get bold headers and nested ones italic headers; both span all
                // three columns.
                string baseHeaderString = currentRecursionDepth == 1 ? "<tr><td colspan=\"3\"><strong>{0}</strong></td></tr>" : "<tr><td colspan=\"3\"><em>{0}</em></td></tr>";

                if (!isFirstItemInGroup)
                {
                    // A spacer row separates a labelled group from the rows written before it.
                    baseHeaderString = "<tr><td><br/></td></tr>" + baseHeaderString;
                }
                this._stringBuilder.AppendLine(string.Format(baseHeaderString, screenGroupLabel));
            }
        }
        protected void WriteTerminalConnectionValues(string formatString, string imageString)
        {
            // Both strings are appended verbatim, each on its own line, for use by
            // WriteTerminalConnections overrides.
            this._stringBuilder.AppendLine(formatString);
            this._stringBuilder.AppendLine(imageString);
        }
    }
}
