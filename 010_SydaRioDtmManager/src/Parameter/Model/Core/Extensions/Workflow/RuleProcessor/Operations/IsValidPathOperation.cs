using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Operations
{
    /// <summary>
    /// Represents an operation to determine whether the given <see cref="ElementPath"/> can exist within the <see cref="IDataModel"/>.
    /// </summary>
    class IsValidPathOperation : OperationWithPathBase, IIsValidPathOperation
    {
        /// <summary>
        /// Written by Run. The setter accepts writes only after the operation has run.
        /// </summary>
        private bool _isValid;

        /// <summary>
        /// Initializes a new instance of the <see cref="IsValidPathOperation"/> class.
        /// </summary>
        /// <param name="path">The path of an element.</param>
        public IsValidPathOperation(ElementPath path)
            : base(OperationType.IsValidPath, path)
        {
        }

        /// <summary>
        /// Gets or sets whether the path is valid. This property can only be modified if the operation is completed.
        /// </summary>
        /// <exception cref="InvalidOperationException">The operation is not completed.</exception>
        public bool IsValid
        {
            get
            {
                return _isValid;
            }
            set
            {
                // Passing true means the result may be overridden only once the operation has
                // completed.
                RequireCompleted("IsValid", true);
                _isValid = value;
            }
        }

        /// <summary>
        /// Executes an operation on an IDataModel and sets end conditions.
        /// </summary>
        /// <param name="dataModel">The IDataModel this operation is called on</param>
        public override void Run(IDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }
            // If IsValidPath throws, IsRun is still set and IsValid keeps its previous value,
            // false unless set.
            try
            {
                _isValid = dataModel.ReadAccess.IsValidPath(Path);
            }
            finally
            {
                IsRun = true;
            }
        }
    }
}
