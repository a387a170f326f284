using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Operations
{
	/// <summary>
	/// CreateValue operation.
	/// </summary>
	internal class CreateValueOperation : OperationWithPathBase, ICreateValueOperation
	{
		#region Private fields
		private object _tag;

		private StorageClass _storageClass;

		private ITypeInfo _typeInfo;

		private object _constraints;
		#endregion

		// ****************************************************************************

		#region Constructor
		/// <summary>
		/// Constructs a new CreateValue operation.
		/// </summary>
		/// <param name="path">Path to the element.</param>
		/// <param name="tag">New tag value to set.</param>
		/// <param name="storageClass">New storage class value to set</param>
		/// <param name="typeInfo">New type info value to set</param>
		/// <param name="constraints">New constraints value to set</param>
		public CreateValueOperation(ElementPath path, object tag, StorageClass storageClass, ITypeInfo typeInfo, object constraints)
			: base(OperationType.CreateValue, path)
		{
			// The setters are used so that RequireCompleted checks every input, including the
			// initial values.
			Tag = tag;
			StorageClass = storageClass;
			TypeInfo = typeInfo;
			Constraints = constraints;
		}
		#endregion

		// ****************************************************************************

		#region ICreateValueOperation implementation
		/// <summary>
		/// New value of the Tag to set, used in the IDataModelModify.CreateValue operation.
		/// </summary>
		public object Tag
		{
			get
			{
				return _tag;
			}
			set
			{
				RequireCompleted("Tag", false);

				_tag = value;
			}
		}

		/// <summary>
		/// New value of the StorageClass to set, used in the IDataModelModify.CreateValue operation.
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

		/// <summary>
		/// New value of the TypeInfo to set, used in the IDataModelModify.CreateValue operation.
		/// </summary>
		public ITypeInfo TypeInfo
		{
			get
			{
				return _typeInfo;
			}
			set
			{
				RequireCompleted("TypeInfo", false);

				_typeInfo = value;
			}
		}

		/// <summary>
		/// New value of the Constraints to set, used in the IDataModelModify.CreateValue operation.
		/// </summary>
		public object Constraints
		{
			get
			{
				return _constraints;
			}
			set
			{
				// Like the other inputs, Constraints may only be replaced while RequireCompleted
				// allows it, which is meant to be before Run.
				RequireCompleted("Constraints", false);

				_constraints = value;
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
				// The model's returned path is discarded; the caller receives the Path property of
				// this operation.
				dataModel.WriteAccess.CreateValue(Path, Tag, StorageClass, TypeInfo, Constraints);
			}
			finally
			{
				// Marked as run even when CreateValue throws, so the second rule pass can always
				// check the state.
				IsRun = true;
			}
		}
		#endregion
	}
}
