/*
 * Keeps a working copy in step with its base data model by handling the base model's change events
 * according to a chosen policy. The constructor only stores the working copy and the event source.
 * Initialize builds the handlers for one policy and subscribes them, and Terminate unsubscribes
 * them. Each handler is kept in a field so that Terminate removes the same delegate instance that
 * was added. A policy value not matched by the switch subscribes nothing.
 */
using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events.EventArgs;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.WorkingCopy;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy
{
    /// <summary>
    /// Mediator messageging event for an IDataModelWorkingCopy.
    /// </summary>
    class WorkingCopyPolicyMediator
    {
        private readonly IChangeEvents _events;
        private readonly IDataModelWorkingCopy _workingCopy;
        /// <summary>
        /// Only the handlers for the policy passed to Initialize are assigned; the rest stay null.
        /// </summary>
        private EventHandler<StructureChangedEventArgs> _structureChangedHandler;
        private EventHandler<ValueChangedEventArgs> _valueChangedHandler;
        private EventHandler<StructureChangingEventArgs> _structureChangingHandler;
        private EventHandler<ValueChangingEventArgs> _valueChangingHandler;

        /// <summary>
        /// Init mediator with holding WC and its events
        /// </summary>
        /// <param name="workingCopy"></param>
        /// <param name="events"></param>
        public WorkingCopyPolicyMediator(IDataModelWorkingCopy workingCopy, IChangeEvents events)
        {
            _workingCopy = workingCopy;
            _events = events;
        }

        /// <summary>
        /// Start messaging with given policy.
        /// </summary>
        /// <param name="policy"></param>
        public void Initialize(WorkingCopyPolicy policy)
        {
            switch (policy)
            {
                case WorkingCopyPolicy.UpdateWorkingCopy:
                    {
                        // The cast runs once, when Initialize is called, rather than inside each
                        // handler. It throws InvalidCastException there if the working copy does
                        // not also implement IDataModel, which is needed to reach its WriteAccess.
                        var wc = (IDataModel)_workingCopy;  // destination

                        _structureChangedHandler = (x, y) =>
                        {
                            switch (y.ChangeType)
                            {
                                // A node or value removed from the base is removed from the
                                // working copy at the same path, so the working copy keeps nothing
                                // for a path the base no longer has.
                                case StructureChangeType.RemoveNode:    // drop properties for wc as well
                                case StructureChangeType.RemoveValue:   // same
                                    wc.WriteAccess.Remove(y.Path);      // requires IWriteAccess
                                    break;
                                case StructureChangeType.Clear:         // all elements in parent model have been cleared
                                    wc.WriteAccess.Clear();             // clear all nodes in wc as well
                                    break;
                                // Inserted nodes and added values are left alone here; only
                                // removals and a full clear are copied into the working copy.
                                case StructureChangeType.InsertNode:
                                case StructureChangeType.AddValue:
                                    break;
                            }
                        };

                        // Each new base value is written into the working copy at the same path
                        // with the event's NewValue, so later reads through the working copy see
                        // the base's latest value.
                        _valueChangedHandler = (x, y) =>
                        {
                            // just update the working copy's value at that path
                            wc.WriteAccess.SetValue(y.Path, y.NewValue);   // requires IWriteAccess
                        };

                        _events.StructureChanged += _structureChangedHandler;
                        _events.ValueChanged += _valueChangedHandler;


                        break;
                    }
                case WorkingCopyPolicy.ClearWorkingCopyOnChange:
                    {
                        // Any structural or value change in the base calls UndoChanges, which
                        // drops all pending working-copy edits, not only those at the changed
                        // path.
                        _structureChangedHandler = (x, y) => { _workingCopy.UndoChanges(); };
                        _valueChangedHandler = (x, y) => { _workingCopy.UndoChanges(); };

                        _events.StructureChanged += _structureChangedHandler;
                        _events.ValueChanged += _valueChangedHandler;
                        break;
                    }
                case WorkingCopyPolicy.PreventChangeIfDirty:
                    {
                        // These handlers are hooked to the Changing events, which come before the
                        // change, so the change can still be cancelled. A base change is refused
                        // while the working copy is dirty and goes through when it is clean.
                        _structureChangingHandler = (x, args) =>
                        {
                            if (_workingCopy.IsDirty)
                            {
                                args.Cancel("Working Copy has Pending Changes.");
                            }
                        };

                        _valueChangingHandler = (x, args) =>
                        {
                            if (_workingCopy.IsDirty)
                            {
                                args.Cancel("Working Copy has Pending Changes.");
                            }
                        };

                        _events.StructureChanging += _structureChangingHandler;
                        _events.ValueChanging += _valueChangingHandler;
                    }
                    break;
            }
        }

        /// <summary>
        /// Called when mediatior is no longer messaging. Stop event handling.
        /// </summary>
        public void Terminate()
        {
            // All four fields are unsubscribed whatever the policy was, so the fields Initialize
            // never set are passed here as null.
            _events.StructureChanged -= _structureChangedHandler;
            _events.StructureChanging -= _structureChangingHandler;
            _events.ValueChanged -= _valueChangedHandler;
            _events.ValueChanging -= _valueChangingHandler;
        }
    }
}
