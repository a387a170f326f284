using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Operations
{
    /// <summary>
    /// Represents an operation to retrieve the storage class of an element.
    /// </summary>
    class GetStorageClassOperation : OperationWithPathBase, IGetStorageClassOperation
    {
        /// <summary>
        /// Assigned directly by Run. The property setter would throw before the operation has run.
        /// </summary>
        private StorageClass _storageClass;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetStorageClassOperation"/> class.
        /// </summary>
        /// <param name="path">The path of the element whose storage class is to be retrieved.</param>
        public GetStorageClassOperation(ElementPath path)
            : base(OperationType.GetStorageClass, path)
        {
        }

        /// <summary>
        /// Gets or sets the storage class. This property can only be modified if the operation is completed.
        /// </summary>
        /// <exception cref="InvalidOperationException">The operation is not completed.</exception>
        public StorageClass StorageClass
        {
            get
            {
                return _storageClass;
            }
            set
            {
                // Passing true means the setter throws until the operation has run. Only the
                // finished result can be overridden.
                RequireCompleted("StorageClass", true);
                _storageClass = value;
            }
        }

        /// <summary>
        /// Requests a storage class retrieval from an IDataModel and sets end conditions.
        /// </summary>
        /// <param name="dataModel">The IDataModel this operation is called on</param>
        public override void Run(IDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }
            // The finally block marks the operation as run even if GetStorageClass throws. The
            // result then keeps its previous value.
            try
            {
                _storageClass = dataModel.ReadAccess.GetStorageClass(Path);
            }
            finally
            {
                IsRun = true;
            }
        }
    }
}
