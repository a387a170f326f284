using System;
using System.IO;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Operations
{
    /// <summary>
    /// Represents an operation to set a value.
    /// </summary>
    class SetValueOperation : OperationWithPathBase, ISetValueOperation
    {
        /// <summary>
        /// The value to write. Unlike the read operations, it may change only before the run, so
        /// rules can rewrite it before Run.
        /// </summary>
        private object _value;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetValueOperation"/> class.
        /// </summary>
        /// <param name="path">The path of the value whose content is to be set.</param>
        /// <param name="value">The value that should be set.</param>
        /// <param name="valueSource">The source of the value to be set</param>
        public SetValueOperation(ElementPath path, object value, ValueSource valueSource)
          : base(OperationType.SetValue, path)
        {
            _value = value;
            // The value source is stored here. Run passes it to SetValue.
            ValueSource = valueSource;
        }

        /// <summary>
        /// Gets the source of the value to be set.
        /// </summary>
        public ValueSource ValueSource { get; private set; }

        /// <summary>
        /// Gets or sets the value that should be set. This property cannot be modified if the operation is completed.
        /// </summary>
        /// <exception cref="InvalidOperationException">The operation is completed.</exception>
        public object NewValue
        {
            get
            {
                return _value;
            }
            set
            {
                // Passing false means NewValue cannot be changed once the write has been
                // attempted.
                RequireCompleted("NewValue", false);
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
            // The operation counts as run even when SetValue throws.
            try
            {
                // Writes whatever _value holds at run time, so any earlier change through NewValue
                // takes effect.
                dataModel.WriteAccess.SetValue(Path, _value, ValueSource);
            }
            finally
            {
                IsRun = true;
            }
        }
    }
}
