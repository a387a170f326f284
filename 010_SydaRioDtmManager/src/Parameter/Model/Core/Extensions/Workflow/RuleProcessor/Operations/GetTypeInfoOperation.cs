using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Operations
{
    /// <summary>
    /// Represents an operation to retrieve the type information of an element.
    /// </summary>
    class GetTypeInfoOperation : OperationWithPathBase, IGetTypeInfoOperation
    {
        /// <summary>
        /// Assigned directly by Run. The setter requires IsRun to be true and would throw at that
        /// point.
        /// </summary>
        private ITypeInfo _typeInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetTypeInfoOperation"/> class.
        /// </summary>
        /// <param name="path">The path of the element whose type information is to be retrieved.</param>
        public GetTypeInfoOperation(ElementPath path)
            : base(OperationType.GetTypeInfo, path)
        {
        }

        /// <summary>
        /// Gets or sets the type information. This property can only be modified if the operation is completed.
        /// </summary>
        /// <exception cref="InvalidOperationException">The operation is not completed.</exception>
        public ITypeInfo TypeInfo
        {
            get
            {
                return _typeInfo;
            }
            set
            {
                // Passing true allows overriding the type info only once the operation has run.
                RequireCompleted("TypeInfo", true);
                _typeInfo = value;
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
            // IsRun is set in finally, so a failing GetTypeInfo still completes the operation.
            // TypeInfo then keeps its previous value.
            try
            {
                _typeInfo = dataModel.ReadAccess.GetTypeInfo(Path);
            }
            finally
            {
                IsRun = true;
            }
        }
    }
}
