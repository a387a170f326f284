/*
 * A value-creating operation: a path plus tag, storage class, type info and constraints, the same
 * inputs CreateValue takes.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces
{
    public interface ICreateValueOperation : IOperationWithPath
    {
        object Tag { get; set; }

        StorageClass StorageClass { get; set; }

        ITypeInfo TypeInfo { get; set; }

        object Constraints { get; set; }
    }
}
