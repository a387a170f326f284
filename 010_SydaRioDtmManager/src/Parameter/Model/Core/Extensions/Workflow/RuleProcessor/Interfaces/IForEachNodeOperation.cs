using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces
{
    /// <summary>
    /// An operation that calls its path action for each node of the data model.
    /// </summary>
    public interface IForEachNodeOperation : IOperationWithAction
    {
    }
}
