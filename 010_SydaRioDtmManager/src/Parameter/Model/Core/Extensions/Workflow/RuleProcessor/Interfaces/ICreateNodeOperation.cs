/*
 * A node-creating operation: a path plus a settable tag and storage class, the same inputs
 * CreateNode takes.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces
{
    public interface ICreateNodeOperation : IOperationWithPath
    {
        object Tag { get; set; }

        StorageClass StorageClass { get; set; }
    }
}
