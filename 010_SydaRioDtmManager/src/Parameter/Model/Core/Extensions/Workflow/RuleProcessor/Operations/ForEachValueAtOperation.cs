using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Operations
{
    /// <summary>
    /// Enumerate.
    /// </summary>
    class ForEachValueAtOperation : OperationWithPathBase, IForEachValueAtOperation
    {
        /// <summary>
        /// Target of the walk. It can be replaced only until the operation has run, because the
        /// setter checks that IsRun is still false.
        /// </summary>
        private PathAction _pathAction;

        /// <summary>
        /// Initializes a new instance of the <see cref="ForEachValueAtOperation"/> class.
        /// </summary>
        /// <param name="path">The path of a value whose parent should be enumerated.</param>
        /// <param name="pathAction">A <see cref="PathAction"/> to which the paths of all values will be sent.</param>
        public ForEachValueAtOperation(ElementPath path, PathAction pathAction)
            : base(OperationType.ForEachValueAt, path)
        {
            _pathAction = pathAction;
        }

        /// <summary>
        ///  Gets or sets the <see cref="PathAction"/> to which the paths of all values will be sent.
        ///  This property can only be modified if the operation is not completed.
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
                // Passing false means the setter throws once the operation has run. The action is
                // fixed from then on.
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
            // IsRun is set in finally, so a walk that throws still counts as run. After that, Path
            // and PathAction can no longer be changed.
            try
            {
                // Every value path goes to PathAction. Which paths count as being "at" Path is
                // decided by ReadAccess.ForEachValueAt, not here.
                dataModel.ReadAccess.ForEachValueAt(Path, PathAction);
            }
            finally
            {
                IsRun = true;
            }
        }
    }
}
