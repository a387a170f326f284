/*
 * A plain settable description of a rule from one or more source parameters to one property of a
 * target parameter. The constructor starts SourcePropertyId at ValuePropertyId, and
 * IsOnlineDependency decides whether OnlineDataset registers the rule.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
	using System.Collections.Generic;

	using SydaRio.DtmManager.Parameter.Dependencies;

	public class Dependency
	{
		private const ushort ValuePropertyId = 14;

		public Dependency()
		{
			SourcePropertyId = ValuePropertyId;
		}

		public ReferenceAction Action { get; set; }

		public bool IsOfflineDependency { get; set; }

		public bool IsOnlineDependency { get; set; }

		public IEnumerable<string> SourceParameterIds { get; set; }

		public ushort SourcePropertyId { get; set; }

		public object State { get; set; }

		public string TargetParameterId { get; set; }

		public ushort TargetPropertyId { get; set; }
	}
}
