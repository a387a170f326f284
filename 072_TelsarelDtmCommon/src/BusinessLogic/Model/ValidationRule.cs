using System.Collections.Generic;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    /// <summary>
    /// One rule applies to the online dataset, the offline dataset or both, depending on which
    /// flags are set.
    /// </summary>
    public class ValidationRule
    {
        public string TargetParameterId { get; set; }
        /// <summary>
        /// Each parameter and property pair becomes its own post-validation of the target.
        /// </summary>
        public IEnumerable<ParameterProperties> SourceParameterProperties { get; set; }
        public SydaRio.DtmManager.Parameter.Dependencies.PostValidateAction Action { get; set; }
        public bool IsOnlineRule { get; set; }
        public bool IsOfflineRule { get; set; }
    }
}
