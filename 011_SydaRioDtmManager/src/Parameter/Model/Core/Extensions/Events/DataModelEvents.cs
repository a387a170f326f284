/*
 * Wraps an IDataModel so that every write raises change events while reads go straight to the
 * wrapped model. WriteAccess and Events return the same private EventsImpl object, so subscribing
 * through Events sees every write made through WriteAccess. Each write builds one event-args
 * object and runs the "changing" handlers one by one. If any handler cancels, the write throws a
 * denial exception and the model is left untouched. Otherwise the call is forwarded to the wrapped
 * model's WriteAccess, and the same args object is raised as the "changed" event.
 */
using System;
using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events.EventArgs;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events.Exceptions;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events
{
    public class DataModelEvents : IDataModel, IDataModelEvents
    {
        #region Fields

        /// <summary>
        /// Holds both the write interception and the event subscriptions; created once per wrapper.
        /// </summary>
        private readonly EventsImpl _eventsImpl;
        private readonly IDataModel _dataModel;

        #endregion

        #region Construction

        public DataModelEvents(IDataModel dataModel)
        {
            _dataModel = dataModel;
            // Passes this wrapper, not the inner model, as sender, so handlers see the object they
            // subscribed through.
            _eventsImpl = new EventsImpl(dataModel, this);
        }

        #endregion

        #region Properties

        public virtual IReadAccess ReadAccess
        {
            // Reads bypass the event layer entirely.
            get { return _dataModel.ReadAccess; }
        }

        public virtual IWriteAccess WriteAccess
        {
            get { return _eventsImpl; }
        }

        public virtual IChangeEvents Events
        {
            get { return _eventsImpl; }
        }

        #endregion

        #region Sub classes

        /// <summary>
        /// Runs the cancel-check, forward, notify sequence for each write method.
        /// </summary>
        private class EventsImpl : IWriteAccess, IChangeEvents
        {
            #region Construction

            public EventsImpl(IDataModel dataModel, object sender)
            {
                _dataModel = dataModel;
                _sender = sender;
            }

            #endregion

            #region IWriteAccess implementation

            public ElementPath CreateNode(ElementPath path, object tag, StorageClass storageClass)
            {
                // A null path throws ArgumentException before any event is raised.
                if (path == null)
                {
                    throw new ArgumentException("Argument is null", "path");
                }

                // The event reports the parent path, since the new node is inserted under it
                // rather than existing yet.
                StructureChangingEventArgs eventArgs = new StructureChangingEventArgs(
                    path.Parent,
                    StructureChangeType.InsertNode);

                // A veto stops the write here, so nothing is created and StructureChanged is not
                // raised.
                if (!OnStructureChanging(eventArgs))
                {
                    throw new StructureChangeDeniedException(eventArgs.Reason);
                }

                // If the inner model throws, the exception propagates and StructureChanged is
                // skipped even though StructureChanging already ran.
                ElementPath ret = _dataModel.WriteAccess.CreateNode(path, tag, storageClass);

                OnStructureChanged(eventArgs);

                return ret;
            }

            public ElementPath CreateValue(
                ElementPath path,
                object tag,
                StorageClass storageClass,
                ITypeInfo typeInfo,
                object constraints)
            {
                if (path == null)
                {
                    throw new ArgumentException("Argument is null", "path");
                }

                // Same pattern as CreateNode, but the change is reported as AddValue on the parent
                // path.
                StructureChangingEventArgs eventArgs = new StructureChangingEventArgs(
                    path.Parent,
                    StructureChangeType.AddValue);

                if (!OnStructureChanging(eventArgs))
                {
                    throw new StructureChangeDeniedException(eventArgs.Reason);
                }

                ElementPath ret = _dataModel.WriteAccess.CreateValue(path, tag, storageClass, typeInfo, constraints);

                OnStructureChanged(eventArgs);

                return ret;
            }

            public void Remove(ElementPath path)
            {
                StructureChangeType type;
                // The change type comes from the element being removed, for example a path to a
                // value yields RemoveValue. An unknown type throws InvalidOperationException
                // before any handler runs.
                ElementType elementType = _dataModel.ReadAccess.GetElementType(path);
                switch (elementType)
                {
                    case ElementType.Node:
                        type = StructureChangeType.RemoveNode;
                        break;

                    case ElementType.Value:
                        type = StructureChangeType.RemoveValue;
                        break;

                    default:
                        throw new InvalidOperationException("Cannot handle unknown Element Type.");
                }

                // Unlike the create methods, the event carries the removed element's own path.
                StructureChangingEventArgs eventArgs = new StructureChangingEventArgs(path, type);

                if (!OnStructureChanging(eventArgs))
                {
                    throw new StructureChangeDeniedException(eventArgs.Reason);
                }

                _dataModel.WriteAccess.Remove(path);

                OnStructureChanged(eventArgs);
            }

            public void Clear()
            {
                // A null path stands for the whole model, since Clear touches every element.
                StructureChangingEventArgs eventArgs = new StructureChangingEventArgs(
                    null,
                    StructureChangeType.Clear);

                if (!OnStructureChanging(eventArgs))
                {
                    throw new StructureChangeDeniedException(eventArgs.Reason);
                }

                _dataModel.WriteAccess.Clear();
                
                OnStructureChanged(eventArgs);
            }

            public void SetValue(ElementPath path, object value)
            {
                // The old value is read before the write so handlers can compare it with the new
                // value and decide whether to cancel.
                object oldValue = _dataModel.ReadAccess.GetValue(path);
                ValueChangingEventArgs eventArgs = new ValueChangingEventArgs(path, oldValue, value);

                if (!OnValueChanging(eventArgs))
                {
                    throw new ValueChangeDeniedException(eventArgs.Reason);
                }

                _dataModel.WriteAccess.SetValue(path, value);

                OnValueChanged(eventArgs);
            }

            #endregion

            #region IChangeEvents implementation

            public event EventHandler<ValueChangingEventArgs> ValueChanging;

            public event EventHandler<ValueChangedEventArgs> ValueChanged;

            public event EventHandler<StructureChangingEventArgs> StructureChanging;

            public event EventHandler<StructureChangedEventArgs> StructureChanged;

            #endregion

            #region Private helpers

            /// <summary>
            /// Calls each subscriber on its own, so a cancel stops the loop and later handlers are
            /// not called. Returns true when there are no subscribers.
            /// </summary>
            private bool OnValueChanging(ValueChangingEventArgs eventArgs)
            {
                // Copying to a local keeps the delegate stable if a handler unsubscribes between
                // the null check and the call.
                EventHandler<ValueChangingEventArgs> eventHandler = ValueChanging;

                if (eventHandler != null)
                {
                    // Energize all subscribed handlers separately since a handlers cannot 
                    // know about the existence of the other handlers.
                    foreach (Delegate d in eventHandler.GetInvocationList())
                    {
                        EventHandler<ValueChangingEventArgs> single = (EventHandler<ValueChangingEventArgs>)d;
                        single(_sender, eventArgs);

                        // Once Cancel has been called on these args, Canceled stays true for the
                        // rest of the loop.
                        if (eventArgs.Canceled)
                            return false;
                    }
                }

                return true;
            }

            private void OnValueChanged(ValueChangedEventArgs args)
            {
                EventHandler<ValueChangedEventArgs> eventHandler = ValueChanged;

                if (eventHandler != null)
                {
                    // All changed handlers run as one multicast call. If one throws, the rest are
                    // skipped and the exception reaches the writer after the model has already
                    // changed.
                    eventHandler(_sender, args);
                }
            }

            /// <summary>
            /// Same single-handler loop as OnValueChanging, using the structure event.
            /// </summary>
            private bool OnStructureChanging(StructureChangingEventArgs eventArgs)
            {
                EventHandler<StructureChangingEventArgs> eventHandler = StructureChanging;

                if (eventHandler != null)
                {
                    // Energize all subscribed handlers separately since a handlers cannot 
                    // know about the existence of the other handlers.
                    foreach (Delegate d in eventHandler.GetInvocationList())
                    {
                        EventHandler<StructureChangingEventArgs> single = (EventHandler<StructureChangingEventArgs>)d;
                        single(_sender, eventArgs);

                        if (eventArgs.Canceled)
                            return false;
                    }
                }

                return true;
            }

            private void OnStructureChanged(StructureChangedEventArgs eventArgs)
            {
                EventHandler<StructureChangedEventArgs> eventHandler = StructureChanged;

                if (eventHandler != null)
                {
                    eventHandler(_sender, eventArgs);
                }
            }

            #endregion

            #region Fields

            /// <summary>
            /// The inner model that actually stores the data; every write is forwarded to it only
            /// after the changing handlers pass.
            /// </summary>
            private readonly IDataModel _dataModel;
            /// <summary>
            /// The outer wrapper, handed to every handler as sender.
            /// </summary>
            private readonly object _sender;

            #endregion
        }

        #endregion
    }
}
