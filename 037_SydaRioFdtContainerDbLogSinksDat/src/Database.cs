/*
 * Maps log records to LINQ to SQL tables, so that each class is one table and each property marked
 * with Column is one column. Every setter raises PropertyChanging before it writes a field and
 * PropertyChanged after it, which lets a DataContext track the change. Association setters keep
 * both ends of a link in step: they detach the old partner, attach the new one and copy its key
 * into this object's key field. Because a key setter throws once its association has been loaded
 * or assigned, set the key first or set only the association.
 */
namespace SydaRio.FdtContainer.DbLogSinks.Database
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;

	#endregion

	/// <summary>
	/// One row per item, linked to an EventForwardedLogEntryData whose EventHandlers value equals
	/// this row's MethodInfoId.
	/// </summary>
	[Table(Name="MethodInfoTable")]
	public class MethodInfoData : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// A single shared instance with an empty name is sent for every PropertyChanging event, so
		/// subscribers can't tell from it which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private System.Guid _MethodInfoId;

		private int _Index;

		private string _Info;

		/// <summary>
		/// Holds the linked parent and records whether it has been loaded or assigned, which the
		/// MethodInfoId setter checks before it lets the key change.
		/// </summary>
		private EntityRef<EventForwardedLogEntryData> _EventForwardedLogEntryData;

		public MethodInfoData()
		{
			// Starts with no loaded or assigned parent, so MethodInfoId can still be set freely
			// until the association is used.
			this._EventForwardedLogEntryData = default(EntityRef<EventForwardedLogEntryData>);
		}

		[Column(Storage="_MethodInfoId", IsPrimaryKey=true)]
		public System.Guid MethodInfoId
		{
			get
			{
				return this._MethodInfoId;
			}
			set
			{
				// Setting the current value again is a no-op and raises no events.
				if ((this._MethodInfoId != value))
				{
					// Once a parent is linked, the key mirrors that parent's EventHandlers, so a
					// direct change would split the key from the link; to move the row, assign
					// EventForwardedLogEntryData instead.
					if (this._EventForwardedLogEntryData.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}

					this.SendPropertyChanging();
					this._MethodInfoId = value;
					this.SendPropertyChanged("MethodInfoId");
				}
			}
		}

		/// <summary>
		/// MethodInfoId and Index together form the primary key, so many rows can share one
		/// MethodInfoId as long as each has a different Index, for example (g, 0) and (g, 1).
		/// </summary>
		[Column(Storage="_Index", IsPrimaryKey=true)]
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
		/// The mapping rejects null, but the setter does not check for it, so a null only fails
		/// when the row is written.
		/// </summary>
		[Column(Storage="_Info", CanBeNull=false)]
		public string Info
		{
			get
			{
				return this._Info;
			}
			set
			{
				// String != compares contents, so assigning an equal string raises no events.
				if ((this._Info != value))
				{
					this.SendPropertyChanging();
					this._Info = value;
					this.SendPropertyChanged("Info");
				}
			}
		}

		[Association(Name="EventForwardedLogEntryData_MethodInfoData", Storage="_EventForwardedLogEntryData", ThisKey="MethodInfoId", OtherKey="EventHandlers", IsForeignKey=true)]
		public EventForwardedLogEntryData EventForwardedLogEntryData
		{
			get
			{
				return this._EventForwardedLogEntryData.Entity;
			}
			set
			{
				EventForwardedLogEntryData previousValue = this._EventForwardedLogEntryData.Entity;
				// The body also runs when the stored value already equals the new one but the
				// reference was never loaded or assigned, so even a first assignment of null marks
				// it as assigned and resets the key.
				if (((previousValue != value) 
							|| (this._EventForwardedLogEntryData.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the old parent's collection is touched,
						// so this row no longer points at that parent while it is removed from it.
						this._EventForwardedLogEntryData.Entity = null;
						previousValue.MethodInfoDatas.Remove(this);
					}
					this._EventForwardedLogEntryData.Entity = value;
					if ((value != null))
					{
						value.MethodInfoDatas.Add(this);
						// The field is written directly because the MethodInfoId setter would now
						// throw: the reference was just assigned. PropertyChanged is raised for
						// the association only, not for MethodInfoId.
						this._MethodInfoId = value.EventHandlers;
					}
					else
					{
						// After unlinking, the key falls back to Guid.Empty rather than keeping
						// the old parent's value.
						this._MethodInfoId = default(System.Guid);
					}
					this.SendPropertyChanged("EventForwardedLogEntryData");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Called before every field write so a tracker can take a snapshot of the old values.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// A new args object is built on each call because it carries the property name, unlike the
		/// shared changing args.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <summary>
	/// Holds one detail row per LogEntryData, sharing its EntryIndex as both primary key and
	/// foreign key.
	/// </summary>
	[Table(Name="LoadDtmInformationLogEntryTable")]
	public class LoadDtmInformationLogEntryData : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private long _EntryIndex;

		private string _AssemblyName;

		private string _ClassName;

		private EntityRef<LogEntryData> _LogEntryData;

		public LoadDtmInformationLogEntryData()
		{
			this._LogEntryData = default(EntityRef<LogEntryData>);
		}

		[Column(Storage="_EntryIndex", IsPrimaryKey=true)]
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
					// When LogEntryData has been set or loaded, EntryIndex must come from it, so a
					// direct change throws.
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

		[Column(Storage="_AssemblyName", CanBeNull=false)]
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

		[Column(Storage="_ClassName", CanBeNull=false)]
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

		[Association(Name="LogEntryData_LoadDtmInformationLogEntryData", Storage="_LogEntryData", ThisKey="EntryIndex", OtherKey="EntryIndex", IsForeignKey=true)]
		public LogEntryData LogEntryData
		{
			get
			{
				return this._LogEntryData.Entity;
			}
			set
			{
				// Same guard as the other association setters: it skips the work only when the
				// same parent is set again after the reference was already loaded or assigned.
				LogEntryData previousValue = this._LogEntryData.Entity;
				if (((previousValue != value) 
							|| (this._LogEntryData.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._LogEntryData.Entity = null;
						// The link is one-to-one, so the old LogEntryData has its back reference
						// cleared rather than removed from a collection.
						previousValue.LoadDtmInformationLogEntryData = null;
					}
					this._LogEntryData.Entity = value;
					if ((value != null))
					{
						value.LoadDtmInformationLogEntryData = this;
						// For example, linking a LogEntryData whose EntryIndex is 42 sets this key
						// to 42; the field is written directly because the EntryIndex setter would
						// throw now that the reference is assigned.
						this._EntryIndex = value.EntryIndex;
					}
					else
					{
						// Unlinking resets the key to 0.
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
	}

	/// <summary>
	/// Pairs each log entry with a method name, the Guid of its parameter rows and two numeric
	/// async fields.
	/// </summary>
	[Table(Name="BeginAsyncLogEntryTable")]
	public class BeginAsyncLogEntryData : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private long _EntryIndex;

		private string _MethodName;

		/// <summary>
		/// Not a primary key; every ParameterData whose ParameterId equals this value belongs to
		/// the ParameterDatas set below.
		/// </summary>
		private System.Guid _Parameters;

		private int _AsyncType;

		private uint _AsyncEntryId;

		private EntitySet<ParameterData> _ParameterDatas;

		private EntityRef<LogEntryData> _LogEntryData;

		public BeginAsyncLogEntryData()
		{
			// The set calls attach_ParameterDatas when an item is added and detach_ParameterDatas
			// when one is removed, so each parameter's back reference follows membership of the
			// set.
			this._ParameterDatas = new EntitySet<ParameterData>(new Action<ParameterData>(this.attach_ParameterDatas), new Action<ParameterData>(this.detach_ParameterDatas));
			this._LogEntryData = default(EntityRef<LogEntryData>);
		}

		[Column(Storage="_EntryIndex", IsPrimaryKey=true)]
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
					// Blocks a key change once LogEntryData has been loaded or assigned, as in the
					// other entry classes.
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

		[Column(Storage="_MethodName", CanBeNull=false)]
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

		[Column(Storage="_Parameters")]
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

		[Column(Storage="_AsyncType")]
		public int AsyncType
		{
			get
			{
				return this._AsyncType;
			}
			set
			{
				if ((this._AsyncType != value))
				{
					this.SendPropertyChanging();
					this._AsyncType = value;
					this.SendPropertyChanged("AsyncType");
				}
			}
		}

		[Column(Storage="_AsyncEntryId")]
		public uint AsyncEntryId
		{
			get
			{
				return this._AsyncEntryId;
			}
			set
			{
				if ((this._AsyncEntryId != value))
				{
					this.SendPropertyChanging();
					this._AsyncEntryId = value;
					this.SendPropertyChanged("AsyncEntryId");
				}
			}
		}

		/// <summary>
		/// A one-to-many link from Parameters to ParameterId; unlike the other associations it is
		/// not marked as a foreign key on this side, and adding to it does not change Parameters.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
		[Association(Name="BeginAsyncLogEntryData_ParameterData", Storage="_ParameterDatas", ThisKey="Parameters", OtherKey="ParameterId")]
		public EntitySet<ParameterData> ParameterDatas
		{
			get
			{
				return this._ParameterDatas;
			}
			set
			{
				// Assign replaces the contents of the existing set rather than the set itself, so
				// the attach and detach callbacks stay wired.
				this._ParameterDatas.Assign(value);
			}
		}

		[Association(Name="LogEntryData_BeginAsyncLogEntryData", Storage="_LogEntryData", ThisKey="EntryIndex", OtherKey="EntryIndex", IsForeignKey=true)]
		public LogEntryData LogEntryData
		{
			get
			{
				return this._LogEntryData.Entity;
			}
			set
			{
				LogEntryData previousValue = this._LogEntryData.Entity;
				if (((previousValue != value) 
							|| (this._LogEntryData.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._LogEntryData.Entity = null;
						// The old LogEntryData loses its back reference before this side points at
						// the new one.
						previousValue.BeginAsyncLogEntryData = null;
					}
					this._LogEntryData.Entity = value;
					if ((value != null))
					{
						value.BeginAsyncLogEntryData = this;
						// Key copied straight into the field so that the guarded EntryIndex setter
						// does not throw after the assignment above.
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

		/// <summary>
		/// SendPropertyChanging runs before the parameter's back reference is set, so a tracker
		/// sees this entry as about to change.
		/// </summary>
		private void attach_ParameterDatas(ParameterData entity)
		{
			this.SendPropertyChanging();
			entity.BeginAsyncLogEntryData = this;
		}

		/// <summary>
		/// Clearing the parameter's back reference keeps it from pointing at this entry after it
		/// leaves the set.
		/// </summary>
		private void detach_ParameterDatas(ParameterData entity)
		{
			this.SendPropertyChanging();
			entity.BeginAsyncLogEntryData = null;
		}
	}

	/// <summary>
	/// Stores the close of an async call: its entry key, a Guid that links to one ParameterData,
	/// and an async type.
	/// </summary>
	[Table(Name="EndAsyncLogEntryTable")]
	public class EndAsyncLogEntryData : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private long _EntryIndex;

		/// <summary>
		/// Matched against ParameterId by the ParameterData association; it has no guard, so it can
		/// be changed while a ParameterData is linked.
		/// </summary>
		private System.Guid _ReturnValue;

		private int _AsyncType;

		/// <summary>
		/// Despite its plural name, this holds a single ParameterData, since the association below
		/// is marked unique.
		/// </summary>
		private EntityRef<ParameterData> _ParameterDatas;

		private EntityRef<LogEntryData> _LogEntryData;

		public EndAsyncLogEntryData()
		{
			this._ParameterDatas = default(EntityRef<ParameterData>);
			this._LogEntryData = default(EntityRef<LogEntryData>);
		}

		[Column(Storage="_EntryIndex", IsPrimaryKey=true)]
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
					// Only the LogEntryData link guards this key; the ParameterData link uses
					// ReturnValue instead.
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

		[Column(Storage="_ReturnValue")]
		public System.Guid ReturnValue
		{
			get
			{
				return this._ReturnValue;
			}
			set
			{
				if ((this._ReturnValue != value))
				{
					this.SendPropertyChanging();
					this._ReturnValue = value;
					this.SendPropertyChanged("ReturnValue");
				}
			}
		}

		[Column(Storage="_AsyncType")]
		public int AsyncType
		{
			get
			{
				return this._AsyncType;
			}
			set
			{
				if ((this._AsyncType != value))
				{
					this.SendPropertyChanging();
					this._AsyncType = value;
					this.SendPropertyChanged("AsyncType");
				}
			}
		}

		[Association(Name="EndAsyncLogEntryData_ParameterData", Storage="_ParameterDatas", ThisKey="ReturnValue", OtherKey="ParameterId", IsUnique=true, IsForeignKey=false)]
		public ParameterData ParameterData
		{
			get
			{
				return this._ParameterDatas.Entity;
			}
			set
			{
				ParameterData previousValue = this._ParameterDatas.Entity;
				// A repeated assignment of the same ParameterData is skipped only after the
				// reference has been loaded or assigned.
				if (((previousValue != value) 
							|| (this._ParameterDatas.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._ParameterDatas.Entity = null;
						// The old parameter's back reference to this entry is cleared before the
						// new one is stored.
						previousValue.EndAsyncLogEntryData = null;
					}
					this._ParameterDatas.Entity = value;
					if ((value != null))
					{
						// Unlike the LogEntryData setter, this one copies no key, so ReturnValue
						// keeps whatever value it had when a ParameterData is linked or unlinked.
						value.EndAsyncLogEntryData = this;
					}
					this.SendPropertyChanged("ParameterData");
				}
			}
		}

		[Association(Name="LogEntryData_EndAsyncLogEntryData", Storage="_LogEntryData", ThisKey="EntryIndex", OtherKey="EntryIndex", IsForeignKey=true)]
		public LogEntryData LogEntryData
		{
			get
			{
				return this._LogEntryData.Entity;
			}
			set
			{
				LogEntryData previousValue = this._LogEntryData.Entity;
				if (((previousValue != value) 
							|| (this._LogEntryData.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._LogEntryData.Entity = null;
						// The previous LogEntryData stops pointing at this entry before the new
						// link is made.
						previousValue.EndAsyncLogEntryData = null;
					}
					this._LogEntryData.Entity = value;
					if ((value != null))
					{
						value.EndAsyncLogEntryData = this;
						// The field is written directly; going through the setter would throw
						// because the reference is now assigned.
						this._EntryIndex = value.EntryIndex;
					}
					else
					{
						// With no parent the key returns to 0, so reusing an unlinked object
						// starts from a blank key.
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
	}

	/// <summary>
	/// Stored in LoadStaticFunctionLogEntryTable and shaped like LoadDtmInformationLogEntryData, with one
	/// record per log entry keyed by EntryIndex.
	/// </summary>
	[Table(Name="LoadStaticFunctionLogEntryTable")]
	public class LoadStaticFunctionLogEntryData : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Like the other entity classes, every instance shares this one changing-args object.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private long _EntryIndex;

		private string _AssemblyName;

		private string _ClassName;

		private EntityRef<LogEntryData> _LogEntryData;

		public LoadStaticFunctionLogEntryData()
		{
			this._LogEntryData = default(EntityRef<LogEntryData>);
		}

		[Column(Storage="_EntryIndex", IsPrimaryKey=true)]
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
					// A changed EntryIndex throws if LogEntryData is already set; assigning
					// LogEntryData is the way to move this row.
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

		[Column(Storage="_AssemblyName", CanBeNull=false)]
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

		[Column(Storage="_ClassName", CanBeNull=false)]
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

		[Association(Name="LogEntryData_LoadStaticFunctionLogEntryData", Storage="_LogEntryData", ThisKey="EntryIndex", OtherKey="EntryIndex", IsForeignKey=true)]
		public LogEntryData LogEntryData
		{
			get
			{
				return this._LogEntryData.Entity;
			}
			set
			{
				// The setter reads the current parent first so it can detach that parent after
				// clearing this side.
				LogEntryData previousValue = this._LogEntryData.Entity;
				if (((previousValue != value) 
							|| (this._LogEntryData.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._LogEntryData.Entity = null;
						// Clears the old parent's one-to-one back reference before the new parent
						// is stored.
						previousValue.LoadStaticFunctionLogEntryData = null;
					}
					this._LogEntryData.Entity = value;
					if ((value != null))
					{
						value.LoadStaticFunctionLogEntryData = this;
						// Copies the parent's key into the field directly, bypassing the guard in
						// the EntryIndex setter.
						this._EntryIndex = value.EntryIndex;
					}
					else
					{
						// Without a parent, the key drops to 0.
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
			// The event is raised only when there is a subscriber, so an untracked instance pays
			// no cost beyond the null check.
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
}
