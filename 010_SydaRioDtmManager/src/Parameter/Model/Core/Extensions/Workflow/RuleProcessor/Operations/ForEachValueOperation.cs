using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Operations
{
    /// <summary>
    /// Enumerate.
    /// </summary>
    class ForEachValueOperation : OperationBase, IForEachValueOperation
    {
        /// <summary>
        /// Target of the walk over all values. It can be replaced only while IsRun is false.
        /// </summary>
        private PathAction _pathAction;

        /// <summary>
        /// Initializes a new instance of the <see cref="ForEachValueOperation"/> class.
        /// </summary>
        /// <param name="pathAction">A <see cref="PathAction"/> to which the paths of all values will be sent.</param>
        public ForEachValueOperation(PathAction pathAction)
            : base(OperationType.ForEachValue)
        {
            _pathAction = pathAction;
        }

        /// <summary>
        /// Gets or sets the <see cref="PathAction"/> to which the paths of all values will be sent.
        /// This property can only be modified if the operation is not completed.
        /// </summary>
        /// <exception cref="InvalidOperationException">The operation is completed.</exception>
        public PathAction PathAction
        {
            get
            {
                return _pathAction;
            }
            set
            {
                // Passing false blocks changes once the operation has run, even if that run ended
                // in an exception.
                RequireCompleted("PathAction", false);
                _pathAction = value;
            }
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
            // IsRun is set in finally, so a failed walk still counts as run. The action is frozen
            // from then on.
            try
            {
                dataModel.ReadAccess.ForEachValue(PathAction);
            }
            finally
            {
                IsRun= true;
            }
        }
    }
}
