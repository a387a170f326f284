/*
 * Maps one row of EndPropertyGetLogEntryTable for LINQ to SQL. The row records the value returned
 * by a property read as a Guid that points one-to-one at a ParameterData. It shares its EntryIndex
 * key with the parent LogEntryData. Both association setters work in the same order: they unhook
 * the old partner, store the new entity, and then hook the partner back. Each partner's setter
 * therefore sees the link already in place and returns without recursing further. Each scalar
 * change is wrapped in PropertyChanging and PropertyChanged so a DataContext records it.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.Linq.Expressions;

namespace SydaRio.FdtContainer.DbLogSinks.Database
{
	[Table(Name="EndPropertyGetLogEntryTable")]
	public class EndPropertyGetLogEntryData : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Shared, immutable arguments reused for every changing notification.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _EntryIndex;
		
		private System.Guid _Parameter;
		
		private EntityRef<ParameterData> _ParameterData;
		
		private EntityRef<LogEntryData> _LogEntry;
		public EndPropertyGetLogEntryData()
		{
			this._ParameterData = default(EntityRef<ParameterData>);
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
					// With the parent association loaded or assigned, the key can only move
					// through LogEntryData; a direct change throws.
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
		
		[Column(Storage="_Parameter")]
		public System.Guid Parameter
		{
			get
			{
				return this._Parameter;
			}
			set
			{
				// Equal Guids compare equal, so re-assigning the same value raises nothing.
				if ((this._Parameter != value))
				{
					this.SendPropertyChanging();
					this._Parameter = value;
					this.SendPropertyChanged("Parameter");
				}
			}
		}
		
		/// <summary>
		/// The foreign key sits on ParameterData. Assigning here therefore never changes Parameter,
		/// while the partner's setter copies Parameter into ParameterData.ParameterId.
		/// </summary>
		[Association(Name="EndPropertyGetLogEntryData_ParameterData", Storage="_ParameterData", ThisKey="Parameter", OtherKey="ParameterId", IsUnique=true)]
		public ParameterData ParameterData
		{
			get
			{
				return this._ParameterData.Entity;
			}
			set
			{
				ParameterData previousValue = this._ParameterData.Entity;
				// Passing the same entity still proceeds when nothing was ever loaded or assigned,
				// so the first assignment is recorded.
				if (((previousValue != value) 
							|| (this._ParameterData.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._ParameterData.Entity = null;
						previousValue.EndPropertyGetLogEntryData = null;
					}
					this._ParameterData.Entity = value;
					if ((value != null))
					{
						value.EndPropertyGetLogEntryData = this;
					}
					this.SendPropertyChanged("ParameterData");
				}
			}
		}
		
		[Association(Name="LogEntryData_EndPropertyGetLogEntryData", Storage="_LogEntry", ThisKey="EntryIndex", OtherKey="EntryIndex", IsForeignKey=true)]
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
						previousValue.EndPropertyGetLogEntryData = null;
					}
					this._LogEntry.Entity = value;
					if ((value != null))
					{
						value.EndPropertyGetLogEntryData = this;
						// The key follows the parent; for a parent with EntryIndex 42 this row's
						// key becomes 42 without the EntryIndex setter, which would throw at this
						// point.
						this._EntryIndex = value.EntryIndex;
					}
					else
					{
						// Clearing the parent resets the key to 0.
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
		
		/// <summary>
		/// A new args object is built per call because it carries the changed property's name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
