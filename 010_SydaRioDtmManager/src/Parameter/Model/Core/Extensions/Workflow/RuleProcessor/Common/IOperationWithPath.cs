/*
 * An operation that also carries a settable target ElementPath.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common
{
    public interface IOperationWithPath:IOperation
    {
        ElementPath Path { get; set; }
    }
}
