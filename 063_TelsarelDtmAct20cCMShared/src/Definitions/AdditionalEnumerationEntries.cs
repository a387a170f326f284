/*
 * Supplies three fixed lists of enumeration entries, AIRanges30A, AIRanges60A and AIRangesCml10A.
 * Each list pairs the indices 0, 1 and 2 with a localized label read from TextResources. Each
 * label is wrapped into a GUI resource token by the private helper C.
 */
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Types.Core;
using System.Collections.Generic;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Telsarel.Dtm.Act20cCM.Shared.Definitions
{
    public static class AdditionalEnumerationEntries
    {
        /// <summary>
        /// Wraps a resource string in a GuiResourceToken and returns it as the base ResourceToken
        /// type, so every entry below builds its label the same way.
        /// </summary>
        private static SydaRio.DtmManager.Globalization.ResourceToken C(string constantText)
        {
            return new GuiResourceToken(constantText);
        }
        /// <summary>
        /// The indices are positions starting at 0 and repeat in every list, so index 1 means the
        /// second label of whichever list is chosen; the index alone does not identify a range.
        /// </summary>
        public static readonly IEnumerable<EnumerationEntry> AIRanges30A =
            new[]
            {
                new EnumerationEntry(0, C(Resources.TextResources.AIRanges30A_Current_20A_Label)),
                new EnumerationEntry(1, C(Resources.TextResources.AIRanges30A_Current_25A_Label)),
                new EnumerationEntry(2, C(Resources.TextResources.AIRanges30A_Current_30A_Label))
            };

        public static readonly IEnumerable<EnumerationEntry> AIRanges60A =
            new[]
            {
                new EnumerationEntry(0, C(Resources.TextResources.AIRanges60A_Current_40A_Label)),
                new EnumerationEntry(1, C(Resources.TextResources.AIRanges60A_Current_50A_Label)),
                new EnumerationEntry(2, C(Resources.TextResources.AIRanges60A_Current_60A_Label))
            };

        public static readonly IEnumerable<EnumerationEntry> AIRangesCml10A =
            new[]
            {
                new EnumerationEntry(0, C(Resources.TextResources.AIRangesCml10A_Current_1A_Label)),
                new EnumerationEntry(1, C(Resources.TextResources.AIRangesCml10A_Current_5A_Label)),
                new EnumerationEntry(2, C(Resources.TextResources.AIRangesCml10A_Current_10A_Label))
            };
    }
}
