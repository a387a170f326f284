/*
 * An operation has a type and a run flag, and runs against a data model.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common
{
    public interface IOperation
    {
        OperationType OperationType { get; }
        bool IsRun { get; }
        void Run(IDataModel dataModel);
    }
}
