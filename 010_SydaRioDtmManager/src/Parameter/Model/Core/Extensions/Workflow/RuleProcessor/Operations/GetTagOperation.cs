using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Operations
{
    /// <summary>
    /// Represents an operation to retrieve the tag of an element.
    /// </summary>
    class GetTagOperation : OperationWithPathBase, IGetTagOperation
    {
        /// <summary>
        /// Filled by Run through the field, bypassing the check that allows setting only after the
        /// run.
        /// </summary>
        private object _tag;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetTagOperation"/> class.
        /// </summary>
        /// <param name="path">The path of the element whose tag is to be retrieved.</param>
        public GetTagOperation(ElementPath path)
            : base(OperationType.GetTag, path)
        {
        }

        /// <summary>
        /// Gets or sets the element tag. This property can only be modified if the operation is completed.
        /// </summary>
        /// <exception cref="InvalidOperationException">The operation is not completed.</exception>
        public object Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                // Passing true means a tag can be set only on a completed operation, replacing
                // what ReadAccess returned.
                RequireCompleted("Tag", true);
                _tag = value;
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
            // IsRun becomes true whether or not GetTag succeeds. On failure Tag keeps its previous
            // value.
            try
            {
                _tag = dataModel.ReadAccess.GetTag(Path);
            }
            finally
            {
                IsRun = true;
            }
        }
    }
}
