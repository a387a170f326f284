/*
 * Plain model, not a data contract, that describes a dependency: a target parameter id and
 * property id, the source parameter ids and property id, a ReferenceAction, an untyped State and
 * online and offline flags.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    using System.Collections.Generic;
    using SydaRio.DtmManager.Parameter.Dependencies;

    public class Dependency
    {
        public Dependency()
        {
            // SourcePropertyId is 14 unless a caller sets it otherwise after construction.
            SourcePropertyId = 14;
        }

        public string TargetParameterId { get; set; }

        public ushort TargetPropertyId { get; set; }

        public IEnumerable<string> SourceParameterIds { get; set; }

        public ushort SourcePropertyId { get; set; }

        public ReferenceAction Action { get; set; }

        public object State { get; set; }

        public bool IsOnlineDependency { get; set; }

        public bool IsOfflineDependency { get; set; }
    }
}
