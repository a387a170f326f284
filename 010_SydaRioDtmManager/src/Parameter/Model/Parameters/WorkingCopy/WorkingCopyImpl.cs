using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.WorkingCopy;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;
using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy
{
    /// <summary>
    /// Working copy on top of a base parameter model.
    /// </summary>
    class WorkingCopyImpl : ParameterModelBase, IWorkingCopy, IDisposable
    {
        #region Private Fields
        private readonly DataModelWorkingCopy _workingCopy;
        private readonly RulesCollection _rules;
        private readonly WorkingCopyPolicyMediator _policyMediator;
        #endregion

        public WorkingCopyImpl(ParameterModelBase baseParameterModel, RulesCollection rules, 
                                WorkingCopyPolicy policy, ValueSource valueSource)
            : base(baseParameterModel, valueSource)
        {
            // Edits land in this working copy layered over the base data model until
            // CommitChanges.
            _workingCopy = new DataModelWorkingCopy(BaseDataModel);
            _rules = rules;

            // Setup working copy policy
            _policyMediator = new WorkingCopyPolicyMediator(_workingCopy, BaseDataModel.Events);
            // The mediator listens to the base model's events, so the policy reacts to changes
            // made directly on the base model.
            _policyMediator.Initialize(policy);
        }

        internal DataModelWorkingCopy WorkingCopys
        {
            get { return _workingCopy; }
        }

        internal RulesCollection Rules
        {
            get { return _rules; }
        }

        /// <summary>
        /// create a DataModelWorkflow when given a model: WC is the source data model; AccessDataModel is made to have the WC as source
        /// </summary>
        /// <returns></returns>
        protected override IDataModel CreateParameterAccessDataModel()
        {
            // Parameters created by this model read and write through a DataModelWorkflow over the
            // working copy, with the rules applied, rather than through the base model.
            return new DataModelWorkflow(_workingCopy,
                                         _rules);
        }


        /// <summary>
        /// Event that gets next 'ParametersChanged' event.    
        /// </summary>
        public virtual event EventHandler<ParametersChangedEventArgs> ParametersChanged;

        /// <summary>
        /// To be used by derived classes only to fire ParametersChanged event. This is the safe way to do it.
        /// </summary>
        /// <param name="args">The <see cref="ParametersChangedEventArgs"/> instance containing the event data.</param>
        public void OnParametersChanged(ParametersChangedEventArgs args)
        {
            // Copied to a local so a handler removed between the null check and the call cannot
            // cause a NullReferenceException.
            EventHandler<ParametersChangedEventArgs> changed = ParametersChanged;
            if (changed != null)
                changed(this, args);
        }

        /// <summary>
        /// CB is called for every node, 'IsDirty' is determined via a strint ID compare operation
        /// </summary>
        /// <returns></returns>
        protected override Predicate<ElementPath> GetWorkingCopyDirtyCheck()
        {
            // Determines, if an id (path) is contained in the 'PathsToCommit' list.
            return path => _workingCopy.IsPathDirty(path);
        }


        #region IWorkingCopy Members
        /// <summary>
        /// True when properties have been written without being committed, and no undo was called yet.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is dirty; otherwise, <c>false</c>.
        /// </value>
        public bool IsDirty
        {
            get 
            {
                return _workingCopy.IsDirty;
            }
        }

        /// <summary>
        /// Writes dirty data from WC into the base model.
        /// </summary>
        public void CommitChanges()
        {
            // If any parameter is invalid, nothing is committed and no exception is raised.
            // Callers needing the outcome should check AllParametersValid themselves.
            if (AllParametersValid())
            {
                _workingCopy.CommitChanges();
            }
        }

        /// <summary>
        /// All changes that were wirtten in the WC are lost when this is called. Non existant WC elements will re-query unchanged parameters
        /// </summary>
        public void UndoChanges()
        {
            _workingCopy.UndoChanges();
        }
        #endregion

        #region IWorkingCopy2 Members
        /// <summary>
        /// Allparameters are valid. Parameters without a validity property are treated as valid.
        /// </summary>
        /// <returns></returns>
        public bool AllParametersValid()
        {
            foreach (var param in ParameterAccess.AllParameters)
            {
                // Parameters that are not ParameterCore count as valid, as do those without
                // an IsValid property.
                var p = param as ParameterCore;
                if (p != null)
                {
                    if (p.HasProperty(PropertyIds.IsValid))
                    {
                        var isValidProperty = p.GetProperty<bool>(PropertyIds.IsValid);
                        // Stops at the first false. An empty parameter set returns true.
                        if (!isValidProperty)  // return as soon as it has turned invalid
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        #endregion

        #region IDisposable Members
        /// <summary>
        /// Discards the working copy: the policy stops listening to the base model's events.
        /// </summary>
        public void Dispose()
        {
            _policyMediator.Terminate();
        }
        #endregion
    }
}
