using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces
{
    /// <summary>
    /// An operation to remove the subtree at its path.
    /// </summary>
    public interface IRemoveOperation : IOperationWithPath
    {
    }
}
