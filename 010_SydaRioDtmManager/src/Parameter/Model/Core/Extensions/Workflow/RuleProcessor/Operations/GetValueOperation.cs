using System;
using System.IO;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Operations
{
    /// <summary>
    /// Represents an operation to retrieve the value of an element.
    /// </summary>
    class GetValueOperation : OperationWithPathBase, IGetValueOperation
    {
        /// <summary>
        /// Holds the read result. Run writes the field directly because the setter rejects writes
        /// before the run.
        /// </summary>
        private object _value;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetValueOperation"/> class.
        /// </summary>
        /// <param name="path">The path of the element whose value is to be retrieved.</param>
        public GetValueOperation(ElementPath path)
            : base(OperationType.GetValue, path)
        {
        }

        /// <summary>
        /// Gets or sets the element value. This property can only be modified if the operation is completed.
        /// </summary>
        /// <exception cref="InvalidOperationException">The operation is not completed.</exception>
        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Passing true means the value can be replaced only after Run, for example by a
                // rule that post-processes the read.
                RequireCompleted("Value", true);
                _value = value;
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
            // A throwing GetValue still leaves the operation marked as run. Value then keeps its
            // previous value.
            try
            {
                _value = dataModel.ReadAccess.GetValue(Path);
            }
            finally
            {
                IsRun = true;
            }
        }
    }
}
