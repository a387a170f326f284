using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Operations
{
    /// <summary>
    /// Represents an operation to retrieve the type of an element.
    /// </summary>
    class GetElementTypeOperation : OperationWithPathBase, IGetElementTypeOperation
    {
        /// <summary>
        /// Written by Run through the field. The property setter accepts a value only after the
        /// operation has run.
        /// </summary>
        private ElementType _elementType;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetElementTypeOperation"/> class.
        /// </summary>
        /// <param name="path">The path of the element whose type is to be retrieved.</param>
        public GetElementTypeOperation(ElementPath path)
            : base(OperationType.GetElementType, path)
        {
        }

        /// <summary>
        /// Gets or sets the element type. This property can only be modified if the operation is completed.
        /// </summary>
        /// <exception cref="InvalidOperationException">The operation is not completed.</exception>
        public ElementType ElementType
        {
            get
            {
                return _elementType;
            }
            set
            {
                // Passing true means the result can be replaced only after Run, so a later rule
                // can adjust what callers see.
                RequireCompleted("ElementType", true);
                _elementType = value;
            }
        }

        /// <summary>
        /// Requests a type retrieval from an IDataModel and sets end conditions.
        /// </summary>
        /// <param name="dataModel">The IDataModel this operation is called on</param>
        public override void Run(IDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }
            // If GetElementType throws, IsRun still becomes true. ElementType keeps its earlier
            // value, the enum default unless something has set it.
            try
            {
                _elementType = dataModel.ReadAccess.GetElementType(Path);
            }
            finally
            {
                IsRun = true;
            }
        }
    }
}
