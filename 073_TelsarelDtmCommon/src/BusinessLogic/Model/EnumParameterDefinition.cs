using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Parameter.Dependencies;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    /// <summary>
    /// Describes the validation rule between two or more parameters.
    /// </summary>
    public class ValidationRule
    {
        public string TargetParameterId { get; set; }
        public IEnumerable<string> SourceParameterIds { get; set; }
        public PostValidateAction Action { get; set; }
        public bool IsOnlineRule { get; set; }
        public bool IsOfflineRule { get; set; }
    }

    /// <summary>
    /// ParameterDefinition that has an Enum value.
    /// </summary>
    public class EnumParameterDefinition : ValueParameterDefinition<EnumerationEntry>
    {
        /// <summary>
        /// Gets or sets the enum entries.
        /// </summary>
        /// <value>
        /// The enum entries.
        /// </value>
        public IEnumerable<EnumerationEntry> EnumEntries { get; set; }

        /// <summary>
        /// Gets the type of the parameter.
        /// </summary>
        /// <value>
        /// The type of the parameter.
        /// </value>
        public override ParameterType ParameterType
        {
            get { return ParameterType.Enumeration; }
        }

        /// <summary>
        /// Gets a value indicating whether the enum entries contain groups.
        /// </summary>
        /// <value>
        /// <c>true</c> if the enum entries contain groups; otherwise, <c>false</c>.
        /// </value>
        public bool ContainsGroups
        {
            get
            {
                // Only the first entry's tag decides; the entries are assumed to be either all
                // grouped or all ungrouped.
                if (EnumEntries != null && EnumEntries.Any())
                {
                    var tag = EnumEntries.First().Tag as EnumerationTag;
                    if (tag != null && !string.IsNullOrEmpty(tag.GroupLabel))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
