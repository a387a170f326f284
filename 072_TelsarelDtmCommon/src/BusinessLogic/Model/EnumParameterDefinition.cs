/*
 * Defines an enumeration-typed parameter whose allowed entries are held in EnumEntries, and
 * reports whether those entries are grouped.
 */
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    public class EnumParameterDefinition : ValueParameterDefinition<EnumerationEntry>
    {
        public IEnumerable<EnumerationEntry> EnumEntries { get; set; }

        public override ParameterType ParameterType
        {
            get { return ParameterType.Enumeration; }
        }

        public bool ContainsGroups
        {
            get
            {
                if (this.EnumEntries != null && this.EnumEntries.Any())
                {
                    // Only the first entry's tag is checked, so grouping is judged from it alone;
                    // a null or empty list, a tag that is not an EnumerationTag, or an empty
                    // GroupLabel gives false.
                    var tag = this.EnumEntries.First().Tag as EnumerationTag;

                    if (tag != null  && !string.IsNullOrEmpty(tag.GroupLabel))
                    {
                        return true;
                    }

                    return false;
                }

                return false;
            }
        }
    }
}
