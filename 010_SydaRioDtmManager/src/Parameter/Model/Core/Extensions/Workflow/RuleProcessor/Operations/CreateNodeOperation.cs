using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Operations
{
	/// <summary>
	/// CreateNode operation.
	/// </summary>
	internal class CreateNodeOperation : OperationWithPathBase, ICreateNodeOperation
	{
		#region Private fields
		/// <summary>
		/// Rules may replace these inputs before the operation runs, through the property setters.
		/// </summary>
		private object _tag;

		private StorageClass _storageClass;
		#endregion

		// ****************************************************************************

		#region Constructor
		/// <summary>
		/// Constructs a new CreateNode operation.
		/// </summary>
		/// <param name="path">Path to the element.</param>
		/// <param name="tag">New tag value to set.</param>
		/// <param name="storageClass">New storage class value to set</param>
		public CreateNodeOperation(ElementPath path, object tag, StorageClass storageClass)
			: base(OperationType.CreateNode, path)
		{
			// Assigned through the setters, so the same RequireCompleted check applies here as to
			// later changes made by rules.
			Tag = tag;
			StorageClass = storageClass;
		}
		#endregion

		// ****************************************************************************

		#region ICreateNodeOperation implementation
		/// <summary>
		/// New value of the Tag to set, used in the IDataModelModify.CreateNode operation.
		/// </summary>
		public Object Tag
		{
			get
			{
				return _tag;
			}
			set
			{
				// Guards against a change once the operation is in a state where the inputs are no
				// longer allowed to change, so that what Run writes matches what the rules saw.
				RequireCompleted("Tag", false);

				_tag = value;
			}
		}

		/// <summary>
		/// New value of the StorageClass to set, used in the IDataModelModify.CreateNode operation.
		/// </summary>
		public StorageClass StorageClass
		{
			get
			{
				return _storageClass;
			}
			set
			{
				RequireCompleted("StorageClass", false);

				_storageClass = value;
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
				// The path returned by CreateNode is discarded here, so the processor's CreateNode
				// returns the Path property, not the path the model produced.
				dataModel.WriteAccess.CreateNode(Path, Tag, StorageClass);
			}
			finally
			{
				// Set in finally, so rules in the second pass see the operation as run even after
				// a failure.
				IsRun = true;
			}
		}
		#endregion
	}
}
