/*
 * Maps one row of EventForwardedLogEntryTable for LINQ to SQL. EntryIndex is both its primary key
 * and a foreign key to one LogEntryData row, and the EventHandlers Guid links to any number of
 * MethodInfoData rows whose MethodInfoId equals it. The LogEntryData setter keeps the one-to-one
 * link and the key in step. The MethodInfoDatas set uses attach and detach callbacks to point each
 * added or removed item back at this entry or away from it. Every write is wrapped in change
 * notifications for a tracking DataContext.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
namespace SydaRio.FdtContainer.DbLogSinks.Database
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name="EventForwardedLogEntryTable")]
    public class EventForwardedLogEntryData : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared empty-name args for PropertyChanging, so listeners are not told which property
        /// changes.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(String.Empty);

        private long _EntryIndex;

        /// <summary>
        /// This is the value that rows in MethodInfoDatas match against their MethodInfoId; it
        /// stays Guid.Empty until set.
        /// </summary>
        private System.Guid _EventHandlers;

        private EntitySet<MethodInfoData> _MethodInfoDatas;

        private EntityRef<LogEntryData> _LogEntryData;

        public EventForwardedLogEntryData()
        {
            // Items added to the set run attach_MethodInfoDatas and removed items run
            // detach_MethodInfoDatas, so each child's back reference follows its membership.
            this._MethodInfoDatas = new EntitySet<MethodInfoData>(new Action<MethodInfoData>(this.attach_MethodInfoDatas), new Action<MethodInfoData>(this.detach_MethodInfoDatas));
            this._LogEntryData = default(EntityRef<LogEntryData>);
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_EntryIndex", IsPrimaryKey = true)]
        public long EntryIndex
        {
            get
            {
                return this._EntryIndex;
            }
            set
            {
                if ((this._EntryIndex != value))
                {
                    // A direct key change is refused once a parent is loaded or assigned, so the
                    // column cannot contradict the reference.
                    if (this._LogEntryData.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._EntryIndex = value;
                    this.SendPropertyChanged("EntryIndex");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_EventHandlers")]
        public System.Guid EventHandlers
        {
            get
            {
                return this._EventHandlers;
            }
            set
            {
                if ((this._EventHandlers != value))
                {
                    this.SendPropertyChanging();
                    this._EventHandlers = value;
                    this.SendPropertyChanged("EventHandlers");
                }
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "EventForwardedLogEntryData_MethodInfoData", Storage = "_MethodInfoDatas", ThisKey = "EventHandlers", OtherKey = "MethodInfoId")]
        public EntitySet<MethodInfoData> MethodInfoDatas
        {
            get
            {
                return this._MethodInfoDatas;
            }
            set
            {
                // Assign replaces the set's contents, so each dropped item passes through the
                // detach callback and each new item passes through the attach callback.
                this._MethodInfoDatas.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "LogEntryData_EventForwardedLogEntryData", Storage = "_LogEntryData", ThisKey = "EntryIndex", OtherKey = "EntryIndex", IsForeignKey = true)]
        public LogEntryData LogEntryData
        {
            get
            {
                return this._LogEntryData.Entity;
            }
            set
            {
                LogEntryData previousValue = this._LogEntryData.Entity;
                // The body also runs when an unloaded reference gets the same value, so the first
                // assignment always marks it assigned.
                if (((previousValue != value)
                            || (this._LogEntryData.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The own reference is cleared before the old parent is updated, so a call
                        // back into this setter finds null already assigned and does nothing.
                        this._LogEntryData.Entity = null;
                        previousValue.EventForwardedLogEntryData = null;
                    }
                    this._LogEntryData.Entity = value;
                    if ((value != null))
                    {
                        value.EventForwardedLogEntryData = this;
                        // The key goes straight into the field without the EntryIndex check or
                        // event. Example: parent EntryIndex 15 gives 15, and null later gives 0.
                        this._EntryIndex = value.EntryIndex;
                    }
                    else
                    {
                        this._EntryIndex = default(long);
                    }
                    this.SendPropertyChanged("LogEntryData");
                }
            }
        }

        public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        private void attach_MethodInfoDatas(MethodInfoData entity)
        {
            // Notifies that this entry is changing before the child is re-pointed, so the tracker
            // sees the association edit.
            this.SendPropertyChanging();
            entity.EventForwardedLogEntryData = this;
        }
        
        private void detach_MethodInfoDatas(MethodInfoData entity)
        {
            // Clearing the child's back reference here is what unlinks it when it leaves the set.
            this.SendPropertyChanging();
            entity.EventForwardedLogEntryData = null;
        }
    }
}
