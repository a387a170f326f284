using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Operations
{
    /// <summary>
    /// Operation to remove a subtree from the data tree.
    /// </summary>
    class RemoveOperation : OperationWithPathBase, IRemoveOperation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveOperation"/> class.
        /// </summary>
        /// <param name="path">The path of a subtree which should be removed.</param>
        public RemoveOperation(ElementPath path)
            : base(OperationType.Remove, path)
        {
        }

        /// <summary>
        /// Executes an operation on an IDataModel and sets end conditions. Also depending on the operation the <see cref="OperationBase.IsRun"/> should be set as well.
        /// </summary>
        /// <param name="dataModel">The IDataModel this operation is called on</param>
        public override void Run(IDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }
            // IsRun is set even if Remove throws. After that, Path can no longer be changed, so
            // the same instance cannot be redirected to another path.
            try
            {
                dataModel.WriteAccess.Remove(Path);
            }
            finally
            {
                IsRun = true;
            }
        }
    }
}
