using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces
{
    /// <summary>
    /// An operation that calls its path action for each value of the data model.
    /// </summary>
    public interface IForEachValueOperation : IOperationWithAction
    {
    }
}
