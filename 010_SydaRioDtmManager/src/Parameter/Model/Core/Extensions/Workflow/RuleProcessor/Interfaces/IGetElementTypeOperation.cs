/*
 * An element type operation: a path plus a settable ElementType, the type GetElementType returns.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces
{
    public interface IGetElementTypeOperation:IOperationWithPath
    {
        ElementType ElementType { get; set; }
    }
}
