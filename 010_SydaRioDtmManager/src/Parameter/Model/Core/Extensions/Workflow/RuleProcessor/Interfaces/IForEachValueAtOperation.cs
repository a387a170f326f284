using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces
{
    /// <summary>
    /// An operation that calls its path action for each value below its path.
    /// </summary>
    public interface IForEachValueAtOperation : IOperationWithPath, IOperationWithAction
    {
    }
}
