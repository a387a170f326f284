/*
 * Renders the parameters of a screen definition as an XHTML table into a StringBuilder supplied by
 * the caller. WriteParameterReport fixes the order: document header, table open, the recursive
 * walk of the screen tree, table close, terminal connections, then document footer. The walk goes
 * from WriteScreenGroupContent to WriteScreenItem, and from there to WriteScreenGroup or
 * WriteScreenParameter. Items that IsVisible rejects are dropped, and a depth and a first-item
 * flag are passed down so group headings get their style and spacing. Each parameter becomes one
 * three-column row, and subclasses can replace how values, labels, groups, rows and terminal
 * connections are written.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using Telsarel.Dtm.Common.Gui.PresentationModel;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    public class ParameterReportBase
    {
        /// <summary>
        /// Property ids read from each ParameterCore: the resource token used as the row label, the
        /// resource token used as the unit, and the bool that decides whether a parameter is shown.
        /// </summary>
        private const ushort DialogDtmLabelAttributeId = 4;
        private const ushort GuiUnitAttributeId = 5;
        private const ushort GuiVisibleAttributeId = 20;
        /// <summary>
        /// A group whose SpecialPresentationType equals this string is written as one combined row
        /// built from its first two children, not as a heading with nested rows.
        /// </summary>
        private const string ParameterPairPresentationType = "ParameterPair";

        /// <summary>
        /// The caller supplies this builder, and the report only appends to it and never clears it,
        /// so the caller reads the finished report from the same builder.
        /// </summary>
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

            // Depth 0 is passed because WriteScreenGroupContent increments it first. Top-level
            // groups are therefore at depth 1 and get bold headings, and their subgroups sit at
            // depth 2 and get italic ones.
            WriteScreenGroupContent(screenDefinition.Children, 0);

            WriteTableFooter();

            // Runs after the table is closed and before the document footer. The base version
            // writes nothing, so any terminal connection output from a subclass lands between the
            // table and the closing body tag.
            WriteTerminalConnections();

            _stringBuilder.WriteFooter();
        }

        protected virtual string GetParameterValue(ParameterCore parameter)
        {
            return DtmManagerHelperMethods.GetParameterValue(parameter);
        }

        protected virtual string GetParameterLabel(ParameterCore parameter)
        {
            return parameter.GetProperty<ResourceToken>(DialogDtmLabelAttributeId)
                .ConstantValue;
        }

        /// <summary>
        /// This is the override point for groups. The base sends parameter pair groups to
        /// WriteParameterPair, and every other group to a heading followed by its visible children.
        /// </summary>
        protected virtual void WriteScreenGroup(ScreenGroup screenGroup, int currentRecursionDepth,
                                                bool isFirstItemInGroup)
        {
            if (screenGroup.SpecialPresentationType == ParameterPairPresentationType)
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
            // Label and value are HTML-encoded, and the middle cell is left empty to keep three
            // columns.
            _stringBuilder.AppendLine(string.Format(CultureInfo.InvariantCulture,
                                                    "<tr><td>{0}</td><td></td><td>{1}</td></tr>", WebUtility.HtmlEncode(label), WebUtility.HtmlEncode(value)));
        }

        protected virtual void WriteTerminalConnections()
        {
        }

        /// <summary>
        /// A group with children is visible if any child is visible, but a parameter pair group
        /// only if all of its children are, so a pair is never printed with one half missing. A
        /// ScreenParameter uses its visibility property, and anything else, including a group whose
        /// Children is null, is hidden. For example, a group with one hidden and one visible
        /// parameter is shown, while a pair with those same children is skipped.
        /// </summary>
        private bool IsVisible(ScreenItem screenItem)
        {
            var screenGroup = screenItem as ScreenGroup;
            if (screenGroup?.Children != null)
            {
                if (screenGroup.SpecialPresentationType == ParameterPairPresentationType)
                {
                    return screenGroup.Children.All(IsVisible);
                }
                return screenGroup.Children.Any(IsVisible);
            }

            if (screenItem is ScreenParameter)
            {
                return ((ParameterCore) ParameterAccess.GetParameter(screenItem.ParameterId)).GetProperty<bool>
                    (GuiVisibleAttributeId);
            }
            return false;
        }

        /// <summary>
        /// WriteParameterReport calls this with no arguments, so only the opening table tag is
        /// written. A thead row appears only when header texts are passed.
        /// </summary>
        private void WriteTableHeader(params string[] columnHeaders)
        {
            _stringBuilder.AppendLine("    <table>");

            if (columnHeaders != null && columnHeaders.Any())
            {
                _stringBuilder.AppendLine("        <thead>");
                _stringBuilder.AppendLine("            <tr>");

                foreach (string columnHeader in columnHeaders)
                {
                    _stringBuilder.AppendLine(string.Format(CultureInfo.InvariantCulture,
                                                            "                <th>{0}</th>", columnHeader));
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
            var group = screenItem as ScreenGroup;
            if (group != null)
            {
                WriteScreenGroup(group, currentRecursionDepth, isFirstItemInGroup);
            }
            else if (screenItem is ScreenParameter)
            {
                WriteScreenParameter((ScreenParameter)screenItem);
            }
        }

        /// <summary>
        /// Looks the parameter up by id and casts it to ParameterCore, which the label and value
        /// helpers need. If the lookup returns another object type, the cast throws.
        /// </summary>
        private void WriteScreenParameter(ScreenParameter screenItem)
        {
            var parameter = (ParameterCore) ParameterAccess.GetParameter(screenItem.ParameterId);
            WriteLabelValuePair(GetParameterLabel(parameter), GetFormattedParameterValue(parameter));
        }

        /// <summary>
        /// When the parameter has a unit property, the unit is appended after one space: value
        /// "12.5" with unit "mA" becomes "12.5 mA". Without a unit, the value is returned
        /// unchanged.
        /// </summary>
        private string GetFormattedParameterValue(ParameterCore parameter)
        {
            var value = GetParameterValue(parameter);
            if (parameter.HasProperty(GuiUnitAttributeId))
            {
                string unit =
                    parameter.GetProperty<ResourceToken>(GuiUnitAttributeId).ConstantValue;
                value = string.Format(CultureInfo.InvariantCulture, "{0} {1}", value, unit);
            }

            return value;
        }

        /// <summary>
        /// The first child's label becomes the row label, and the second child's label and value
        /// are folded into the value cell, giving for example "20 °C,  Hysteresis:   2 K". At least
        /// two children are required, because ElementAt(1) throws otherwise, and any further
        /// children are ignored.
        /// </summary>
        private void WriteParameterPair(ScreenGroup screenGroup)
        {
            var leftParameter = (ParameterCore) ParameterAccess.GetParameter(screenGroup.Children.First().ParameterId);
            var rightParameter = (ParameterCore) ParameterAccess.GetParameter(screenGroup.Children.ElementAt(1).ParameterId);

            string valueText = string.Format(CultureInfo.InvariantCulture, "{0},  {1}:   {2}",
                                         GetFormattedParameterValue(leftParameter), GetParameterLabel(rightParameter), GetFormattedParameterValue(rightParameter));
            WriteLabelValuePair(GetParameterLabel(leftParameter), valueText);
        }

        /// <summary>
        /// The same depth is passed on to the content writer, which increments it, so the children
        /// sit one level deeper than this heading.
        /// </summary>
        private void WriteNormalScreenGroup(ScreenGroup screenGroup, int currentRecursionDepth, bool isFirstItemInGroup)
        {
            WriteScreenGroupHeader(screenGroup.GroupLabel, currentRecursionDepth, isFirstItemInGroup);
            WriteScreenGroupContent(screenGroup.Children, currentRecursionDepth);
        }

        private void WriteScreenGroupContent(IEnumerable<ScreenItem> children, int currentRecursionDepth)
        {
            // The increment happens before the loop, so every child written by this call shares
            // one depth.
            currentRecursionDepth++;

            // Holds false until a child has been written. Because it is negated at the call, the
            // first visible child gets isFirstItemInGroup true and each later one gets false.
            bool isFirstChild = false;
            foreach (ScreenItem screenItem in children.Where(IsVisible))
            {
                WriteScreenItem(screenItem, currentRecursionDepth, !isFirstChild);
                isFirstChild = true;
            }
        }

        /// <summary>
        /// A group without a label only adds a blank spacer row, and only when it is not the first
        /// item. A labelled group gets a heading spanning all three columns, bold at depth 1 and
        /// italic deeper, with the spacer row put in front of it unless it is the first item.
        /// </summary>
        private void WriteScreenGroupHeader(string screenGroupLabel, int currentRecursionDepth, bool isFirstItemInGroup)
        {
            if (string.IsNullOrEmpty(screenGroupLabel))
            {
                if (!isFirstItemInGroup)
                {
                    _stringBuilder.AppendLine("<tr><td><br/></td></tr>");
                }
            }
            else
            {
                string formatString = currentRecursionDepth == 1
                                          ? "<tr><td colspan=\"3\"><strong>{0}</strong></td></tr>"
                                          : "<tr><td colspan=\"3\"><em>{0}</em></td></tr>";
                if (!isFirstItemInGroup)
                {
                    formatString = "<tr><td><br/></td></tr>" + formatString;
                }
                _stringBuilder.AppendLine(string.Format(CultureInfo.InvariantCulture, formatString, screenGroupLabel));
            }
        }

        /// <summary>
        /// A helper for a subclass's WriteTerminalConnections that appends both strings unchanged,
        /// each on its own line, to the same builder as the table.
        /// </summary>
        protected void WriteTerminalConnectionValues(string formatString, string imageString)
        {
            _stringBuilder.AppendLine(formatString);
            _stringBuilder.AppendLine(imageString);
        }
    }
}
