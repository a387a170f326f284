using System;
using System.Text;
using SydaRio.DtmManager.Parameter.Model.Core.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common
{
    /// <summary>
    /// Operations are requests for data actions that should be performed by the <see cref="IDataModel"/>. Applyable rules in the <see cref="KernelRuleProcessor"/> can change operations.
    /// </summary>
    abstract class OperationBase : IOperation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OperationBase"/> class.
        /// 
        /// </summary>
        /// <param name="operationType">The operation's OperationType.</param>
        protected OperationBase(OperationType operationType)
        {
            OperationType = operationType;
        }

        /// <summary>
        /// Gets a value indicating whether the other object denotes the same operation as this instance.
        /// </summary>
        /// <param name="obj">An object with which to compare this instance.</param>
        /// <returns>true if the other object denotes the same operation as this instance; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Equality compares only the runtime type, OperationType and IsRun. Path, values and
            // results are not compared.
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact type match, so a subclass instance never equals a base instance even with the
            // same OperationType.
            if (GetType() != obj.GetType())
            {
                return false;
            }

            // Cannot be null here, because the check above guarantees the same runtime type.
            var o = obj as OperationBase;

            if (OperationType != o.OperationType)
            {
                return false;
            }

            return IsRun == o.IsRun;
        }

        /// <summary>
        /// Returns the hash code of this instance.
        /// </summary>
        /// <returns>An integer hash code.</returns>
        public override int GetHashCode()
        {
            return GetType().GetHashCode() ^ OperationType.GetHashCode() ^ IsRun.GetHashCode();
        }

        /// <summary>
        /// Gets the OpertionType of this operation.
        /// </summary>
        /// <value>
        /// The OperationType indicating the Operation.
        /// </value>
        public OperationType OperationType { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the IOperation has already been performed.
        /// </summary>
        /// <value>
        /// If true, the property is already run. If false the operation did not run yet.
        /// </value>
        public bool IsRun { get; protected set; }

        /// <summary>
        /// Executes an operation on an IDataModel and sets end conditions. Also depending on the operation the <see cref="IsRun"/> property should be set as well 
        /// (which is the case for all operations returning a result).
        /// </summary>
        /// <param name="dataModel">The IDataModel this operation is called on.</param>
        public abstract void Run(IDataModel dataModel);

        /// <summary>
        /// Validates state of properties and throws an exception if not in the required state.
        /// </summary>
        /// <param name="propertyName">Name of the property being requested.</param>
        /// <param name="completed">If true, operation is required to be completed. If false, the property can only be modified if the IOperation is not completed.</param>
        protected void RequireCompleted(string propertyName, bool completed)
        {
            // The call passes when IsRun equals the required state. true guards result setters
            // (after the run only) and false guards inputs (before the run only).
            if (IsRun == completed)
            {
                return;
            }

            var strb = new StringBuilder();
            strb.Append("Cannot modify ").Append(propertyName);
            // Example: RequireCompleted("Path", false) on an operation that has run gives "Cannot
            // modify Path after the operation has run."
            strb.Append(completed ? " before" : " after").Append(" the operation has run.");

            throw new InvalidOperationException(strb.ToString());
        }
    }
}
