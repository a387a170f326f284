using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Operations
{
	/// <summary>
	/// ForEachNode operation.
	/// </summary>
	internal class ForEachNodeOperation : OperationBase, IForEachNodeOperation
	{
		#region Private fields
		private PathAction _pathAction;
		#endregion

		// ****************************************************************************

		#region Constructor
		/// <summary>
		/// Constructs a new ForEachNode operation.
		/// </summary>
		/// <param name="pathAction">Action to execute for each node.</param>
		public ForEachNodeOperation(PathAction pathAction)
			: base(OperationType.ForEachNode)
		{
			// Set directly here, without the setter check, so no RequireCompleted check runs
			// during construction.
			_pathAction = pathAction;
		}
		#endregion

		// ****************************************************************************

		#region IForEachNodeOperation implementation
		/// <summary>
		/// Gets a path callback.
		/// </summary>
		public PathAction PathAction
		{
			get
			{
				return _pathAction;
			}
			set
			{
				// A rule may swap or wrap the callback before the traversal, but not once
				// RequireCompleted forbids changes.
				RequireCompleted("PathAction", false);

				_pathAction = value;
			}
		}
		#endregion

		// ****************************************************************************

		#region Override of Run
		/// <summary>
		/// Executes Run(IDataModel dataModel)
		/// </summary>
		/// <param name="dataModel">Data model passed to run the operation with.</param>
		public override void Run(IDataModel dataModel)
		{
			if (dataModel == null)
			{
				throw new ArgumentNullException("dataModel");
			}

			try {
				// The traversal runs against the model given to Run, so the callback sees the raw
				// data and not the rule-aware view.
				dataModel.ReadAccess.ForEachNode(PathAction);
			}
			finally
			{
				// Set in finally, so IsRun is true even when the callback throws partway through
				// the traversal.
				IsRun = true;
			}
		}
		#endregion
	}
}
