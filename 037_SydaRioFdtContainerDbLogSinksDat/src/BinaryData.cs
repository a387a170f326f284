/*
 * Maps a BinaryData row for LINQ to SQL: a VarBinary(8000) value identified by the composite key
 * DataId plus Index. DataId also serves as the foreign key for two associations. One goes to
 * ParameterData through its DataId, the other to ExceptionLogEntryData through its
 * ExceptionDetail. Each association setter keeps the parent's BinaryDatas collection and this
 * row's DataId in step. Setters raise PropertyChanging before a real change and PropertyChanged
 * after it, so a tracking DataContext records edits.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
namespace SydaRio.FdtContainer.DbLogSinks.Database
{
    [global::System.Data.Linq.Mapping.TableAttribute()]
    public class BinaryData : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// The shared empty-name args are reused for every PropertyChanging raise, so listeners
        /// learn that something changes but not which property.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(String.Empty);

        private System.Guid _DataId;

        private int _Index;

        private System.Data.Linq.Binary _Data;

        /// <summary>
        /// Backs the ParameterData property even though the names differ. The mapping attributes
        /// refer to storage fields by text in Storage, so renaming a field means updating those
        /// strings too.
        /// </summary>
        private EntityRef<ParameterData> _VariableParameter;

        private EntityRef<ExceptionLogEntryData> _ExceptionLogEntryData;

        public BinaryData()
        {
            this._VariableParameter = default(EntityRef<ParameterData>);
            this._ExceptionLogEntryData = default(EntityRef<ExceptionLogEntryData>);
        }

        /// <summary>
        /// DataId and Index together form the primary key, so several rows can share one DataId and
        /// differ only by Index.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DataId", IsPrimaryKey = true)]
        public System.Guid DataId
        {
            get
            {
                return this._DataId;
            }
            set
            {
                if ((this._DataId != value))
                {
                    // DataId is the key that both associations read, so it is refused once either
                    // one holds a reference; change it by assigning an association instead.
                    if (this._VariableParameter.HasLoadedOrAssignedValue || this._ExceptionLogEntryData.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._DataId = value;
                    this.SendPropertyChanged("DataId");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Index", IsPrimaryKey = true)]
        public int Index
        {
            get
            {
                return this._Index;
            }
            set
            {
                if ((this._Index != value))
                {
                    this.SendPropertyChanging();
                    this._Index = value;
                    this.SendPropertyChanged("Index");
                }
            }
        }

        /// <summary>
        /// CanBeNull is true, so a null Data is a valid stored value and passes through the setter
        /// like any other.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Data", DbType = "VarBinary(8000)", CanBeNull = true)]
        public System.Data.Linq.Binary Data
        {
            get
            {
                return this._Data;
            }
            set
            {
                if ((this._Data != value))
                {
                    this.SendPropertyChanging();
                    this._Data = value;
                    this.SendPropertyChanged("Data");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "ParameterData_BinaryData", Storage = "_VariableParameter", ThisKey = "DataId", OtherKey = "DataId", IsForeignKey = true)]
        public ParameterData ParameterData
        {
            get
            {
                return this._VariableParameter.Entity;
            }
            set
            {
                ParameterData previousValue = this._VariableParameter.Entity;
                // The body also runs when the same parent goes to a reference that was never
                // loaded, so the first assignment always marks it assigned and copies the key.
                if (((previousValue != value)
                            || (this._VariableParameter.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The own reference is cleared before the old parent's collection is
                        // changed, so if that collection's removal callback writes back into this
                        // setter, it sees null already assigned and returns.
                        this._VariableParameter.Entity = null;
                        previousValue.BinaryDatas.Remove(this);
                    }
                    this._VariableParameter.Entity = value;
                    if ((value != null))
                    {
                        // The row joins the new parent's collection, then takes its key. Example:
                        // a parent with DataId G gives this row DataId G, and Index keeps its
                        // value.
                        value.BinaryDatas.Add(this);
                        this._DataId = value.DataId;
                    }
                    else
                    {
                        // Both associations write the same _DataId field. Whichever association
                        // was assigned last, or cleared to Guid.Empty, decides the stored key.
                        this._DataId = default(System.Guid);
                    }
                    this.SendPropertyChanged("ParameterData");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "ExceptionLogEntryData_BinaryData", Storage = "_ExceptionLogEntryData", ThisKey = "DataId", OtherKey = "ExceptionDetail", IsForeignKey = true)]
        public ExceptionLogEntryData ExceptionLogEntryData
        {
            get
            {
                return this._ExceptionLogEntryData.Entity;
            }
            set
            {
                ExceptionLogEntryData previousValue = this._ExceptionLogEntryData.Entity;
                if (((previousValue != value)
                            || (this._ExceptionLogEntryData.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._ExceptionLogEntryData.Entity = null;
                        previousValue.BinaryDatas.Remove(this);
                    }
                    this._ExceptionLogEntryData.Entity = value;
                    if ((value != null))
                    {
                        value.BinaryDatas.Add(this);
                        // Here the key comes from the parent's ExceptionDetail, matching OtherKey
                        // in the mapping. Example: an exception entry with ExceptionDetail G sets
                        // this row's DataId to G.
                        this._DataId = value.ExceptionDetail;
                    }
                    else
                    {
                        this._DataId = default(System.Guid);
                    }
                    this.SendPropertyChanged("ExceptionLogEntryData");
                }
            }
        }

        public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Called before every field write. With no subscribers it does nothing.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        /// <summary>
        /// Unlike the changing event, a new args object naming the changed property is built on
        /// each raise.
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
