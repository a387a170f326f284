/*
 * Describes a post-validation rule: the source parameter properties, the target parameter, the
 * action, and whether it applies offline, online or both.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Dependencies;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    public class ValidationRule
    {
        public PostValidateAction Action { get; set; }

        public bool IsOfflineRule { get; set; }
        public bool IsOnlineRule { get; set; }

        public IEnumerable<ParameterProperties> SourceParameterProperties { get; set; }
        public string TargetParameterId { get; set; }
    }
}
