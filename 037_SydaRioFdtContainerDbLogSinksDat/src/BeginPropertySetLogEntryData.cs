/*
 * Maps one row of BeginPropertySetLogEntryTable for LINQ to SQL: a property name plus a Guid
 * pointing at a parameter row, keyed by the same EntryIndex as its parent LogEntryData. Each
 * scalar setter skips equal values, raises PropertyChanging, stores the field and then raises
 * PropertyChanged with the property name, and this is how a DataContext tracks edits. The two
 * association setters keep both ends in step. They clear the old partner's back-reference, store
 * the new entity first and only then set the partner's back-reference, so the partner's own setter
 * finds the link already in place and stops.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.Linq.Expressions;

namespace SydaRio.FdtContainer.DbLogSinks.Database
{
	[Table(Name="BeginPropertySetLogEntryTable")]
	public class BeginPropertySetLogEntryData : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One instance shared by every SendPropertyChanging call, so raising the event allocates
		/// nothing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _EntryIndex;
		
		private string _PropertyName;
		
		private System.Guid _Parameter;
		
		private EntityRef<ParameterData> _ParameterData;
		
		private EntityRef<LogEntryData> _LogEntry;
		public BeginPropertySetLogEntryData()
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
				// Only a real change raises events and can throw; assigning the current value is a
				// no-op.
				if ((this._EntryIndex != value))
				{
					// Once LogEntryData is loaded or assigned, that association owns the key, so a
					// hand-written key change is refused; the LogEntryData setter writes
					// _EntryIndex directly instead.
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
		
		/// <summary>
		/// The mapping declares the column non-nullable, but the setter itself does no null check.
		/// String != compares by value, so assigning an equal string raises no events.
		/// </summary>
		[Column(Storage="_PropertyName", CanBeNull=false)]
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
		
		[Column(Storage="_Parameter")]
		public System.Guid Parameter
		{
			get
			{
				return this._Parameter;
			}
			set
			{
				if ((this._Parameter != value))
				{
					this.SendPropertyChanging();
					this._Parameter = value;
					this.SendPropertyChanged("Parameter");
				}
			}
		}
		
		/// <summary>
		/// This is a one-to-one link to the ParameterData whose ParameterId equals Parameter. This
		/// side is not the foreign key, so this setter never writes _Parameter; the matching
		/// ParameterData setter copies Parameter into its own ParameterId.
		/// </summary>
		[Association(Name="BeginPropertySetLogEntryData_ParameterData", Storage="_ParameterData", ThisKey="Parameter", OtherKey="ParameterId", IsUnique=true)]
		public ParameterData ParameterData
		{
			get
			{
				return this._ParameterData.Entity;
			}
			set
			{
				ParameterData previousValue = this._ParameterData.Entity;
				// The second condition lets a first assignment through even when the value matches
				// the current entity (for example null), so that an initial assignment is still
				// recorded.
				if (((previousValue != value) 
							|| (this._ParameterData.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._ParameterData.Entity = null;
						previousValue.BeginPropertySetLogEntryData = null;
					}
					// Trace for x.ParameterData = p: the entity is stored here first. Then
					// p.BeginPropertySetLogEntryData = x runs p's setter, which calls back
					// x.ParameterData = p. That call sees previousValue == p with a value
					// assigned, so it returns and the loop ends.
					this._ParameterData.Entity = value;
					if ((value != null))
					{
						value.BeginPropertySetLogEntryData = this;
					}
					this.SendPropertyChanged("ParameterData");
				}
			}
		}
		
		[Association(Name="LogEntryData_BeginPropertySetLogEntryData", Storage="_LogEntry", ThisKey="EntryIndex", OtherKey="EntryIndex", IsForeignKey=true)]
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
						previousValue.BeginPropertySetLogEntryData = null;
					}
					this._LogEntry.Entity = value;
					if ((value != null))
					{
						value.BeginPropertySetLogEntryData = this;
						// Writes the field rather than EntryIndex, whose setter would throw now
						// that _LogEntry holds a value; no separate EntryIndex event is raised.
						this._EntryIndex = value.EntryIndex;
					}
					else
					{
						// Detaching from the parent resets the key to 0.
						this._EntryIndex = default(long);
					}
					this.SendPropertyChanged("LogEntryData");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Every call passes the same shared arguments, whichever property is about to change.
		/// </summary>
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
}
