using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Synchronization;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.WorkingCopy;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow
{
	/// <summary>
	/// Data model with workflow rules to get/set data in the underlaying <c>IDataModel</c>.
	/// The workflow allows to filter data as well as execute custom actions on the data.
	/// </summary>
	public class DataModelWorkflow : DataModelSynchronizer
	{
		#region Constructors

		/// <summary>
		/// Constructs the data model workflow.
		/// </summary>
		/// <param name="dataModel">
		/// Instance of <see cref="IDataModel"/> to be used during the access.
		/// <para>
		/// Should be not null, otherwise <see cref="ArgumentNullException"/> will be thrown.
		/// </para>
		/// </param>
		/// <param name="rulesCollection">
		/// Instance of a <see cref="RulesCollection"/> to process rules with.
		/// <para>
		/// Should be not null, otherwise <see cref="ArgumentNullException"/> will be thrown.
		/// </para>
		/// </param>
		public DataModelWorkflow(IDataModel dataModel, RulesCollection rulesCollection)
			: base(new TransactionManager(dataModel, rulesCollection))
		{}

		/// <summary>
		/// Constructs the data model workflow.
		/// </summary>
		/// <param name="dataModel">
		/// Instance of <see cref="IDataModel"/> to be used during the access.
		/// <para>
		/// Should be not null, otherwise <see cref="ArgumentNullException"/> will be thrown.
		/// </para>
		/// </param>
		/// <param name="rulesCollection">
		/// Instance of a <see cref="RulesCollection"/> to process rules with.
		/// <para>
		/// Should be not null, otherwise <see cref="ArgumentNullException"/> will be thrown.
		/// </para>
		/// </param>
		/// <param name="otherLock">
		/// Instance of a <see cref="ILock"/> implemenetation to be used for a thread safety
		/// access.
		/// </param>
		public DataModelWorkflow(IDataModel dataModel, RulesCollection rulesCollection, ILock otherLock)
			: base(new TransactionManager(dataModel, rulesCollection), otherLock)
		{}

		#endregion

		// ****************************************************************************

		#region TransactionManager

		/// <summary>
		/// Working TransactionManager.
		/// </summary>
		internal class TransactionManager : IDataModel, IReadAccess, IWriteAccess
		{
			#region Private fileds

			/// <summary>
			/// Every operation goes through this copy; it is rolled back before and committed after
			/// each call, so partial changes never outlive a single transaction.
			/// </summary>
			private readonly DataModelWorkingCopy _workingCopy;

			/// <summary>
			/// Built over the working copy, not the raw data model, so rules and operations only
			/// ever touch the transactional copy.
			/// </summary>
			private readonly RuleProcessor.RuleProcessor _ruleProcessor;

			#endregion

			// ****************************************************************************

			#region Constructor
			/// <summary>
			/// Constructs a transaction working container over a default <see cref="DataModelWorkingCopy"/>
			/// container.
			/// </summary>
			/// <param name="dataModel">IDataModel instance to be visible during the transaction.</param>
			/// <param name="rulesCollection">
			/// Rules collection instance to be used inside a rule processor.
			/// </param>
			public TransactionManager(IDataModel dataModel, RulesCollection rulesCollection)
				: this(new DataModelWorkingCopy(dataModel), rulesCollection)
			{}

			/// <summary>
			/// Constructs a transation working container.
			/// </summary>
			/// <param name="dataModelWorkingCopy">Container to be used during the transaction.</param>
			/// <param name="rulesCollection">
			/// Rules collection instance to be used inside a rule processor.
			/// </param>
			public TransactionManager(DataModelWorkingCopy dataModelWorkingCopy, RulesCollection rulesCollection)
			{
				// The same instance must be given to the rule processor below, otherwise commits
				// and undos would not cover the changes the rules make.
				_workingCopy = dataModelWorkingCopy;

				_ruleProcessor = new RuleProcessor.RuleProcessor(_workingCopy, rulesCollection);
			}

			#endregion

			// ****************************************************************************

			#region IDataModel implementation

			public IReadAccess ReadAccess { get{ return this; } }

			public IWriteAccess WriteAccess { get { return this; } }

			#endregion

			// ****************************************************************************

			#region IReadAccess implementation

			public bool IsValidPath(ElementPath path)
			{
				// Every read is wrapped in a transaction too, because rules run around reads as
				// well and may write to the working copy.
				return RunTransaction(() => _ruleProcessor.IsValidPath(path));
			}

			public ElementType GetElementType(ElementPath path)
			{
				return RunTransaction(() => _ruleProcessor.GetElementType(path));
			}

			public object GetTag(ElementPath path)
			{
				return RunTransaction(() => _ruleProcessor.GetTag(path));
			}

			public StorageClass GetStorageClass(ElementPath path)
			{
				return RunTransaction(() => _ruleProcessor.GetStorageClass(path));
			}

			public ITypeInfo GetTypeInfo(ElementPath path)
			{
				return RunTransaction(() => _ruleProcessor.GetTypeInfo(path));
			}

			public object GetConstraints(ElementPath path)
			{
				return RunTransaction(() => _ruleProcessor.GetConstraints(path));
			}

			public object GetValue(ElementPath path)
			{
				return RunTransaction(() => _ruleProcessor.GetValue(path));
			}

			public void ForEachNode(PathAction action)
			{
				RunTransaction(() => _ruleProcessor.ForEachNode(action));
			}

			public void ForEachValue(PathAction action)
			{
				RunTransaction(() => _ruleProcessor.ForEachValue(action));
			}

			public void ForEachSubNodeAt(ElementPath path, PathAction action)
			{
				RunTransaction(() => _ruleProcessor.ForEachSubNodeAt(path, action));
			}

			public void ForEachValueAt(ElementPath path, PathAction action)
			{
				RunTransaction(() => _ruleProcessor.ForEachValueAt(path, action));
			}

			#endregion

			// ****************************************************************************

			#region IWriteAccess implementation

			public ElementPath CreateNode(ElementPath path, Object tag, StorageClass storageClass)
			{
				return RunTransaction(() => _ruleProcessor.CreateNode(path, tag, storageClass));
			}

			public ElementPath CreateValue(ElementPath path, object tag, StorageClass storageClass, ITypeInfo typeInfo, object constraints)
			{
				return RunTransaction(() => _ruleProcessor.CreateValue(path, tag, storageClass, typeInfo, constraints));
			}

			public void Remove(ElementPath path)
			{
				RunTransaction(() => _ruleProcessor.Remove(path));
			}

			public void Clear()
			{
				RunTransaction(() => _ruleProcessor.Clear());
			}

			public void SetValue(ElementPath path, object value)
			{
				// The overload without a source is forwarded unchanged; the rule processor fills
				// in ValueSource.Unspecified.
				RunTransaction(() => _ruleProcessor.SetValue(path, value));
			}

			public void SetValue(ElementPath path, object value, ValueSource source)
			{
				RunTransaction(() => _ruleProcessor.SetValue(path, value, source));
			}

			#endregion

			// ****************************************************************************

			#region Other

			private void RunTransaction(FunctionRef f)
			{
				// Discards whatever an earlier call left uncommitted, for instance after an
				// exception thrown between the operation and CommitChanges, so each call starts
				// from the committed state.
				_workingCopy.UndoChanges();
				// When this throws, CommitChanges is skipped and the changes stay pending until
				// the next call rolls them back.
				f();
				_workingCopy.CommitChanges();
			}

			private T RunTransaction<T>(FunctionRef<T> f)
			{
				// Same rollback, commit and exception behaviour as the void overload; the result
				// is only returned once the commit has succeeded.
				_workingCopy.UndoChanges();
				T ret = f();
				_workingCopy.CommitChanges();

				return ret;
			}

			#endregion
		}
		#endregion
	}
}
