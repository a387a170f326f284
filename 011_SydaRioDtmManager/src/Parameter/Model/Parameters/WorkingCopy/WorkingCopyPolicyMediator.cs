/*
 * Links a working copy to change events of the base data model according to a WorkingCopyPolicy.
 * Initialize creates and subscribes handlers for the chosen policy. Terminate removes them again,
 * so the handler fields carry state between the two calls. Policies not listed in the switch
 * subscribe nothing.
 */
using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events.EventArgs;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy
{
  internal class WorkingCopyPolicyMediator
  {
    private readonly IChangeEvents _events;
    private readonly IDataModelWorkingCopy _workingCopy;

    private EventHandler<StructureChangedEventArgs> _structureChangedHandler;
    private EventHandler<ValueChangedEventArgs> _valueChangedHandler;
    private EventHandler<StructureChangingEventArgs> _structureChangingHandler;
    private EventHandler<ValueChangingEventArgs> _valueChangingHandler;

    public WorkingCopyPolicyMediator(IDataModelWorkingCopy workingCopy, IChangeEvents events)
    {
      _workingCopy = workingCopy;
      _events = events;
    }

    public void Initialize(WorkingCopyPolicy policy)
    {
      switch (policy)
      {
        // Mirrors base changes into the copy: removals and clears are applied there, and new
        // values overwrite the copy's values. Other structure change types are ignored.
        case WorkingCopyPolicy.UpdateWorkingCopy:
          // The copy is used through IDataModel to get its WriteAccess.
          IDataModel wc = _workingCopy;
          _structureChangedHandler = (x, y) =>
          {
            switch (y.ChangeType)
            {
              case StructureChangeType.RemoveNode:
              case StructureChangeType.RemoveValue:
                wc.WriteAccess.Remove(y.Path);
                break;
              case StructureChangeType.Clear:
                wc.WriteAccess.Clear();
                break;
            }
          };

          _valueChangedHandler = (x, y) => wc.WriteAccess.SetValue(y.Path, y.NewValue);

          _events.StructureChanged += _structureChangedHandler;
          _events.ValueChanged += _valueChangedHandler;

          break;

        case WorkingCopyPolicy.ClearWorkingCopyOnChange:
          // Any base change discards all pending edits in the copy, not just those on the changed
          // path.
          _structureChangedHandler = (x, y) => _workingCopy.UndoChanges();
          _valueChangedHandler = (x, y) => _workingCopy.UndoChanges();

          _events.StructureChanged += _structureChangedHandler;
          _events.ValueChanged += _valueChangedHandler;

          break;

        // Subscribes to the cancellable changing events instead, so base edits are refused before
        // they happen whenever the copy holds uncommitted changes.
        case WorkingCopyPolicy.PreventChangeIfDirty:
          _structureChangingHandler = (x, args) =>
          {
            if (_workingCopy.IsDirty)
              args.Cancel("Working Copy has Pending Changes.");
          };

          _valueChangingHandler = (x, args) =>
          {
            if (_workingCopy.IsDirty)
              args.Cancel("Working Copy has Pending Changes.");
          };

          _events.StructureChanging += _structureChangingHandler;
          _events.ValueChanging += _valueChangingHandler;

          break;
      }
    }

    public void Terminate()
    {
      // Removes all four handlers; only those Initialize assigned for the policy are non-null.
      _events.StructureChanged -= _structureChangedHandler;
      _events.StructureChanging -= _structureChangingHandler;
      _events.ValueChanged -= _valueChangedHandler;
      _events.ValueChanging -= _valueChangingHandler;
    }
  }
}
