/*
 * Describes a validation rule: a target parameter, the source parameters with their property ids,
 * its action, and whether it applies to the online model, the offline model, or both.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    public class ValidationRule
    {
        public string TargetParameterId { get; set; }
        public IEnumerable<ParameterProperties> SourceParameterProperties { get; set; }
        /// <summary>
        /// The source parameters by id, each validated on its value property.
        /// </summary>
        public IEnumerable<string> SourceParameterIds
        {
            // Null when no source properties are set.
            get { return SourceParameterProperties?.Select(properties => properties.ParameterId); }
            // Replaces all source entries with value-property-only ones, copied into a list; ids A
            // and B become two entries, each with property 14.
            set { SourceParameterProperties = value.Select(ParameterProperties.CreateValueProperty).ToList(); }
        }
        public SydaRio.DtmManager.Parameter.Dependencies.PostValidateAction Action { get; set; }
        public bool IsOnlineRule { get; set; }
        public bool IsOfflineRule { get; set; }
    }
}
