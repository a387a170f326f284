/*
 * Maps one row of ExceptionLogEntryTable for LINQ to SQL: an exception type and invoked method
 * keyed by EntryIndex, which is also a foreign key to one LogEntryData row. The ExceptionDetail
 * Guid links to BinaryData rows whose DataId equals it, held in BinaryDatas. This is the same link
 * that BinaryData follows back through its ExceptionLogEntryData association. The set's callbacks
 * set or clear each binary row's back reference, which also copies ExceptionDetail into that row's
 * DataId. Every write is wrapped in change notifications for a tracking DataContext.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
namespace SydaRio.FdtContainer.DbLogSinks.Database
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name="ExceptionLogEntryTable")]
    public class ExceptionLogEntryData : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared empty-name args for PropertyChanging, so the event carries no property name.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(String.Empty);

        private long _EntryIndex;

        private string _ExceptionType;

        /// <summary>
        /// BinaryData rows belong to this entry when their DataId equals this value. Setting it
        /// only rewrites this column and does not change the DataId of rows already in BinaryDatas.
        /// </summary>
        private System.Guid _ExceptionDetail;

        private string _InvokedMethod;

        private EntitySet<BinaryData> _BinaryDatas;

        private EntityRef<LogEntryData> _LogEntryData;

        public ExceptionLogEntryData()
        {
            // Adding to the set runs attach_BinaryDatas and removing runs detach_BinaryDatas, so
            // each binary row's reference and key follow its membership.
            this._BinaryDatas = new EntitySet<BinaryData>(new Action<BinaryData>(this.attach_BinaryDatas), new Action<BinaryData>(this.detach_BinaryDatas));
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
                    // A direct key change is refused once a parent is loaded or assigned, keeping
                    // the column and the reference in agreement.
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
        /// Declared not nullable in the mapping; the setter only compares and stores the value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ExceptionType", CanBeNull = false)]
        public string ExceptionType
        {
            get
            {
                return this._ExceptionType;
            }
            set
            {
                if ((this._ExceptionType != value))
                {
                    this.SendPropertyChanging();
                    this._ExceptionType = value;
                    this.SendPropertyChanged("ExceptionType");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ExceptionDetail")]
        public System.Guid ExceptionDetail
        {
            get
            {
                return this._ExceptionDetail;
            }
            set
            {
                if ((this._ExceptionDetail != value))
                {
                    this.SendPropertyChanging();
                    this._ExceptionDetail = value;
                    this.SendPropertyChanged("ExceptionDetail");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_InvokedMethod", CanBeNull = false)]
        public string InvokedMethod
        {
            get
            {
                return this._InvokedMethod;
            }
            set
            {
                if ((this._InvokedMethod != value))
                {
                    this.SendPropertyChanging();
                    this._InvokedMethod = value;
                    this.SendPropertyChanged("InvokedMethod");
                }
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "ExceptionLogEntryData_BinaryData", Storage = "_BinaryDatas", ThisKey = "ExceptionDetail", OtherKey = "DataId")]
        public EntitySet<BinaryData> BinaryDatas
        {
            get
            {
                return this._BinaryDatas;
            }
            set
            {
                // Assign replaces the contents, passing removed rows through detach and new rows
                // through attach.
                this._BinaryDatas.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "LogEntryData_ExceptionLogEntryData", Storage = "_LogEntryData", ThisKey = "EntryIndex", OtherKey = "EntryIndex", IsForeignKey = true)]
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
                // assignment always marks it assigned.
                if (((previousValue != value)
                            || (this._LogEntryData.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The own reference is cleared first, so if the old parent calls back into
                        // this setter, it finds null already assigned and does nothing.
                        this._LogEntryData.Entity = null;
                        previousValue.ExceptionLogEntryData = null;
                    }
                    this._LogEntryData.Entity = value;
                    if ((value != null))
                    {
                        value.ExceptionLogEntryData = this;
                        // The key is copied into the field without the EntryIndex check or event.
                        // Example: parent EntryIndex 9 gives 9; null later gives 0.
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
        
        private void attach_BinaryDatas(BinaryData entity)
        {
            // The change notice goes out first. Then the BinaryData setter links the row back and
            // copies ExceptionDetail into its DataId; for example, ExceptionDetail G sets DataId
            // G.
            this.SendPropertyChanging();
            entity.ExceptionLogEntryData = this;
        }
        
        private void detach_BinaryDatas(BinaryData entity)
        {
            // Clearing the back reference resets that row's DataId to Guid.Empty in the BinaryData
            // setter.
            this.SendPropertyChanging();
            entity.ExceptionLogEntryData = null;
        }
    }
}
