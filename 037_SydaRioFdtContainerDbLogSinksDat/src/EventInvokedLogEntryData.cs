/*
 * Maps one row of EventInvokedLogEntryTable for LINQ to SQL: an event name keyed by EntryIndex,
 * which is also a foreign key to one LogEntryData row. The Parameters Guid links to any number of
 * ParameterData rows whose ParameterId equals it, held in ParameterDatas. The set's attach and
 * detach callbacks set or clear each parameter's back reference to this entry. The LogEntryData
 * setter keeps the one-to-one link and EntryIndex in step, and every write is wrapped in change
 * notifications for a tracking DataContext.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
namespace SydaRio.FdtContainer.DbLogSinks.Database
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name="EventInvokedLogEntryTable")]
    public class EventInvokedLogEntryData : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Reused for every PropertyChanging raise, so the event names no property.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(String.Empty);

        private long _EntryIndex;

        private string _EventName;

        /// <summary>
        /// ParameterData rows join this entry where their ParameterId equals this value. Changing
        /// it only rewrites this column and does not re-key rows already in ParameterDatas.
        /// </summary>
        private System.Guid _Parameters;

        private EntitySet<ParameterData> _ParameterDatas;

        private EntityRef<LogEntryData> _LogEntryData;

        public EventInvokedLogEntryData()
        {
            // Adding to the set runs attach_ParameterDatas and removing runs
            // detach_ParameterDatas, so a parameter's back reference always follows its
            // membership.
            this._ParameterDatas = new EntitySet<ParameterData>(new Action<ParameterData>(this.attach_ParameterDatas), new Action<ParameterData>(this.detach_ParameterDatas));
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
                    // Refused once a parent is loaded or assigned, because the key would then
                    // disagree with the reference; reassign LogEntryData instead.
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

        /// <summary>
        /// The mapping marks the column as not nullable; the setter itself only compares and
        /// stores.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_EventName", CanBeNull = false)]
        public string EventName
        {
            get
            {
                return this._EventName;
            }
            set
            {
                if ((this._EventName != value))
                {
                    this.SendPropertyChanging();
                    this._EventName = value;
                    this.SendPropertyChanged("EventName");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Parameters")]
        public System.Guid Parameters
        {
            get
            {
                return this._Parameters;
            }
            set
            {
                if ((this._Parameters != value))
                {
                    this.SendPropertyChanging();
                    this._Parameters = value;
                    this.SendPropertyChanged("Parameters");
                }
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "EventInvokedLogEntryData_ParameterData", Storage = "_ParameterDatas", ThisKey = "Parameters", OtherKey = "ParameterId")]
        public EntitySet<ParameterData> ParameterDatas
        {
            get
            {
                return this._ParameterDatas;
            }
            set
            {
                // Assign replaces the contents, sending each removed parameter through detach and
                // each new one through attach.
                this._ParameterDatas.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "LogEntryData_EventInvokedLogEntryData", Storage = "_LogEntryData", ThisKey = "EntryIndex", OtherKey = "EntryIndex", IsForeignKey = true)]
        public LogEntryData LogEntryData
        {
            get
            {
                return this._LogEntryData.Entity;
            }
            set
            {
                LogEntryData previousValue = this._LogEntryData.Entity;
                // The body also runs for an unloaded reference given the same value, so the first
                // assignment marks it assigned and copies the key.
                if (((previousValue != value)
                            || (this._LogEntryData.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The own reference is cleared before the old parent hears of it, so a
                        // call back into this setter finds null already assigned and stops.
                        this._LogEntryData.Entity = null;
                        previousValue.EventInvokedLogEntryData = null;
                    }
                    this._LogEntryData.Entity = value;
                    if ((value != null))
                    {
                        value.EventInvokedLogEntryData = this;
                        // The key is written to the field directly, skipping the EntryIndex
                        // setter's exception and event. Example: parent EntryIndex 3 gives 3; null
                        // afterwards gives 0.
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
        
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        private void attach_ParameterDatas(ParameterData entity)
        {
            // Raised before the child is re-pointed, so the tracker records that this entry's
            // association changes.
            this.SendPropertyChanging();
            entity.EventInvokedLogEntryData = this;
        }
        
        private void detach_ParameterDatas(ParameterData entity)
        {
            this.SendPropertyChanging();
            entity.EventInvokedLogEntryData = null;
        }
    }
}
