/*
 * Maps one row of LoadDtmLogEntryTable for LINQ to SQL: an assembly name and class name keyed by
 * EntryIndex, which is also a foreign key to one LogEntryData row. The LogEntryData setter links
 * both sides of that one-to-one association and copies the parent's EntryIndex. After that,
 * EntryIndex can change only through the association. Each setter raises PropertyChanging before a
 * real change and PropertyChanged after it, so a tracking DataContext records edits.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
namespace SydaRio.FdtContainer.DbLogSinks.Database
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name="LoadDtmLogEntryTable")]
    public class LoadDtmLogEntryData : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Reused for every PropertyChanging raise, so listeners are not told which property is
        /// changing.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(String.Empty);

        private long _EntryIndex;

        private string _AssemblyName;

        private string _ClassName;

        /// <summary>
        /// Starts unloaded. Its HasLoadedOrAssignedValue flag decides whether EntryIndex may still
        /// be set directly.
        /// </summary>
        private EntityRef<LogEntryData> _LogEntryData;

        public LoadDtmLogEntryData()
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
                    // A direct key change is refused once a parent is loaded or assigned, because
                    // the column would then disagree with the reference; reassign LogEntryData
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

        /// <summary>
        /// Both name columns are declared not nullable in the mapping; their setters only compare
        /// and store.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_AssemblyName", CanBeNull = false)]
        public string AssemblyName
        {
            get
            {
                return this._AssemblyName;
            }
            set
            {
                if ((this._AssemblyName != value))
                {
                    this.SendPropertyChanging();
                    this._AssemblyName = value;
                    this.SendPropertyChanged("AssemblyName");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ClassName", CanBeNull = false)]
        public string ClassName
        {
            get
            {
                return this._ClassName;
            }
            set
            {
                if ((this._ClassName != value))
                {
                    this.SendPropertyChanging();
                    this._ClassName = value;
                    this.SendPropertyChanged("ClassName");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "LogEntryData_LoadDtmLogEntryData", Storage = "_LogEntryData", ThisKey = "EntryIndex", OtherKey = "EntryIndex", IsForeignKey = true)]
        public LogEntryData LogEntryData
        {
            get
            {
                return this._LogEntryData.Entity;
            }
            set
            {
                LogEntryData previousValue = this._LogEntryData.Entity;
                // The body also runs when an unloaded reference receives the same value, so the
                // first assignment always marks it assigned and writes the key.
                if (((previousValue != value)
                            || (this._LogEntryData.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The own reference is cleared before the old parent is told, so a call
                        // back into this setter sees null already assigned and returns.
                        this._LogEntryData.Entity = null;
                        previousValue.LoadDtmLogEntryData = null;
                    }
                    this._LogEntryData.Entity = value;
                    if ((value != null))
                    {
                        value.LoadDtmLogEntryData = this;
                        // The key goes straight into the field, bypassing the EntryIndex setter's
                        // exception and change event. Example: a parent with EntryIndex 120 gives
                        // this row 120.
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
        
        /// <summary>
        /// A new args object naming the changed property is built on each raise, unlike the shared
        /// changing args.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
