/*
 * A working copy over the shared base data model, with the given rules applied on top. Edits stay
 * in a DataModelWorkingCopy until CommitChanges writes them through or UndoChanges discards them.
 * A policy mediator subscribes to the base model's events from construction until Dispose.
 * Depending on the policy, it keeps the copy in step, clears it, or blocks base changes while
 * edits are pending.
 */
using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.WorkingCopy;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;
using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy
{
  internal class WorkingCopyImpl : ParameterModelBase, IWorkingCopy, IDisposable
  {
    private readonly DataModelWorkingCopy _workingCopy;
    private readonly RulesCollection _rules;
    private readonly WorkingCopyPolicyMediator _policyMediator;

    public WorkingCopyImpl(ParameterModelBase baseParameterModel, RulesCollection rules, WorkingCopyPolicy policy) : base(baseParameterModel)
    {
      // The working copy layer sits directly over the shared base data model, and Dispose is
      // needed to stop it following base changes.
      _workingCopy = new DataModelWorkingCopy(BaseDataModel);
      _rules = rules;

      _policyMediator = new WorkingCopyPolicyMediator(_workingCopy, BaseDataModel.Events);
      _policyMediator.Initialize(policy);
    }

    protected override IDataModel CreateParameterAccessDataModel()
    {
      return new DataModelWorkflow(_workingCopy, _rules);
    }

    protected override Predicate<ElementPath> GetWorkingCopyDirtyCheck()
    {
      // Unlike the group, dirtiness reflects pending edits per path in the working copy.
      return path => _workingCopy.IsPathDirty(path);
    }

    internal DataModelWorkingCopy WorkingCopys { get { return _workingCopy; } }
    
    internal RulesCollection Rules { get { return _rules; } }

    #region IWorkingCopy Members
    public virtual event EventHandler<ParametersChangedEventArgs> ParametersChanged;

    public void OnParametersChanged(ParametersChangedEventArgs args)
    {
      EventHandler<ParametersChangedEventArgs> handler = ParametersChanged;
      if (handler != null)
        handler(this, args);
    }

    public bool IsDirty { get { return _workingCopy.IsDirty; } }

    public void CommitChanges()
    {
      // Commit is all or nothing: any invalid parameter aborts with an exception before anything
      // is written to the base model.
      if (!AllParametersValid())
        throw new Exception("Not all parameters valid!");

      _workingCopy.CommitChanges();
    }

    public void UndoChanges()
    {
      _workingCopy.UndoChanges();
    }

    public bool AllParametersValid()
    {
      foreach (IParameter parameters in ParameterAccess.AllParameters)
      {
        // Parameters that are not ParameterCore, or lack an IsValid property, are treated as
        // valid.
        ParameterCore parameter = parameters as ParameterCore;
        if (parameter == null)
          continue;

        if (parameter.HasProperty(PropertyIds.IsValid) && !parameter.GetProperty<bool>(PropertyIds.IsValid))
          return false;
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
