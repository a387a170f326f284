/*
 * Serves as the base for parameter models built in code: it owns a data model, three rule objects
 * and the list of parameter groups. One rules collection is handed to the workflow data model used
 * for parameter access, to each working copy and to each group, so they all share the same
 * reference, internal validation and post-validation rules. Derived constructors create parameters
 * and groups, register reference and post-validation entries by parameter id, and then call
 * EnableRules.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;
using SydaRio.DtmManager.Parameter.Model.ParameterGroups;
using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Model.ParameterDataBinding;
using SydaRio.DtmManager.Parameter.Dependencies;

namespace SydaRio.DtmManager.Parameter.Types.Core
{
    public abstract class ParameterModelCore : ParameterModelBase
    {
        private readonly ReferenceRule _referenceRule;
        private readonly ValidateInternalRule _internalValidationRule;
        private readonly PostValidationRule _postValidationRule;
        private readonly List<IParameterGroup> _allGroups;
        private readonly RulesCollection _rules;

        protected ParameterModelCore(ITypeContext typeContext)
            : base(new BaseDataModel(), typeContext)
        {
            // Each rule gets the type context and a fixed number. The three objects are also kept
            // in fields because entries are added to two of them and EnableRules drives each one
            // separately.
            _referenceRule = new ReferenceRule(typeContext, 200);
            _internalValidationRule = new ValidateInternalRule(typeContext, 300);
            _postValidationRule = new PostValidationRule(typeContext, 400);

            _rules = new RulesCollection
            {
                _referenceRule,
                _internalValidationRule,
                _postValidationRule,
            };

            // The rules collection must exist before this call, because the default group is built
            // with it. The default group then becomes the first entry of the group list.
            DefaultParameterGroup = CreateParameterGroup(ParameterGroupImpl.DefaultGroupId);
            _allGroups = new List<IParameterGroup> { DefaultParameterGroup };
        }

        internal RulesCollection Rules
        {
            get { return _rules; }
        }

        public IParameterGroup DefaultParameterGroup
        {
            get; 
            private set;
        }

        protected sealed override IDataModel CreateParameterAccessDataModel()
        {
            // Wraps the base data model together with the shared rules collection for parameter
            // access.
            return new DataModelWorkflow(BaseDataModel, _rules);
        }

        protected sealed override Predicate<ElementPath> GetWorkingCopyDirtyCheck()
        {
            // The predicate reports no path as dirty, whatever path is passed.
            return path => false;
        }

        public IWorkingCopy CreateWorkingCopy()
        {
            // Uses WorkingCopyPolicy.DoNothing. Each call creates a new working copy bound to this
            // model and the shared rules.
            return (CreateWorkingCopy(WorkingCopyPolicy.DoNothing));
        }

        public IWorkingCopy CreateWorkingCopy(WorkingCopyPolicy policy)
        {
            return new WorkingCopyImpl(this, _rules, policy);
        }

        /// <summary>
        /// Gets the list of all groups defined on this parameter model.
        /// </summary>
        /// <returns>
        /// list of all groups defined on this parameter model.
        /// </returns>
        public ReadOnlyCollection<IParameterGroup> GetAllGroups()
        {
            // The wrapper is read-only but not a copy, so groups added later through
            // AddParameterGroup also show up in a collection returned earlier.
            return new ReadOnlyCollection<IParameterGroup>(_allGroups);
        }

        private IParameterGroup CreateParameterGroup(Guid id)
        {
            return new ParameterGroupImpl(this, _rules, id);
        }

        /// <summary>
        /// Creates a group with the given id, appends it after the groups already present, and
        /// returns it.
        /// </summary>
        protected IParameterGroup AddParameterGroup(Guid id)
        {
            var group = CreateParameterGroup(id);

            _allGroups.Add(group);

            return group;
        }

        /// <summary>
        /// Resolves both ids to the first parameter in ParameterAccess.AllParameters with that Id.
        /// A missing id, or a parameter that is not a ParameterCore, raises ArgumentException
        /// naming the bad argument. The entry stores the base paths and property ids of both sides
        /// plus the action and its state, and is added to the reference rule.
        /// </summary>
        protected void AddReferenceRule(string sourceParameterId, ushort sourcePropertyId, string targetParameterId,
            ushort targetPropertyId, ReferenceAction action, object actionState)
        {
            var source = ParameterAccess.AllParameters.FirstOrDefault(it => it.Id == sourceParameterId) as ParameterCore;
            if (source == null)
            {
                throw new ArgumentException("Invalid parameter id", "sourceParameterId");
            }

            var target = ParameterAccess.AllParameters.FirstOrDefault(it => it.Id == targetParameterId) as ParameterCore;
            if (target == null)
            {
                throw new ArgumentException("Invalid parameter id", "targetParameterId");
            }

            var referenceInfo = new ReferenceInfo(
                source.BasePath, sourcePropertyId,
                target.BasePath, targetPropertyId,
                action, actionState);

            _referenceRule.AddReferenceInfo(referenceInfo);
        }

        /// <summary>
        /// Works like AddReferenceRule, but the target is identified by its base path only, without
        /// a property id, and the entry is added to the post-validation rule.
        /// </summary>
        protected void AddPostValidation(string sourceParameterId, ushort sourcePropertyId, string targetParameterId,
            PostValidateAction action, object actionState)
        {
            var source = ParameterAccess.AllParameters.FirstOrDefault(it => it.Id == sourceParameterId) as ParameterCore;
            if (source == null)
            {
                throw new ArgumentException("Invalid parameter id", "sourceParameterId");
            }

            var target = ParameterAccess.AllParameters.FirstOrDefault(it => it.Id == targetParameterId) as ParameterCore;
            if (target == null)
            {
                throw new ArgumentException("Invalid parameter id", "targetParameterId");
            }

            var postValidationInfo = new PostValidationInfo(
                source.BasePath, sourcePropertyId,
                target.BasePath,
                action, actionState);

            _postValidationRule.AddPostValidationInfo(postValidationInfo);
        }

        protected ResourceToken C(string constant)
        {
            return new ResourceToken(constant);
        }

        protected ResourceToken T(string token)
        {
            //Does not request real translations. Use only for development.
            return new ResourceToken("", token);
        }

        protected ResourceToken T(string module, string token)
        {
            //Does not request real translations. Use only for development.
            return new ResourceToken(module, token);
        }

        /// <summary>
        /// Call this method only at the end of the constructor to enable the rules. After this method execution
        /// no entries can be added to the reference rule or post validation rule.
        /// </summary>
        protected void EnableRules()
        {
            // Each rule first runs once over the whole base data model, in the order reference,
            // internal validation, post-validation. Enabling happens only after all three have
            // run.
            _referenceRule.ExecuteAll(BaseDataModel);
            _internalValidationRule.ExecuteAll(BaseDataModel);
            _postValidationRule.ExecuteAll(BaseDataModel);

            _internalValidationRule.Enable(true);
            _postValidationRule.Enable(true);
            _referenceRule.Enable(true);
        }
    }
}
