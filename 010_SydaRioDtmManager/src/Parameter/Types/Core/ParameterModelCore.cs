namespace SydaRio.DtmManager.Parameter.Types.Core
{
	using System;
	using System.Collections.Generic;
    using System.Collections.ObjectModel;
	using SydaRio.DtmManager.Globalization;
	using SydaRio.DtmManager.Parameter.Dependencies;
	using SydaRio.DtmManager.Parameter.Model.Core.Common;
	using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow;
	using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;
	using SydaRio.DtmManager.Parameter.Model.ParameterGroups;
	using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
	using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
	using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
	using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

	/// <summary>
	/// Base class for all parameter models.
	/// </summary>
	public abstract class ParameterModelCore : ParameterModelBase
	{
		private readonly List<IParameterGroup> _allGroups;
		private readonly ValidateInternalRule _internalValidationRule;
		private readonly PostValidationRule _postValidationRule;
		private readonly RulesCollection _rules;
		private readonly ReferenceRule _referenceRule;
		private readonly List<FilterRuleInfo> _filterRuleInfos = new List<FilterRuleInfo>();
		private readonly FilterRule _filterRule;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParameterModelCore"/> class.
		/// </summary>
		/// <param name="typeContext">The type context.</param>
		/// <param name="valueSource">Value source of the base data module</param>
		protected ParameterModelCore(ITypeContext typeContext, ValueSource valueSource)
			: base(new BaseDataModel(), typeContext, valueSource)
		{
			// Create rules for reference, internal validation and postvalidation
			this._referenceRule = new ReferenceRule(typeContext, 200, false);
			// The numbers 200, 300 and 400 rank reference, internal validation and post validation
			// in that order.
			this._internalValidationRule = new ValidateInternalRule(typeContext, 300, false);
			this._postValidationRule = new PostValidationRule(typeContext, 400, false);
			this._filterRule = new FilterRule(typeContext, this._filterRuleInfos, 500, false);
			// All rules share this one collection, which data models, working copies and
			// groups receive below.
			this._rules = new RulesCollection
			{
				this._referenceRule,
				this._internalValidationRule,
				this._postValidationRule,
				this._filterRule
			};

			// The default group is created after _rules, because CreateParameterGroup passes
			// _rules to the new group.
			this.DefaultParameterGroup = this.CreateParameterGroup(ParameterGroupImpl.DefaultGroupId);
			this._allGroups = new List<IParameterGroup> { this.DefaultParameterGroup };
		}

		/// <summary>
		/// Gets the rules collection.
		/// </summary>
		internal RulesCollection Rules { get { return this._rules; } }

		/// <summary>
		/// Gets the default parameter group.
		/// </summary>
		/// <value>
		/// The default parameter group.
		/// </value>
		public IParameterGroup DefaultParameterGroup { get; private set; }

		#region Implementation of ParameterModelBase

		/// <summary>
		/// Creates the parameter access data model.
		/// </summary>
		/// <returns>new data model</returns>
		protected sealed override IDataModel CreateParameterAccessDataModel()
		{
			// Parameter access goes through the rule workflow, so changes made through it run the
			// reference and validation rules.
			return new DataModelWorkflow(this.BaseDataModel, this._rules);	
		}

		/// <summary>
		/// Gets the dirty check check.
		/// </summary>
		/// <returns>dirty check</returns>
		protected sealed override Predicate<ElementPath> GetWorkingCopyDirtyCheck()
		{
			// The check always returns false, so no path is ever reported as dirty.
			return path => false;
		}

		/// <summary>
		/// Creates a new working copy for this parameter model.
		/// </summary>
		/// <returns>new working copy</returns>
		public IWorkingCopy CreateWorkingCopy()
		{
			return CreateWorkingCopy(WorkingCopyPolicy.DoNothing, ValueSource.Unspecified);
		}

		/// <summary>
		/// Creates a new working copy for this parameter model.
		/// </summary>
		/// <param name="valueSource">Default source of all properties modified in the working copy</param>
		/// <returns>
		/// new working copy
		/// </returns>
		public IWorkingCopy CreateWorkingCopy(ValueSource valueSource)
		{
			return CreateWorkingCopy(WorkingCopyPolicy.DoNothing, valueSource);
		}

		/// <summary>
		/// Creates a new working copy for this parameter model.
		/// </summary>
		/// <param name="policy">dirty handling policy</param>
		/// <param name="valueSource">Default source of all properties modified in the working copy</param>
		/// <returns>
		/// new working copy
		/// </returns>
		public IWorkingCopy CreateWorkingCopy(WorkingCopyPolicy policy, ValueSource valueSource)
		{
			return new WorkingCopyImpl(this, this._rules, policy, valueSource);
		}

		/// <summary>
		/// Gets all groups.
		/// </summary>
		/// <returns>All groups.</returns>
		public ReadOnlyCollection<IParameterGroup> GetAllGroups()
		{
			// The wrapper is read-only for callers but shows the live list, so groups added later
			// also appear in it.
			return new ReadOnlyCollection<IParameterGroup>(this._allGroups);
		}

		/// <summary>
		/// Creates the parameter group.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <returns>The new parameter group.</returns>
		protected IParameterGroup CreateParameterGroup(Guid id)
		{
			return new ParameterGroupImpl(this, this._rules, id);
		}

		/// <summary>
		/// Adds the parameter group.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <returns>The new parameter group.</returns>
		protected IParameterGroup AddParameterGroup(Guid id)
		{
			var newGroup = this.CreateParameterGroup(id);
			this._allGroups.Add(newGroup);
			return newGroup;
		}

		/// <summary>
		/// Adds a new reference rule.
		/// </summary>
		/// <param name="sourceParameterId">The parameter id of the source.</param>
		/// <param name="sourcePropertyId">The property id of the source.</param>
		/// <param name="targetParameterId">The parameter id of the target.</param>
		/// <param name="targetPropertyId">The property id of the target.</param>
		/// <param name="action">The action.</param>
		/// <param name="actionState">State of the action.</param>
		/// <exception cref="ArgumentException">Invalid parameter id - sourceParameterId</exception>
		/// <exception cref="ArgumentException">Invalid parameter id - targetParameterId</exception>
		protected void AddReferenceRule(string sourceParameterId, ushort sourcePropertyId, string targetParameterId, ushort targetPropertyId, ReferenceAction action, Object actionState)
		{
			// Both ids are resolved first, so an unknown id throws before any rule is added.
			var source = this.ParameterAccess.GetParameter(sourceParameterId) as ParameterCore;
			if(source == null) { throw new ArgumentException("Invalid parameter id", "sourceParameterId"); }
			var target = this.ParameterAccess.GetParameter(targetParameterId) as ParameterCore;
			if (target == null) { throw new ArgumentException("Invalid parameter id", "targetParameterId"); }

			// The rule stores the parameters' base paths and not the parameter objects.
			var referenceInfo = new ReferenceInfo(source.BasePath, sourcePropertyId, target.BasePath, targetPropertyId, action, actionState);
			this._referenceRule.AddReferenceInfo(referenceInfo);
		}

		/// <summary>
		/// Adds a post validation rule.
		/// </summary>
		/// <param name="sourceParameterId">The source parameter id.</param>
		/// <param name="sourcePropertyId">The source property id.</param>
		/// <param name="targetParameterId">The target parameter id.</param>
		/// <param name="action">The action.</param>
		/// <param name="actionState">State of the action.</param>
		/// <exception cref="ArgumentException">Invalid parameter id - sourceParameterId</exception>
		/// <exception cref="ArgumentException">Invalid parameter id - targetParameterId</exception>
		protected void AddPostValidation(string sourceParameterId, ushort sourcePropertyId, string targetParameterId, PostValidateAction action, Object actionState)
		{
			var source = this.ParameterAccess.GetParameter(sourceParameterId) as ParameterCore;
			if (source == null) { throw new ArgumentException("Invalid parameter id", "sourceParameterId"); }
			var target = this.ParameterAccess.GetParameter(targetParameterId) as ParameterCore;
			if (target == null) { throw new ArgumentException("Invalid parameter id", "targetParameterId"); }

			var postValidationInfo = new PostValidationInfo(source.BasePath, sourcePropertyId, target.BasePath, action, actionState);
			this._postValidationRule.AddPostValidationInfo(postValidationInfo);
		}

		/// <summary>
		/// Registers a filter that changes the value read from a parameter property (property id 0:
		/// every property).
		/// </summary>
		protected void AddFilter(string parameterId, ushort propertyId, FilterAction action, Object actionState)
		{
			var parameter = this.ParameterAccess.GetParameter(parameterId) as ParameterCore;
			if (parameter == null) { throw new ArgumentException("Invalid parameter id", "parameterId"); }

			this._filterRuleInfos.Add(new FilterRuleInfo(parameter.BasePath, propertyId, action, actionState));
		}
		#endregion

		#region Helper methods to create resource tokens with current name spaces

		/// <summary>
		/// Creates a resource token based on a constant.
		/// </summary>
		/// <param name="constant">The constant.</param>
		/// <returns>new instance</returns>
		protected ResourceToken C(string constant)
		{
			return new ResourceToken(constant);
		}

		/// <summary>
		/// Creates a resource token with a specific namespace.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <returns>new instance</returns>
		protected ResourceToken T(string token)
		{
			return new ResourceToken("", token);
		}

		/// <summary>
		/// Creates a resource token with the specified module namespace and token.
		/// </summary>
		/// <param name="module">The module.</param>
		/// <param name="token">The token.</param>
		/// <returns>new instance</returns>
		protected ResourceToken T(string module, string token)
		{
			return new ResourceToken(module, token);
		}

		#endregion

		/// <summary>
		/// Exactly one of Enable or Disable must be set; ExecuteAll can be added to either one.
		/// </summary>
		public void EnableRules(EnableRulesFlags flags)
		{
			if(flags.HasFlag(EnableRulesFlags.Disable) && flags.HasFlag(EnableRulesFlags.Enable)) { throw new ArgumentException("Enable and Disable cannot be set at the same time.", "flags");}
			if(!flags.HasFlag(EnableRulesFlags.Disable) && !flags.HasFlag(EnableRulesFlags.Enable)) { throw new ArgumentException("Either Enable or Disable must be set.", "flags"); }

			if(flags.HasFlag(EnableRulesFlags.ExecuteAll))
			{
				// When ExecuteAll is set, all rules run once on the base data model in rank order:
				// reference, internal validation, then post validation. This happens before the
				// enable state changes, so it runs even when Disable is set.
				this._referenceRule.ExecuteAll(this.BaseDataModel, ValueSource.DefaultValue);
				this._internalValidationRule.ExecuteAll(this.BaseDataModel);
				this._postValidationRule.ExecuteAll(this.BaseDataModel, ValueSource.DefaultValue);
			}

			// Reference rules are switched last, after both validation rules.
			bool enable = flags.HasFlag(EnableRulesFlags.Enable);
			this._internalValidationRule.Enable(enable);
			this._postValidationRule.Enable(enable);
			this._referenceRule.Enable(enable);
			this._filterRule.Enable(enable);
		}
	}
}
