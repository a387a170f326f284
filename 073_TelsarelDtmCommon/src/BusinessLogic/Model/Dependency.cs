namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    using System;
    using System.Collections.Generic;

    using SydaRio.DtmManager.Parameter.Dependencies;

    /// <summary>
    /// Reference rule definition. One instance becomes one rule per source id in each dataset whose
    /// flag is set. Setting both flags registers it in both.
    /// </summary>
    public class Dependency
    {
        /// <summary>
        /// Gets or sets the target parameter id
        /// </summary>
        public string TargetParameterId { get; set; }

        /// <summary>
        /// Gets or sets the target property id
        /// </summary>
        public ushort TargetPropertyId { get; set; }

        /// <summary>
        /// Gets or sets the source IDs
        /// </summary>
        public IEnumerable<string> SourceParameterIds { get; set; }
        
        /// <summary>
        /// Gets or sets the action
        /// </summary>
        public ReferenceAction Action { get; set; }

        /// <summary>
        /// Gets or sets the state
        /// </summary>
        public object State { get; set; }

        public bool IsOnlineDependency { get; set; }

        public bool IsOfflineDependency { get; set; }
    }
}
