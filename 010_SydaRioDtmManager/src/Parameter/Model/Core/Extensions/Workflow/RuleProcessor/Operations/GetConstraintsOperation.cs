using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Operations
{
    /// <summary>
    /// Represents an operation to retrieve the constraints of an element.
    /// </summary>
    class GetConstraintsOperation : OperationWithPathBase, IGetConstraintsOperation
    {
        /// <summary>
        /// Filled directly by Run. The public setter would throw here, because IsRun is still false
        /// when Run assigns it.
        /// </summary>
        private object _constraints;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetConstraintsOperation"/> class.
        /// </summary>
        /// <param name="path">The path of an element whose constraint is to be retrieved.</param>
        public GetConstraintsOperation(ElementPath path)
            : base(OperationType.GetConstraints, path)
        {
        }

        /// <summary>
        /// Gets or sets the constraints of the element. This property can only be modified if the operation is completed.
        /// </summary>
        /// <exception cref="InvalidOperationException">The operation is not completed.</exception>
        public object Constraints
        {
            get
            {
                return _constraints;
            }
            set
            {
                // Passing true means rules may overwrite the result only after Run. Setting it
                // earlier throws InvalidOperationException.
                RequireCompleted("Constraints", true);
                _constraints = value;
            }
        }

        /// <summary>
        /// Requests a constraint retrieval from an IDataModel and sets end conditions.
        /// </summary>
        /// <param name="dataModel">The IDataModel this operation is called on</param>
        public override void Run(IDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }
            // IsRun is set even when GetConstraints throws. Constraints then stays at its previous
            // value, null unless a rule has set it.
            try
            {
                _constraints = dataModel.ReadAccess.GetConstraints(Path);
            }
            finally
            {
                IsRun = true;
            }
        }
    }
}
