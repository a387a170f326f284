using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Operations
{
	/// <summary>
	/// ForEachSubNodeAt operation.
	/// </summary>
	internal class ForEachSubNodeAtOperation : OperationWithPathBase, IForEachSubNodeAtOperation
	{
		#region Private fields
		private PathAction _pathAction;
		#endregion

		// ****************************************************************************

		#region Constructor
		/// <summary>
		/// Constructs a new ForEachSubNodeAt operation.
		/// </summary>
		/// <param name="path">Path to the element.</param>
		/// <param name="pathAction">Action to execute for each node.</param>
		public ForEachSubNodeAtOperation(ElementPath path, PathAction pathAction)
			: base(OperationType.ForEachSubNodeAt, path)
		{
			// Stored without the setter check, in the same way as ForEachNodeOperation.
			_pathAction = pathAction;
		}
		#endregion

		// ****************************************************************************

		#region IForEachSubNodeAtOperation implementation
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
				// Replacing the callback is refused when RequireCompleted does not allow changes,
				// keeping it fixed for Run.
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
				// Path comes from the base class. The callback gets each sub node of that path in
				// the model given to Run.
				dataModel.ReadAccess.ForEachSubNodeAt(Path, PathAction);
			}
			finally
			{
				// Marked as run in finally, so the second rule pass always sees the operation as
				// run.
				IsRun = true;
			}
		}
		#endregion
	}
}
