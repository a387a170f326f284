/*
 * Maps one row of EndMethodLogEntryTable for LINQ to SQL, recording a method's end. It holds two
 * Guids: ReturnValue links one-to-one to a single ParameterData, and OutParameters links
 * one-to-many to every ParameterData sharing that ParameterId. The row is keyed by the EntryIndex
 * of its parent LogEntryData. Scalar setters raise PropertyChanging and PropertyChanged around
 * each real change so a DataContext can track it. The single-entity setters and the EntitySet's
 * attach and detach callbacks update the ParameterData side too, so each link can be set from
 * either end.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.Linq.Expressions;

namespace SydaRio.FdtContainer.DbLogSinks.Database
{
	[Table(Name="EndMethodLogEntryTable")]
	public class EndMethodLogEntryData : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _EntryIndex;
		
		private System.Guid _ReturnValue;
		
		private System.Guid _OutParameters;
		
		private EntityRef<ParameterData> _ReturnParameterData;
		
		/// <summary>
		/// The out parameters share one ParameterId (this row's OutParameters) and differ only by
		/// Index, since ParameterData's primary key is ParameterId plus Index.
		/// </summary>
		private EntitySet<ParameterData> _OutParameterDatas;
		
		private EntityRef<LogEntryData> _LogEntry;
		public EndMethodLogEntryData()
		{
			this._ReturnParameterData = default(EntityRef<ParameterData>);
			// The callbacks run when an item is added to or removed from the set, pointing that
			// item's EndMethodLogEntryData1 back here or clearing it.
			this._OutParameterDatas = new EntitySet<ParameterData>(new Action<ParameterData>(this.attach_OutParameterDatas), new Action<ParameterData>(this.detach_OutParameterDatas));
			this._LogEntry = default(EntityRef<LogEntryData>);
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
					// The parent association owns the key; once it is loaded or assigned, a direct
					// key change throws.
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
		
		[Column(Storage="_ReturnValue")]
		public System.Guid ReturnValue
		{
			get
			{
				return this._ReturnValue;
			}
			set
			{
				// Changing this Guid does not move the loaded ReturnParameterData entity; only the
				// association setter on either side relinks it.
				if ((this._ReturnValue != value))
				{
					this.SendPropertyChanging();
					this._ReturnValue = value;
					this.SendPropertyChanged("ReturnValue");
				}
			}
		}
		
		[Column(Storage="_OutParameters")]
		public System.Guid OutParameters
		{
			get
			{
				return this._OutParameters;
			}
			set
			{
				if ((this._OutParameters != value))
				{
					this.SendPropertyChanging();
					this._OutParameters = value;
					this.SendPropertyChanged("OutParameters");
				}
			}
		}
		
		/// <summary>
		/// This side is not the foreign key, so assigning ReturnParameterData leaves ReturnValue
		/// untouched. ParameterData's EndMethodLogEntryData setter copies ReturnValue into its
		/// ParameterId.
		/// </summary>
		[Association(Name="EndMethodLogEntryData_ParameterData", Storage="_ReturnParameterData", ThisKey="ReturnValue", OtherKey="ParameterId", IsUnique=true)]
		public ParameterData ReturnParameterData
		{
			get
			{
				return this._ReturnParameterData.Entity;
			}
			set
			{
				ParameterData previousValue = this._ReturnParameterData.Entity;
				if (((previousValue != value) 
							|| (this._ReturnParameterData.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._ReturnParameterData.Entity = null;
						previousValue.EndMethodLogEntryData = null;
					}
					// The new entity is stored before the back-reference is set. When the
					// partner's setter calls ReturnParameterData = this-side again, it finds the
					// same entity already assigned and stops.
					this._ReturnParameterData.Entity = value;
					if ((value != null))
					{
						value.EndMethodLogEntryData = this;
					}
					this.SendPropertyChanged("ReturnParameterData");
				}
			}
		}
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
		[Association(Name="EndMethodLogEntryData_ParameterData1", Storage="_OutParameterDatas", ThisKey="OutParameters", OtherKey="ParameterId")]
		public EntitySet<ParameterData> OutParameterDatas
		{
			get
			{
				return this._OutParameterDatas;
			}
			set
			{
				// Assign replaces the set's contents with the given sequence, so removed and added
				// items pass through detach_OutParameterDatas and attach_OutParameterDatas.
				this._OutParameterDatas.Assign(value);
			}
		}
		
		[Association(Name="LogEntryData_EndMethodLogEntryData", Storage="_LogEntry", ThisKey="EntryIndex", OtherKey="EntryIndex", IsForeignKey=true)]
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
						previousValue.EndMethodLogEntryData = null;
					}
					this._LogEntry.Entity = value;
					if ((value != null))
					{
						value.EndMethodLogEntryData = this;
						// Copied into the field because the EntryIndex setter would throw with
						// _LogEntry now assigned.
						this._EntryIndex = value.EntryIndex;
					}
					else
					{
						// Without a parent, the key falls back to 0.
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
		/// Trace for adding p: the set calls this method, which sets p.EndMethodLogEntryData1 =
		/// this. p's setter stores this first and then calls OutParameterDatas.Add(p) again. The
		/// recursion ends there because p's own setter finds its reference already equal and
		/// assigned, and p's ParameterId takes this row's OutParameters.
		/// </summary>
		private void attach_OutParameterDatas(ParameterData entity)
		{
			this.SendPropertyChanging();
			entity.EndMethodLogEntryData1 = this;
		}
		
		/// <summary>
		/// On removal, clearing the back-reference makes ParameterData's setter reset its
		/// ParameterId to default(Guid).
		/// </summary>
		private void detach_OutParameterDatas(ParameterData entity)
		{
			this.SendPropertyChanging();
			entity.EndMethodLogEntryData1 = null;
		}
	}
}
