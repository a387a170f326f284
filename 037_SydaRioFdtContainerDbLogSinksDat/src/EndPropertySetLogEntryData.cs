/*
 * Maps one row of EndPropertySetLogEntryTable for LINQ to SQL. The row holds only EntryIndex,
 * which is both its primary key and a foreign key to a single LogEntryData row. The LogEntryData
 * setter links both sides of that one-to-one association and copies the parent's EntryIndex, after
 * which EntryIndex can change only through the association. Change notifications around each write
 * let a tracking DataContext record edits.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
namespace SydaRio.FdtContainer.DbLogSinks.Database
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name="EndPropertySetLogEntryTable")]
    public class EndPropertySetLogEntryData : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Reused for every PropertyChanging raise, so the event carries an empty property name.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(String.Empty);

        private long _EntryIndex;

        /// <summary>
        /// Starts unloaded. Its HasLoadedOrAssignedValue flag decides whether EntryIndex may still
        /// be set directly.
        /// </summary>
        private EntityRef<LogEntryData> _LogEntryData;

        public EndPropertySetLogEntryData()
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
                    // Once a parent is loaded or assigned, a direct key change would contradict
                    // the reference, so it throws; reassign LogEntryData instead.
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "LogEntryData_EndPropertySetLogEntryData", Storage = "_LogEntryData", ThisKey = "EntryIndex", OtherKey = "EntryIndex", IsForeignKey = true)]
        public LogEntryData LogEntryData
        {
            get
            {
                return this._LogEntryData.Entity;
            }
            set
            {
                LogEntryData previousValue = this._LogEntryData.Entity;
                // The body also runs for an unloaded reference given the same value, so a first
                // assignment always marks it assigned and writes the key.
                if (((previousValue != value)
                            || (this._LogEntryData.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The own reference is cleared first, so if the old parent's setter calls
                        // back here, it finds null already assigned and stops.
                        this._LogEntryData.Entity = null;
                        previousValue.EndPropertySetLogEntryData = null;
                    }
                    this._LogEntryData.Entity = value;
                    if ((value != null))
                    {
                        value.EndPropertySetLogEntryData = this;
                        // The key is copied straight into the field, skipping the EntryIndex
                        // setter's check and its change event. Example: parent EntryIndex 7 gives
                        // this row EntryIndex 7.
                        this._EntryIndex = value.EntryIndex;
                    }
                    else
                    {
                        // With no parent, the key falls back to 0.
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
