/*
 * A constraints operation that carries a path and a settable Constraints value.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces
{
    public interface IGetConstraintsOperation : IOperationWithPath
    {
        object Constraints { get; set; }
    }
}
