using SydaRio.DtmManager.Parameter.Model.Core.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common
{
    /// <summary>
    /// Represents an operation which is based on a path.
    /// </summary>
    abstract class OperationWithPathBase : OperationBase, IOperationWithPath
    {
        /// <summary>
        /// The element the operation targets. Rules such as the dereference rule may replace it
        /// before the run.
        /// </summary>
        private ElementPath _path;

        /// <summary>
        /// Initializes a new instance of the <see cref="OperationWithPathBase"/> class.
        /// </summary>
        /// <param name="operationType">The operation's OperationType.</param>
        /// <param name="path">The path of an element.</param>
        protected OperationWithPathBase(OperationType operationType, ElementPath path)
            : base(operationType)
        {
            _path = path;
        }

        /// <summary>
        /// Gets or sets the path.
        /// <para />
        /// Setting path is prohibited if the operation is completed <see cref="IOperation.IsRun"/>.
        /// </summary>
        /// <value>
        /// The path.
        /// </value>
        /// <exception cref="System.InvalidOperationException">The operation is completed.</exception>
        public ElementPath Path
        {
            get
            {
                return _path;
            }
            set
            {
                // Passing false means the path is fixed once the operation has run.
                RequireCompleted("Path", false);
                _path = value;
            }
        }
    }
}
