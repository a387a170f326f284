/*
 * Maps one row of BeginPropertyGetLogEntryTable for LINQ to SQL: a property name keyed by
 * EntryIndex, which is also a foreign key to one LogEntryData row. Every setter raises
 * PropertyChanging before a real change and PropertyChanged after it, so a change-tracking
 * DataContext can record edits. The EntryIndex column and the LogEntryData reference must agree.
 * Assigning LogEntryData copies the parent's EntryIndex, and once the reference is loaded or
 * assigned, EntryIndex can no longer be set directly.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
namespace SydaRio.FdtContainer.DbLogSinks.Database
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name="BeginPropertyGetLogEntryTable")]
    public class BeginPropertyGetLogEntryData : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared args object with an empty property name is reused for every PropertyChanging
        /// raise, so no allocation happens per change, but listeners are not told which property is
        /// about to change.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(String.Empty);

        private long _EntryIndex;

        private string _PropertyName;

        /// <summary>
        /// Starts unloaded. HasLoadedOrAssignedValue turns true when the DataContext loads the
        /// parent or the LogEntryData setter assigns one, and that flag gates the EntryIndex setter
        /// below.
        /// </summary>
        private EntityRef<LogEntryData> _LogEntryData;

        public BeginPropertyGetLogEntryData()
        {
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
                    // Changing the key while a parent is attached would make the column disagree
                    // with the reference, so it is refused; assign a different LogEntryData
                    // instead.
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_PropertyName", CanBeNull = false)]
        public string PropertyName
        {
            get
            {
                return this._PropertyName;
            }
            set
            {
                if ((this._PropertyName != value))
                {
                    this.SendPropertyChanging();
                    this._PropertyName = value;
                    this.SendPropertyChanged("PropertyName");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "LogEntryData_BeginPropertyGetLogEntryData", Storage = "_LogEntryData", ThisKey = "EntryIndex", OtherKey = "EntryIndex", IsForeignKey = true)]
        public LogEntryData LogEntryData
        {
            get
            {
                return this._LogEntryData.Entity;
            }
            set
            {
                LogEntryData previousValue = this._LogEntryData.Entity;
                // The body also runs when the same value goes to a reference that was never
                // loaded, so a first assignment always marks the reference as assigned and copies
                // the key.
                if (((previousValue != value)
                            || (this._LogEntryData.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The own reference is cleared before the old parent is told, so a call
                        // back into this setter from that side finds null already assigned and
                        // does nothing.
                        this._LogEntryData.Entity = null;
                        previousValue.BeginPropertyGetLogEntryData = null;
                    }
                    this._LogEntryData.Entity = value;
                    if ((value != null))
                    {
                        value.BeginPropertyGetLogEntryData = this;
                        // The key is written straight to the field, bypassing the EntryIndex
                        // setter and its exception, and no separate EntryIndex change event is
                        // raised. Example: a parent with EntryIndex 42 gives this row EntryIndex
                        // 42, and assigning null afterwards resets it to 0.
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
    }
}
