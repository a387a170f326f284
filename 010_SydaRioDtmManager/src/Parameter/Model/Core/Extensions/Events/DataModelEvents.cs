using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events.EventArgs;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events.Exceptions;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events {
	
	/// <summary>
	/// Decorates an IDataModel instance with access to change events triggered by
	/// creating, deleting or changing elements.
	/// </summary>
	public class DataModelEvents : IDataModel, IDataModelEvents {
		
		#region Field Definitions
		
		private readonly EventsImpl _eventsImpl;
		private readonly IDataModel _dataModel;
		
		#endregion
		
		#region Construction and Destruction
		
		/// <summary>
		/// Read access passes straight through without events. Only writes are wrapped.
		/// </summary>
		public DataModelEvents(IDataModel dataModel) {
			_dataModel = dataModel;
			
			// Create event wrappers
			_eventsImpl = new EventsImpl(dataModel, this);
		}
		
		#endregion

		#region Parameters
		
		public virtual IReadAccess ReadAccess {
			get { return _dataModel.ReadAccess; }
		}
		
		/// <summary>
		/// Writes made directly on the inner model bypass these events entirely.
		/// </summary>
		public virtual IWriteAccess WriteAccess {
			get { return _eventsImpl; }
		}

		public virtual IChangeEvents Events {
			get { return _eventsImpl; }
		}
		
		#endregion
		
		/// <summary>
		/// Provides write access to the underlying DataModel also raising change events.
		/// </summary>
		private class EventsImpl : IWriteAccess, IChangeEvents {
			
			#region Field Definitions
			
			private readonly IDataModel _dataModel;
			private readonly object _sender;
			
			#endregion
			
			/// <summary>
			/// Constructs the write access object pointing to the given data model triggering
			/// change events on the given sender. 
			/// </summary>
			/// <param name="dataModel">The model to access with events.</param>
			/// <param name="sender">The object to declare as the event sender in the
			/// event arguments.</param>
			public EventsImpl(IDataModel dataModel, object sender) {
				_dataModel = dataModel;
				_sender = sender;
			}
			
			// See specification of IDataModelEvents
			public event EventHandler<ValueChangingEventArgs> ValueChanging;
			
			// See specification of IDataModelEvents
			public event EventHandler<ValueChangedEventArgs> ValueChanged;

			// See specification of IDataModelEvents
			public event EventHandler<StructureChangingEventArgs> StructureChanging;
			
			// See specification of IDataModelEvents
			public event EventHandler<StructureChangedEventArgs> StructureChanged;

			#region WriteAccess implementation

			// See specification of IWriteAccess class
			public ElementPath CreateNode(ElementPath path, object tag, StorageClass storageClass) {
				if (path == null) {
					throw new ArgumentNullException("path");
				}
				
				// The duplicate is rejected before any event is raised, so subscribers only see
				// inserts that can proceed past this check.
				if (_dataModel.ReadAccess.IsValidPath(path)) {
					throw new ArgumentException("Element with same ElementPath already exists.", "path");
				}
				
				// For an insert, the event path is the parent node, because the new element does
				// not exist yet. For a removal, it is the element itself.
				var eventArgs = new StructureChangingEventArgs(path.Parent, StructureChangeType.InsertNode);
				
				// A veto aborts the operation before anything changes. The reason given to Cancel
				// becomes the exception message.
				if (!OnStructureChanging(eventArgs)) {
					throw new StructureChangeDeniedException(eventArgs.Reason);
				}

				// If the inner create throws, no StructureChanged is raised. The Changing handlers
				// have already run and are not told of the failure.
				var result = _dataModel.WriteAccess.CreateNode(path, tag, storageClass);
				// The same event args object is reused as the Changed args, which works because
				// StructureChangingEventArgs derives from StructureChangedEventArgs.
				OnStructureChanged(eventArgs);
				return result;
			}
			
			// See specification of IWriteAccess class
			public ElementPath CreateValue(ElementPath path, object tag, StorageClass storageClass, ITypeInfo typeInfo, object constraints) {
				if (path == null) {
					throw new ArgumentNullException("path");
				}

				if (_dataModel.ReadAccess.IsValidPath(path)) {
					throw new ArgumentException("Element with same ElementPath already exists.", "path");
				}

				var eventArgs = new StructureChangingEventArgs(path.Parent, StructureChangeType.AddValue);

				if (!OnStructureChanging(eventArgs)) {
					throw new StructureChangeDeniedException(eventArgs.Reason);
				}

				var result = _dataModel.WriteAccess.CreateValue(path, tag, storageClass, typeInfo, constraints);
				OnStructureChanged(eventArgs);
				return result;
			}
			
			// See specification of IWriteAccess class
			public void Remove(ElementPath path) {
				if (path == null) {
					throw new ArgumentNullException("path");
				}

				if (!_dataModel.ReadAccess.IsValidPath(path)) {
					throw new ArgumentException("Cannot delete non existing Element at: " + path);
				}
				
				StructureChangeType changeType;
				
				// The element type picks the change type for subscribers. Type Nothing should not
				// occur after IsValidPath, but it is still rejected.
				switch (_dataModel.ReadAccess.GetElementType(path)) {
						case ElementType.Nothing:
							throw new ArgumentException("The Path points to a non existing Element.");
						case ElementType.Node:
							changeType = StructureChangeType.RemoveNode;
							break;
						case ElementType.Value:
							changeType = StructureChangeType.RemoveValue;
							break;
						default:
							throw new InvalidOperationException("Cannot handle unknown Element Type.");
				}
				
				var eventArgs = new StructureChangingEventArgs(path, changeType);
				
				if (!OnStructureChanging(eventArgs)) {
					throw new StructureChangeDeniedException(eventArgs.Reason);
				}
				
				_dataModel.WriteAccess.Remove(path);
				OnStructureChanged(eventArgs);
			}
			
			// See specification of IWriteAccess class
			public void Clear() {
				// Clear has no target element, so its path is null. Subscribers must handle a null
				// Path for this change type.
				var eventArgs = new StructureChangingEventArgs(null, StructureChangeType.Clear);
				
				if (!OnStructureChanging(eventArgs)) {
					throw new StructureChangeDeniedException(eventArgs.Reason);
				}
				
				_dataModel.WriteAccess.Clear();
				OnStructureChanged(eventArgs);
			}
			
			// See specification of IWriteAccess class			
			public void SetValue(ElementPath path, object value) {
				// Without a source, the value is reported as ValueSource.Unspecified.
				SetValue(path, value, ValueSource.Unspecified);
			}

			// See specification of IWriteAccess class			
			public void SetValue(ElementPath path, object value, ValueSource source) {
				// The old value is read before the veto so that subscribers can compare it with
				// the new one. This read occurs even if the change is later canceled.
				var eventArgs = new ValueChangingEventArgs(path, _dataModel.ReadAccess.GetValue(path), value, source);
				
				if (!OnValueChanging(eventArgs)) {
					throw new ValueChangeDeniedException(eventArgs.Reason);
				}
				
				_dataModel.WriteAccess.SetValue(path, value, source);
				OnValueChanged(eventArgs);
			}
			
			#endregion
			
			#region private OnXXX functions
			
			/// <summary>
			/// Handlers are called one at a time, in subscription order, so that the first cancel
			/// stops the rest. A plain multicast invoke would call all of them.
			/// </summary>
			private bool OnValueChanging(ValueChangingEventArgs eventArgs) {
				// The handler is copied to a local so that an unsubscribe on another thread cannot
				// null it between the check and the call.
				var handler = ValueChanging;
				if (handler != null) {
					foreach (EventHandler<ValueChangingEventArgs> current in handler.GetInvocationList()) {
						current(_sender, eventArgs);
						
						// Later handlers are never invoked once one cancels. A handler cannot undo
						// an earlier cancel, because no member sets Canceled back to false.
						if (eventArgs.Canceled) {
							return false;
						}
					}
				}
				return true;
			}
			
			/// <summary>
			/// Changed handlers are notified through a plain multicast call. An exception in one
			/// skips the rest, after the model has already changed.
			/// </summary>
			private void OnValueChanged(ValueChangedEventArgs args) {
				var handler = ValueChanged;
				if (handler != null) {
					handler(_sender, args);
				}
			}
			
			private bool OnStructureChanging(StructureChangingEventArgs eventArgs) {
				var handler = StructureChanging;
				if (handler != null) {
					foreach (EventHandler<StructureChangingEventArgs> current in handler.GetInvocationList()) {
						current(_sender, eventArgs);
						
						if (eventArgs.Canceled) {
							return false;
						}
					}
				}
				return true;
			}
			
			private void OnStructureChanged(StructureChangedEventArgs eventArgs) {
				var handler = StructureChanged;
				if (handler != null) {
					handler(_sender, eventArgs);
				}
			}
			
			#endregion
		}
	}
}
