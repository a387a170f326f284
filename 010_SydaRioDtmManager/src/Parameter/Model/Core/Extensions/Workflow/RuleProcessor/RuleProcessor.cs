using System;
using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.Exceptions;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Operations;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor
{
	/// <summary>
	/// Rules collection.
	/// </summary>
	public class RulesCollection : System.Collections.ObjectModel.Collection<IRule>
	{}

	/// <summary>
	/// Reads and executes sinchronized rules (operation) over the given data model.
	/// </summary>
	internal class RuleProcessor : IDataModel, IReadAccess, IWriteAccess
	{
		#region Private fields

		/// <summary>
		/// Rules with EnableRules false receive this raw model, so their own calls bypass rule
		/// processing and the cycle check.
		/// </summary>
		private readonly IDataModel _dataModel;

		/// <summary>
		/// Holds the operations currently being processed on this call chain; a rule that calls
		/// back through this processor pushes onto it, and the stack is used to detect circular
		/// calls.
		/// </summary>
		private readonly Stack<IOperation> _modifications;

		private readonly IRule[] _rules;

		#endregion

		// ****************************************************************************

		#region Constructor

		/// <summary>
		/// Constructs a new RuleProcessor instance..
		/// </summary>
		/// <param name="dataModel">Target data model.</param>
		/// <param name="rulesCollection">Processed rules.</param>
		public RuleProcessor(IDataModel dataModel, RulesCollection rulesCollection)
		{
			if (dataModel == null)
			{
				throw new ArgumentNullException("dataModel");
			}

			if (rulesCollection == null)
			{
				throw new ArgumentNullException("rulesCollection");
			}

			_dataModel = dataModel;

			_modifications = new Stack<IOperation>();

			// Copied and sorted once here, so adding to the collection later has no effect on this
			// processor.
			var list = new List<IRule>(rulesCollection);
			// Ascending precedence: lower values run first. List.Sort is not stable, so the order
			// of rules with equal precedence is not fixed. The subtraction can overflow for
			// precedences far apart, e.g. int.MaxValue minus -1.
			list.Sort((x, y) => (x.Precedence - y.Precedence));

			_rules = list.ToArray();
		}

		#endregion

		// ****************************************************************************

		#region IDataModel

		/// <summary>
		/// Implementation of <see cref="IDataModel.ReadAccess"/> returning this instance.
		/// </summary>
		public IReadAccess ReadAccess { get { return this; } }

		/// <summary>
		/// Implementation of <see cref="IDataModel.WriteAccess"/> returning this instance.
		/// </summary>
		public IWriteAccess WriteAccess { get { return this; } }
		#endregion

		// ****************************************************************************

		#region IData implementation.

		/// <summary>
		/// IsValidPath implementation.
		/// </summary>
		/// <param name="path">Path to the element.</param>
		/// <returns>True or false whether the path is valid.</returns>
		public bool IsValidPath(ElementPath path)
		{
			var op = ProcessOperation(new IsValidPathOperation(path));

			return op.IsValid;
		}

		/// <summary>
		/// GetElementType implementation.
		/// </summary>
		/// <param name="path">Path to the element.</param>
		/// <returns>Type of the element by the given path.</returns>
		public ElementType GetElementType(ElementPath path)
		{
			var op = ProcessOperation(new GetElementTypeOperation(path));

			return op.ElementType;
		}

		/// <summary>
		/// GetTag implementation.
		/// </summary>
		/// <param name="path">Path to the element.</param>
		/// <returns>Tag of the element by the given path.</returns>
		public object GetTag(ElementPath path)
		{
			var op = ProcessOperation(new GetTagOperation(path));

			return op.Tag;
		}

		/// <summary>
		/// GetStorageClass implementation.
		/// </summary>
		/// <param name="path">Path to the element.</param>
		/// <returns>StorageClass of the element by the given path.</returns>
		public StorageClass GetStorageClass(ElementPath path)
		{
			var op = ProcessOperation(new GetStorageClassOperation(path));

			return op.StorageClass;
		}

		/// <summary>
		/// GetTypeInfo implementation.
		/// </summary>
		/// <param name="path">Path to the element.</param>
		/// <returns>TypeInfo of the element by the given path.</returns>
		public ITypeInfo GetTypeInfo(ElementPath path)
		{
			var op = ProcessOperation(new GetTypeInfoOperation(path));

			return op.TypeInfo;
		}

		/// <summary>
		/// GetConstraints implementation.
		/// </summary>
		/// <param name="path">Path to the element.</param>
		/// <returns>Constraints of the element by the given path.</returns>
		public object GetConstraints(ElementPath path)
		{
			var op = ProcessOperation(new GetConstraintsOperation(path));

			return op.Constraints;
		}

		/// <summary>
		/// GetValue implementation.
		/// </summary>
		/// <param name="path">Path to the element.</param>
		/// <returns>Value of the element by the given path.</returns>
		public object GetValue(ElementPath path)
		{
			var op = ProcessOperation(new GetValueOperation(path));

			return op.Value;
		}

		/// <summary>
		/// ForEachNode implementation.
		/// </summary>
		/// <param name="action">Action to execute for each node.</param>
		public void ForEachNode(PathAction action)
		{
			ProcessOperation(new ForEachNodeOperation(action));
		}

		/// <summary>
		/// ForEachValue implementation.
		/// </summary>
		/// <param name="action">Action to execute for each value.</param>
		public void ForEachValue(PathAction action)
		{
			ProcessOperation(new ForEachValueOperation(action));
		}

		/// <summary>
		/// ForEachSubNodeAt implementation.
		/// </summary>
		/// <param name="path">Path to the node to execute action for.</param>
		/// <param name="action">Action to execute for each sub node.</param>
		public void ForEachSubNodeAt(ElementPath path, PathAction action)
		{
			ProcessOperation(new ForEachSubNodeAtOperation(path, action));
		}

		/// <summary>
		/// ForEachValueAt implementation.
		/// </summary>
		/// <param name="path">Path to the node to execute action for.</param>
		/// <param name="action">Action to execute for each value in teh node.</param>
		public void ForEachValueAt(ElementPath path, PathAction action)
		{
			ProcessOperation(new ForEachValueAtOperation(path, action));
		}
		#endregion

		// ****************************************************************************

		#region IDataModelModify implementation

		/// <summary>
		/// CreateNode implementation.
		/// </summary>
		/// <param name="path">Path to the element.</param>
		/// <param name="tag">New tag value to set.</param>
		/// <param name="storageClass">New storage class value to set.</param>
		/// <returns>Path to the create parameter, may vary from the passsed path parameter.</returns>
		public ElementPath CreateNode(ElementPath path, object tag, StorageClass storageClass)
		{
			var op = ProcessOperation(new CreateNodeOperation(path, tag, storageClass));

			return op.Path;
		}

		/// <summary>
		/// CreateValue implementation.
		/// </summary>
		/// <param name="path">Path to the element.</param>
		/// <param name="tag">New tag value to set.</param>
		/// <param name="storageClass">New storage class value to set.</param>
		/// <param name="typeInfo">New type info value to set.</param>
		/// <param name="constraints">New constraints value to set.</param>
		/// <returns>Path to the create parameter, may vary from the passsed path parameter.</returns>
		public ElementPath CreateValue(ElementPath path, object tag, StorageClass storageClass, ITypeInfo typeInfo, object constraints)
		{
			var op = ProcessOperation(new CreateValueOperation(path, tag, storageClass, typeInfo, constraints));

			return op.Path;
		}

		/// <summary>
		/// Remove implementation.
		/// </summary>
		/// <param name="path">Path to the element.</param>
		public void Remove(ElementPath path)
		{
			ProcessOperation(new RemoveOperation(path));
		}

		/// <summary>
		/// Clear implementation.
		/// </summary>
		public void Clear()
		{
			ProcessOperation(new ClearOperation());
		}

		/// <summary>
		/// SetValue implementation.
		/// </summary>
		/// <param name="path">Path to the element.</param>
		/// <param name="value">New value to set.</param>
		public void SetValue(ElementPath path, object value)
		{
			// Forwarding through the three-argument overload keeps a single operation type, so
			// rules see both calls as the same SetValue operation.
			SetValue(path, value, ValueSource.Unspecified);
		}

		/// <summary>
		/// SetValue interface implementation.
		/// </summary>
		/// <param name="path">Path to the element.</param>
		/// <param name="value">New value to set.</param>
		/// <param name="source">New source to set.</param>
		public void SetValue(ElementPath path, object value, ValueSource source)
		{
			ProcessOperation(new SetValueOperation(path, value, source));
		}
		#endregion

		// ****************************************************************************

		#region Other

		/// <summary>
		/// Run the operation in the RuleProcessor after processing all the rules.
		/// </summary>
		/// <typeparam name="T">Type of the return operation.</typeparam>
		/// <param name="operation">Operations to be executed.</param>
		/// <returns>The passed operation instance.</returns>
		private T ProcessOperation<T>(T operation)
			where T : IOperation
		{
			// Contains uses the operation's own equality, so a rule re-entering with an operation
			// equal to one already on the call chain is rejected before any rule runs.
			if(_modifications.Contains(operation))
			{
				throw new CircularDependencyException("Circular dependency executing " + operation);
			}

			_modifications.Push(operation);

			try
			{
				// Rules run twice with the same operation instance, before and after Run. Rules
				// can tell the phases apart through the operation state, such as IsRun, and may
				// change the inputs only before Run.
				CallRules(operation);
				operation.Run(_dataModel);
				CallRules(operation);
			}
			finally
			{
				// Popped even when a rule or the operation throws, so a failed call does not block
				// later equal operations as false cycles.
				_modifications.Pop();
			}

			return operation;
		}

		/// <summary>
		/// Calls a rule for a given operation.
		/// </summary>
		/// <param name="operation">Operation to call rule for.</param>
		private void CallRules(IOperation operation)
		{
			foreach(var rule in _rules)
			{
				if(!rule.Matches(operation))
				{
					continue;
				}

				// Only rules with EnableRules set get this processor, so their nested calls pass
				// through the rules and the cycle check again.
				var dataModelRule = rule.EnableRules ? this : _dataModel;

				rule.Execute(operation, dataModelRule);
			}
		}

		#endregion
	}
}
