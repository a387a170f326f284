using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Operations
{
	/// <summary>
	/// Clear operation.
	/// </summary>
	internal class ClearOperation : OperationBase
	{
		#region Constructor
		/// <summary>
		/// Constructs a new Clear operation.
		/// </summary>
		public ClearOperation()
			: base(OperationType.Clear)
		{}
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

			// IsRun is set in finally, so it is true after an attempt even when Clear throws.
			try {
				dataModel.WriteAccess.Clear();
			}
			finally
			{
				IsRun = true;
			}
		}
		#endregion
	}
}
