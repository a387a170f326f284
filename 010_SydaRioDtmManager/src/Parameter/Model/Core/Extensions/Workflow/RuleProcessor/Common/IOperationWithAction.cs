/*
 * An operation that also carries a settable PathAction callback.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common
{
    public interface IOperationWithAction:IOperation
    {
        PathAction PathAction { get; set; }
    }
}
