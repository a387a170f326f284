#pragma warning disable 1591

namespace SydaRio.FdtContainer.DbLogSinks.Database
{
	using System.Data.Linq.Mapping;
	using System.Data.Linq;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="LogEntryTable")]
	public class LogEntryData : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private long _EntryIndex;

        private uint _EntryId;
		
		private int _EntryType;
		
		private System.Nullable<long> _Timestamp;
		
		private System.Nullable<int> _ProcessId;
		
		private System.Nullable<int> _AppDomainId;
		
		private System.Nullable<int> _ThreadId;

        private string _ThreadName;

        private uint _InteractorId;

        private uint _RootInteractorId;
		
		private int _Level;
		
		private System.Data.Linq.EntityRef<BeginMethodLogEntryData> _BeginMethodLogEntries;
		
		private System.Data.Linq.EntityRef<EndMethodLogEntryData> _EndMethodLogEntries;
		
		private System.Data.Linq.EntityRef<EndPropertyGetLogEntryData> _EndPropertyGetLogEntries;
		
		private System.Data.Linq.EntityRef<BeginPropertySetLogEntryData> _BeginPropertySetLogEntries;
		
		private System.Data.Linq.EntityRef<BeginPropertyGetLogEntryData> _BeginPropertyGetLogEntryData;
		
		private System.Data.Linq.EntityRef<EndPropertySetLogEntryData> _EndPropertySetLogEntryData;

        private System.Data.Linq.EntityRef<LoadDtmLogEntryData> _LoadDtmLogEntryData;

        private System.Data.Linq.EntityRef<LoadDtmUiLogEntryData> _LoadDtmUiLogEntryData;

        private System.Data.Linq.EntityRef<EventInvokedLogEntryData> _EventInvokedLogEntryData;

        private System.Data.Linq.EntityRef<EventForwardedLogEntryData> _EventForwardedLogEntryData;

        private System.Data.Linq.EntityRef<ExceptionLogEntryData> _ExceptionLogEntryData;

        private System.Data.Linq.EntityRef<LoadDtmInformationLogEntryData> _LoadDtmInformationLogEntryData;

        private System.Data.Linq.EntityRef<BeginAsyncLogEntryData> _BeginAsyncLogEntryDatas;

        private System.Data.Linq.EntityRef<EndAsyncLogEntryData> _EndAsyncLogEntryDatas;

        private System.Data.Linq.EntityRef<LoadStaticFunctionLogEntryData> _LoadStaticFunctionLogEntryData;

		public LogEntryData()
		{
			this._BeginMethodLogEntries = default(EntityRef<BeginMethodLogEntryData>);
			this._EndMethodLogEntries = default(EntityRef<EndMethodLogEntryData>);
			this._EndPropertyGetLogEntries = default(EntityRef<EndPropertyGetLogEntryData>);
			this._BeginPropertySetLogEntries = default(EntityRef<BeginPropertySetLogEntryData>);
			this._BeginPropertyGetLogEntryData = default(EntityRef<BeginPropertyGetLogEntryData>);
			this._EndPropertySetLogEntryData = default(EntityRef<EndPropertySetLogEntryData>);
            this._LoadDtmLogEntryData = default(EntityRef<LoadDtmLogEntryData>);
            this._LoadDtmUiLogEntryData = default(EntityRef<LoadDtmUiLogEntryData>);
            this._EventInvokedLogEntryData = default(EntityRef<EventInvokedLogEntryData>);
            this._EventForwardedLogEntryData = default(EntityRef<EventForwardedLogEntryData>);
            this._ExceptionLogEntryData = default(EntityRef<ExceptionLogEntryData>);
            this._LoadDtmInformationLogEntryData = default(EntityRef<LoadDtmInformationLogEntryData>);
            this._BeginAsyncLogEntryDatas = default(EntityRef<BeginAsyncLogEntryData>);
            this._EndAsyncLogEntryDatas = default(EntityRef<EndAsyncLogEntryData>);
            this._LoadStaticFunctionLogEntryData = default(EntityRef<LoadStaticFunctionLogEntryData>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EntryIndex", AutoSync=AutoSync.OnInsert, IsPrimaryKey=true, IsDbGenerated=true)]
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
					this.SendPropertyChanging();
					this._EntryIndex = value;
					this.SendPropertyChanged("EntryIndex");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EntryId")]
        public uint EntryId
        {
            get
            {
                return this._EntryId;
            }
            set
            {
                if ((this._EntryId != value))
                {
                    this.SendPropertyChanging();
                    this._EntryId = value;
                    this.SendPropertyChanged("EntryId");
                }
            }
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EntryType")]
		public int EntryType
		{
			get
			{
				return this._EntryType;
			}
			set
			{
				if ((this._EntryType != value))
				{
					this.SendPropertyChanging();
					this._EntryType = value;
					this.SendPropertyChanged("EntryType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Timestamp")]
		public System.Nullable<long> Timestamp
		{
			get
			{
				return this._Timestamp;
			}
			set
			{
				if ((this._Timestamp != value))
				{
					this.SendPropertyChanging();
					this._Timestamp = value;
					this.SendPropertyChanged("Timestamp");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProcessId")]
		public System.Nullable<int> ProcessId
		{
			get
			{
				return this._ProcessId;
			}
			set
			{
				if ((this._ProcessId != value))
				{
					this.SendPropertyChanging();
					this._ProcessId = value;
					this.SendPropertyChanged("ProcessId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AppDomainId")]
		public System.Nullable<int> AppDomainId
		{
			get
			{
				return this._AppDomainId;
			}
			set
			{
				if ((this._AppDomainId != value))
				{
					this.SendPropertyChanging();
					this._AppDomainId = value;
					this.SendPropertyChanged("AppDomainId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ThreadId")]
		public System.Nullable<int> ThreadId
		{
			get
			{
				return this._ThreadId;
			}
			set
			{
				if ((this._ThreadId != value))
				{
					this.SendPropertyChanging();
					this._ThreadId = value;
					this.SendPropertyChanged("ThreadId");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ThreadName")]
        public string ThreadName
        {
            get
            {
                return this._ThreadName;
            }
            set
            {
                if ((this._ThreadName != value))
                {
                    this.SendPropertyChanging();
                    this._ThreadName = value;
                    this.SendPropertyChanged("ThreadName");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InteractorId")]
        public uint InteractorId
        {
            get
            {
                return this._InteractorId;
            }
            set
            {
                if ((this._InteractorId != value))
                {
                    this.SendPropertyChanging();
                    this._InteractorId = value;
                    this.SendPropertyChanged("InteractorId");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RootInteractorId")]
        public uint RootInteractorId
        {
            get
            {
                return this._RootInteractorId;
            }
            set
            {
                if ((this._RootInteractorId != value))
                {
                    this.SendPropertyChanging();
                    this._RootInteractorId = value;
                    this.SendPropertyChanged("RootInteractorId");
                }
            }
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Level")]
		public int Level
		{
			get
			{
				return this._Level;
			}
			set
			{
				if ((this._Level != value))
				{
					this.SendPropertyChanging();
					this._Level = value;
					this.SendPropertyChanged("Level");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LogEntryData_BeginMethodLogEntryData", Storage="_BeginMethodLogEntries", ThisKey="EntryIndex", OtherKey="EntryIndex", IsUnique=true, IsForeignKey=false)]
		public BeginMethodLogEntryData BeginMethodLogEntryData
		{
			get
			{
				return this._BeginMethodLogEntries.Entity;
			}
			set
			{
				BeginMethodLogEntryData previousValue = this._BeginMethodLogEntries.Entity;
				if (((previousValue != value) 
							|| (this._BeginMethodLogEntries.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._BeginMethodLogEntries.Entity = null;
						previousValue.LogEntryData = null;
					}
					this._BeginMethodLogEntries.Entity = value;
					if ((value != null))
					{
						value.LogEntryData = this;
					}
					this.SendPropertyChanged("BeginMethodLogEntryData");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LogEntryData_EndMethodLogEntryData", Storage="_EndMethodLogEntries", ThisKey="EntryIndex", OtherKey="EntryIndex", IsUnique=true, IsForeignKey=false)]
		public EndMethodLogEntryData EndMethodLogEntryData
		{
			get
			{
				return this._EndMethodLogEntries.Entity;
			}
			set
			{
				EndMethodLogEntryData previousValue = this._EndMethodLogEntries.Entity;
				if (((previousValue != value) 
							|| (this._EndMethodLogEntries.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._EndMethodLogEntries.Entity = null;
						previousValue.LogEntryData = null;
					}
					this._EndMethodLogEntries.Entity = value;
					if ((value != null))
					{
						value.LogEntryData = this;
					}
					this.SendPropertyChanged("EndMethodLogEntryData");
				}
			}
		}

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="LogEntryData_EndPropertyGetLogEntryData", Storage="_EndPropertyGetLogEntries", ThisKey="EntryIndex", OtherKey="EntryIndex", IsUnique=true, IsForeignKey=false)]
        public EndPropertyGetLogEntryData EndPropertyGetLogEntryData
        {
            get
            {
                return this._EndPropertyGetLogEntries.Entity;
            }
            set
            {
                EndPropertyGetLogEntryData previousValue = this._EndPropertyGetLogEntries.Entity;
                if (((previousValue != value) 
                            || (this._EndPropertyGetLogEntries.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._EndPropertyGetLogEntries.Entity = null;
                        previousValue.LogEntryData = null;
                    }
                    this._EndPropertyGetLogEntries.Entity = value;
                    if ((value != null))
                    {
                        value.LogEntryData = this;
                    }
                    this.SendPropertyChanged("EndPropertyGetLogEntryData");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="LogEntryData_BeginPropertySetLogEntryData", Storage="_BeginPropertySetLogEntries", ThisKey="EntryIndex", OtherKey="EntryIndex", IsUnique=true, IsForeignKey=false)]
        public BeginPropertySetLogEntryData BeginPropertySetLogEntryData
        {
            get
            {
                return this._BeginPropertySetLogEntries.Entity;
            }
            set
            {
                BeginPropertySetLogEntryData previousValue = this._BeginPropertySetLogEntries.Entity;
                if (((previousValue != value) 
                            || (this._BeginPropertySetLogEntries.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._BeginPropertySetLogEntries.Entity = null;
                        previousValue.LogEntryData = null;
                    }
                    this._BeginPropertySetLogEntries.Entity = value;
                    if ((value != null))
                    {
                        value.LogEntryData = this;
                    }
                    this.SendPropertyChanged("BeginPropertySetLogEntryData");
                }
            }
        }
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LogEntryData_BeginPropertyGetLogEntryData", Storage="_BeginPropertyGetLogEntryData", ThisKey="EntryIndex", OtherKey="EntryIndex", IsUnique=true, IsForeignKey=false)]
		public BeginPropertyGetLogEntryData BeginPropertyGetLogEntryData
		{
			get
			{
				return this._BeginPropertyGetLogEntryData.Entity;
			}
			set
			{
				BeginPropertyGetLogEntryData previousValue = this._BeginPropertyGetLogEntryData.Entity;
				if (((previousValue != value) 
							|| (this._BeginPropertyGetLogEntryData.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._BeginPropertyGetLogEntryData.Entity = null;
						previousValue.LogEntryData = null;
					}
					this._BeginPropertyGetLogEntryData.Entity = value;
					if ((value != null))
					{
						value.LogEntryData = this;
					}
					this.SendPropertyChanged("BeginPropertyGetLogEntryData");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LogEntryData_EndPropertySetLogEntryData", Storage="_EndPropertySetLogEntryData", ThisKey="EntryIndex", OtherKey="EntryIndex", IsUnique=true, IsForeignKey=false)]
		public EndPropertySetLogEntryData EndPropertySetLogEntryData
		{
			get
			{
				return this._EndPropertySetLogEntryData.Entity;
			}
			set
			{
				EndPropertySetLogEntryData previousValue = this._EndPropertySetLogEntryData.Entity;
				if (((previousValue != value) 
							|| (this._EndPropertySetLogEntryData.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._EndPropertySetLogEntryData.Entity = null;
						previousValue.LogEntryData = null;
					}
					this._EndPropertySetLogEntryData.Entity = value;
					if ((value != null))
					{
						value.LogEntryData = this;
					}
					this.SendPropertyChanged("EndPropertySetLogEntryData");
				}
			}
		}

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="LogEntryData_LoadDtmLogEntryData", Storage="_LoadDtmLogEntryData", ThisKey="EntryIndex", OtherKey="EntryIndex", IsUnique=true, IsForeignKey=false)]
        public LoadDtmLogEntryData LoadDtmLogEntryData
        {
            get
            {
                return this._LoadDtmLogEntryData.Entity;
            }
            set
            {
                LoadDtmLogEntryData previousValue = this._LoadDtmLogEntryData.Entity;
                if (((previousValue != value) 
                            || (this._LoadDtmLogEntryData.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._LoadDtmLogEntryData.Entity = null;
                        previousValue.LogEntryData = null;
                    }
                    this._LoadDtmLogEntryData.Entity = value;
                    if ((value != null))
                    {
                        value.LogEntryData = this;
                    }
                    this.SendPropertyChanged("LoadDtmLogEntryData");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="LogEntryData_LoadDtmUiLogEntryData", Storage="_LoadDtmUiLogEntryData", ThisKey="EntryIndex", OtherKey="EntryIndex", IsUnique=true, IsForeignKey=false)]
        public LoadDtmUiLogEntryData LoadDtmUiLogEntryData
        {
            get
            {
                return this._LoadDtmUiLogEntryData.Entity;
            }
            set
            {
                LoadDtmUiLogEntryData previousValue = this._LoadDtmUiLogEntryData.Entity;
                if (((previousValue != value) 
                            || (this._LoadDtmUiLogEntryData.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._LoadDtmUiLogEntryData.Entity = null;
                        previousValue.LogEntryData = null;
                    }
                    this._LoadDtmUiLogEntryData.Entity = value;
                    if ((value != null))
                    {
                        value.LogEntryData = this;
                    }
                    this.SendPropertyChanged("LoadDtmUiLogEntryData");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="LogEntryData_EventInvokedLogEntryData", Storage="_EventInvokedLogEntryData", ThisKey="EntryIndex", OtherKey="EntryIndex", IsUnique=true, IsForeignKey=false)]
        public EventInvokedLogEntryData EventInvokedLogEntryData
        {
            get
            {
                return this._EventInvokedLogEntryData.Entity;
            }
            set
            {
                EventInvokedLogEntryData previousValue = this._EventInvokedLogEntryData.Entity;
                if (((previousValue != value) 
                            || (this._EventInvokedLogEntryData.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._EventInvokedLogEntryData.Entity = null;
                        previousValue.LogEntryData = null;
                    }
                    this._EventInvokedLogEntryData.Entity = value;
                    if ((value != null))
                    {
                        value.LogEntryData = this;
                    }
                    this.SendPropertyChanged("EventInvokedLogEntryData");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="LogEntryData_EventForwardedLogEntryData", Storage="_EventForwardedLogEntryData", ThisKey="EntryIndex", OtherKey="EntryIndex", IsUnique=true, IsForeignKey=false)]
        public EventForwardedLogEntryData EventForwardedLogEntryData
        {
            get
            {
                return this._EventForwardedLogEntryData.Entity;
            }
            set
            {
                EventForwardedLogEntryData previousValue = this._EventForwardedLogEntryData.Entity;
                if (((previousValue != value) 
                            || (this._EventForwardedLogEntryData.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._EventForwardedLogEntryData.Entity = null;
                        previousValue.LogEntryData = null;
                    }
                    this._EventForwardedLogEntryData.Entity = value;
                    if ((value != null))
                    {
                        value.LogEntryData = this;
                    }
                    this.SendPropertyChanged("EventForwardedLogEntryData");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="LogEntryData_ExceptionLogEntryData", Storage="_ExceptionLogEntryData", ThisKey="EntryIndex", OtherKey="EntryIndex", IsUnique=true, IsForeignKey=false)]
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
                        previousValue.LogEntryData = null;
                    }
                    this._ExceptionLogEntryData.Entity = value;
                    if ((value != null))
                    {
                        value.LogEntryData = this;
                    }
                    this.SendPropertyChanged("ExceptionLogEntryData");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="LogEntryData_LoadDtmInformationLogEntryData", Storage="_LoadDtmInformationLogEntryData", ThisKey="EntryIndex", OtherKey="EntryIndex", IsUnique=true, IsForeignKey=false)]
        public LoadDtmInformationLogEntryData LoadDtmInformationLogEntryData
        {
            get
            {
                return this._LoadDtmInformationLogEntryData.Entity;
            }
            set
            {
                LoadDtmInformationLogEntryData previousValue = this._LoadDtmInformationLogEntryData.Entity;
                if (((previousValue != value) 
                            || (this._LoadDtmInformationLogEntryData.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._LoadDtmInformationLogEntryData.Entity = null;
                        previousValue.LogEntryData = null;
                    }
                    this._LoadDtmInformationLogEntryData.Entity = value;
                    if ((value != null))
                    {
                        value.LogEntryData = this;
                    }
                    this.SendPropertyChanged("LoadDtmInformationLogEntryData");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="LogEntryData_BeginAsyncLogEntryData", Storage="_BeginAsyncLogEntryDatas", ThisKey="EntryIndex", OtherKey="EntryIndex", IsUnique=true, IsForeignKey=false)]
        public BeginAsyncLogEntryData BeginAsyncLogEntryData
        {
            get
            {
                return this._BeginAsyncLogEntryDatas.Entity;
            }
            set
            {
                BeginAsyncLogEntryData previousValue = this._BeginAsyncLogEntryDatas.Entity;
                if (((previousValue != value) 
                            || (this._BeginAsyncLogEntryDatas.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._BeginAsyncLogEntryDatas.Entity = null;
                        previousValue.LogEntryData = null;
                    }
                    this._BeginAsyncLogEntryDatas.Entity = value;
                    if ((value != null))
                    {
                        value.LogEntryData = this;
                    }
                    this.SendPropertyChanged("BeginAsyncLogEntryData");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="LogEntryData_EndAsyncLogEntryData", Storage="_EndAsyncLogEntryDatas", ThisKey="EntryIndex", OtherKey="EntryIndex", IsUnique=true, IsForeignKey=false)]
        public EndAsyncLogEntryData EndAsyncLogEntryData
        {
            get
            {
                return this._EndAsyncLogEntryDatas.Entity;
            }
            set
            {
                EndAsyncLogEntryData previousValue = this._EndAsyncLogEntryDatas.Entity;
                if (((previousValue != value) 
                            || (this._EndAsyncLogEntryDatas.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._EndAsyncLogEntryDatas.Entity = null;
                        previousValue.LogEntryData = null;
                    }
                    this._EndAsyncLogEntryDatas.Entity = value;
                    if ((value != null))
                    {
                        value.LogEntryData = this;
                    }
                    this.SendPropertyChanged("EndAsyncLogEntryData");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="LogEntryData_LoadStaticFunctionLogEntryData", Storage="_LoadStaticFunctionLogEntryData", ThisKey="EntryIndex", OtherKey="EntryIndex", IsUnique=true, IsForeignKey=false)]
        public LoadStaticFunctionLogEntryData LoadStaticFunctionLogEntryData
        {
            get
            {
                return this._LoadStaticFunctionLogEntryData.Entity;
            }
            set
            {
                LoadStaticFunctionLogEntryData previousValue = this._LoadStaticFunctionLogEntryData.Entity;
                if (((previousValue != value) 
                            || (this._LoadStaticFunctionLogEntryData.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._LoadStaticFunctionLogEntryData.Entity = null;
                        previousValue.LogEntryData = null;
                    }
                    this._LoadStaticFunctionLogEntryData.Entity = value;
                    if ((value != null))
                    {
                        value.LogEntryData = this;
                    }
                    this.SendPropertyChanged("LoadStaticFunctionLogEntryData");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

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
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="BeginMethodLogEntryTable")]
	public class BeginMethodLogEntryData : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _EntryIndex;
		
		private string _MethodName;
		
		private System.Guid _Parameters;

        private EntitySet<ParameterData> _ParameterDatas;

        private EntityRef<LogEntryData> _LogEntry;

        public BeginMethodLogEntryData()
		{
            this._ParameterDatas = new EntitySet<ParameterData>(new Action<ParameterData>(this.attach_ParameterDatas), new Action<ParameterData>(this.detach_ParameterDatas));
			this._LogEntry = default(EntityRef<LogEntryData>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EntryIndex", IsPrimaryKey=true)]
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
					if (this._LogEntry.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._EntryIndex = value;
					this.SendPropertyChanged("EntryIndex");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MethodName", CanBeNull=false)]
		public string MethodName
		{
			get
			{
				return this._MethodName;
			}
			set
			{
				if ((this._MethodName != value))
				{
					this.SendPropertyChanging();
					this._MethodName = value;
					this.SendPropertyChanged("MethodName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Parameters")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="BeginMethodLogEntryData_ParameterData", Storage="_ParameterDatas", ThisKey="Parameters", OtherKey="ParameterId")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
        public EntitySet<ParameterData> ParameterDatas
		{
			get
			{
				return this._ParameterDatas;
			}
			set
			{
				this._ParameterDatas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LogEntryData_BeginMethodLogEntryData", Storage="_LogEntry", ThisKey="EntryIndex", OtherKey="EntryIndex", IsForeignKey=true)]
		public LogEntryData LogEntryData
		{
			get
			{
				return this._LogEntry.Entity;
			}
			set
			{
				LogEntryData previousValue = this._LogEntry.Entity;
				if (((previousValue != value) 
							|| (this._LogEntry.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._LogEntry.Entity = null;
						previousValue.BeginMethodLogEntryData = null;
					}
					this._LogEntry.Entity = value;
					if ((value != null))
					{
						value.BeginMethodLogEntryData = this;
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
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;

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
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_ParameterDatas(ParameterData entity)
		{
			this.SendPropertyChanging();
			entity.BeginMethodLogEntryData = this;
		}
		
		private void detach_ParameterDatas(ParameterData entity)
		{
			this.SendPropertyChanging();
			entity.BeginMethodLogEntryData = null;
		}
	}
}
#pragma warning restore 1591
