using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    public class EnumParameterDefinition : ValueParameterDefinition<EnumerationEntry>
    {
        /// <summary>
        /// Returns true is it is a group enum (assumes that all entries have a value, or none have a value)
        /// </summary>
        public bool ContainsGroups
        {
            get
            {
                // Only the first entry decides; per the summary, entries are assumed to be all
                // grouped or none.
                if (EnumEntries != null && EnumEntries.Any())
                {
                    EnumerationTag firstEntry = EnumEntries.First().Tag as EnumerationTag;
                    if (firstEntry != null && string.IsNullOrEmpty(firstEntry.GroupLabel) == false)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        public IEnumerable<EnumerationEntry> EnumEntries { get; set; }

        /// <summary>
        /// The type of the parameter (e.g. boolean, integer, enumeration etc
        /// </summary>
        public override ParameterType ParameterType
        {
            get { return ParameterType.Enumeration; }
        }
    }
}
