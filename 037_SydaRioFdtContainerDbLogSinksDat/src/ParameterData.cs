/*
 * Maps one row of ParameterInfoTable for LINQ to SQL: one parameter slot keyed by the pair
 * ParameterId and Index, pointing through DataId at its BinaryData rows. The same ParameterId
 * column is the foreign key for eight links to the log entry types (method begin, method return,
 * method out parameters, property get, property set, event, async begin, async end). Each link
 * setter, when given an entity, overwrites ParameterId with that entry's Guid; when cleared, it
 * resets ParameterId to default(Guid). Every setter follows the same order as the entry classes:
 * notify changing, unhook the old partner, store the new entity, hook the partner, then notify
 * changed. Because of that order, the mutual setter calls stop after one round trip.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace SydaRio.FdtContainer.DbLogSinks.Database
{
	[Table(Name="ParameterInfoTable")]
	public class ParameterData : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Backs ParameterId despite its name; every association setter below writes to it.
		/// </summary>
		private System.Guid _EntryIndex;
		
		private int _Index;
		
		private System.Guid _DataId;
		
		/// <summary>
		/// Filled through attach_BinaryDatas and detach_BinaryDatas, which keep each BinaryData's
		/// ParameterData reference matching its membership.
		/// </summary>
		private EntitySet<BinaryData> _BinaryDatas;
		
		private EntityRef<BeginMethodLogEntryData> _BeginMethodLogEntryData;
		
		private EntityRef<EndMethodLogEntryData> _EndMethodLogEntryData;
		
		/// <summary>
		/// A second reference to the same entry type, used for the out-parameter link rather than
		/// the return value.
		/// </summary>
		private EntityRef<EndMethodLogEntryData> _EndMethodLogEntryData1;
		
		private EntityRef<EndPropertyGetLogEntryData> _EndPropertyGetLogEntryData;
		
		private EntityRef<BeginPropertySetLogEntryData> _BeginPropertySetLogEntryData;
		
		private EntityRef<EventInvokedLogEntryData> _EventInvokedLogEntryData;
		
		private EntityRef<BeginAsyncLogEntryData> _BeginAsyncLogEntryData;
		
		private EntityRef<EndAsyncLogEntryData> _EndAsyncLogEntryData;
		public ParameterData()
		{
			this._BinaryDatas = new EntitySet<BinaryData>(new Action<BinaryData>(this.attach_BinaryDatas), new Action<BinaryData>(this.detach_BinaryDatas));
			this._BeginMethodLogEntryData = default(EntityRef<BeginMethodLogEntryData>);
			this._EndMethodLogEntryData = default(EntityRef<EndMethodLogEntryData>);
			this._EndMethodLogEntryData1 = default(EntityRef<EndMethodLogEntryData>);
			this._EndPropertyGetLogEntryData = default(EntityRef<EndPropertyGetLogEntryData>);
			this._BeginPropertySetLogEntryData = default(EntityRef<BeginPropertySetLogEntryData>);
			this._EventInvokedLogEntryData = default(EntityRef<EventInvokedLogEntryData>);
			this._BeginAsyncLogEntryData = default(EntityRef<BeginAsyncLogEntryData>);
			this._EndAsyncLogEntryData = default(EntityRef<EndAsyncLogEntryData>);
		}
		
		[Column(Storage="_EntryIndex", IsPrimaryKey=true)]
		public System.Guid ParameterId
		{
			get
			{
				return this._EntryIndex;
			}
			set
			{
				if ((this._EntryIndex != value))
				{
					// If any of the eight associations is loaded or assigned, the key belongs to
					// that association and a direct change throws
					// ForeignKeyReferenceAlreadyHasValueException; the association setters bypass
					// this by writing _EntryIndex directly.
					if (this._BeginMethodLogEntryData.HasLoadedOrAssignedValue
								|| this._EndMethodLogEntryData.HasLoadedOrAssignedValue
								|| this._EndMethodLogEntryData1.HasLoadedOrAssignedValue
								|| this._EndPropertyGetLogEntryData.HasLoadedOrAssignedValue
								|| this._BeginPropertySetLogEntryData.HasLoadedOrAssignedValue
								|| this._EventInvokedLogEntryData.HasLoadedOrAssignedValue
								|| this._BeginAsyncLogEntryData.HasLoadedOrAssignedValue
								|| this._EndAsyncLogEntryData.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._EntryIndex = value;
					this.SendPropertyChanged("ParameterId");
				}
			}
		}
		
		/// <summary>
		/// This is the second half of the composite key, so several rows can share one ParameterId,
		/// as the one-to-many Parameters and OutParameters links need, while staying distinct by
		/// Index.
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
				// Unlike ParameterId, Index is not tied to any association, so it never throws.
				if ((this._Index != value))
				{
					this.SendPropertyChanging();
					this._Index = value;
					this.SendPropertyChanged("Index");
				}
			}
		}
		
		[Column(Storage="_DataId")]
		public System.Guid DataId
		{
			get
			{
				return this._DataId;
			}
			set
			{
				// Changing DataId does not reload BinaryDatas; already-loaded items keep their own
				// DataId.
				if ((this._DataId != value))
				{
					this.SendPropertyChanging();
					this._DataId = value;
					this.SendPropertyChanged("DataId");
				}
			}
		}
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
		[Association(Name="ParameterData_BinaryData", Storage="_BinaryDatas", ThisKey="DataId", OtherKey="DataId")]
		public EntitySet<BinaryData> BinaryDatas
		{
			get
			{
				return this._BinaryDatas;
			}
			set
			{
				// Assign swaps the whole contents, so items leaving or entering the set go through
				// the detach and attach callbacks.
				this._BinaryDatas.Assign(value);
			}
		}
		
		/// <summary>
		/// Links to a method-begin entry that owns a set of parameters; ParameterId must equal that
		/// entry's Parameters Guid.
		/// </summary>
		[Association(Name="BeginMethodLogEntryData_ParameterData", Storage="_BeginMethodLogEntryData", ThisKey="ParameterId", OtherKey="Parameters", IsForeignKey=true)]
		public BeginMethodLogEntryData BeginMethodLogEntryData
		{
			get
			{
				return this._BeginMethodLogEntryData.Entity;
			}
			set
			{
				BeginMethodLogEntryData previousValue = this._BeginMethodLogEntryData.Entity;
				if (((previousValue != value) 
							|| (this._BeginMethodLogEntryData.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._BeginMethodLogEntryData.Entity = null;
						// Removal from the old owner's set fires that set's detach callback, which
						// re-enters this setter with null. Because the entity is already cleared
						// to null above, that call sees no change and returns.
						previousValue.ParameterDatas.Remove(this);
					}
					this._BeginMethodLogEntryData.Entity = value;
					if ((value != null))
					{
						// Adding fires the owner's attach callback, which sets this property back
						// to value; with the entity already stored, the nested call returns at
						// once.
						value.ParameterDatas.Add(this);
						// Trace: for an entry whose Parameters is g, this row's ParameterId
						// becomes g. The key is written to the field because the ParameterId
						// setter would now throw.
						this._EntryIndex = value.Parameters;
					}
					else
					{
						// Without an owner, ParameterId resets to default(Guid), and Index is left
						// as it was.
						this._EntryIndex = default(System.Guid);
					}
					this.SendPropertyChanged("BeginMethodLogEntryData");
				}
			}
		}
		
		/// <summary>
		/// This is the one-to-one return-value link. It sets the partner's ReturnParameterData,
		/// which in turn stops because this side already holds the entity.
		/// </summary>
		[Association(Name="EndMethodLogEntryData_ParameterData", Storage="_EndMethodLogEntryData", ThisKey="ParameterId", OtherKey="ReturnValue", IsForeignKey=true)]
		public EndMethodLogEntryData EndMethodLogEntryData
		{
			get
			{
				return this._EndMethodLogEntryData.Entity;
			}
			set
			{
				EndMethodLogEntryData previousValue = this._EndMethodLogEntryData.Entity;
				if (((previousValue != value) 
							|| (this._EndMethodLogEntryData.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._EndMethodLogEntryData.Entity = null;
						previousValue.ReturnParameterData = null;
					}
					this._EndMethodLogEntryData.Entity = value;
					if ((value != null))
					{
						value.ReturnParameterData = this;
						// Copies the entry's ReturnValue Guid into ParameterId, so the row joins
						// back to that entry.
						this._EntryIndex = value.ReturnValue;
					}
					else
					{
						this._EntryIndex = default(System.Guid);
					}
					this.SendPropertyChanged("EndMethodLogEntryData");
				}
			}
		}
		
		/// <summary>
		/// This is the out-parameter link. Many ParameterData rows can point at one
		/// EndMethodLogEntryData, sharing its OutParameters Guid and differing by Index.
		/// </summary>
		[Association(Name="EndMethodLogEntryData_ParameterData1", Storage="_EndMethodLogEntryData1", ThisKey="ParameterId", OtherKey="OutParameters", IsForeignKey=true)]
		public EndMethodLogEntryData EndMethodLogEntryData1
		{
			get
			{
				return this._EndMethodLogEntryData1.Entity;
			}
			set
			{
				EndMethodLogEntryData previousValue = this._EndMethodLogEntryData1.Entity;
				if (((previousValue != value) 
							|| (this._EndMethodLogEntryData1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._EndMethodLogEntryData1.Entity = null;
						previousValue.OutParameterDatas.Remove(this);
					}
					this._EndMethodLogEntryData1.Entity = value;
					if ((value != null))
					{
						// Adding to OutParameterDatas triggers attach_OutParameterDatas, which
						// assigns this property again; that nested call finds the same entity
						// already stored and does nothing.
						value.OutParameterDatas.Add(this);
						this._EntryIndex = value.OutParameters;
					}
					else
					{
						this._EntryIndex = default(System.Guid);
					}
					this.SendPropertyChanged("EndMethodLogEntryData1");
				}
			}
		}
		
		/// <summary>
		/// One-to-one with a property-get entry; ParameterId takes the entry's Parameter Guid.
		/// </summary>
		[Association(Name="EndPropertyGetLogEntryData_ParameterData", Storage="_EndPropertyGetLogEntryData", ThisKey="ParameterId", OtherKey="Parameter", IsForeignKey=true)]
		public EndPropertyGetLogEntryData EndPropertyGetLogEntryData
		{
			get
			{
				return this._EndPropertyGetLogEntryData.Entity;
			}
			set
			{
				EndPropertyGetLogEntryData previousValue = this._EndPropertyGetLogEntryData.Entity;
				if (((previousValue != value) 
							|| (this._EndPropertyGetLogEntryData.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._EndPropertyGetLogEntryData.Entity = null;
						previousValue.ParameterData = null;
					}
					this._EndPropertyGetLogEntryData.Entity = value;
					if ((value != null))
					{
						value.ParameterData = this;
						this._EntryIndex = value.Parameter;
					}
					else
					{
						this._EntryIndex = default(System.Guid);
					}
					this.SendPropertyChanged("EndPropertyGetLogEntryData");
				}
			}
		}
		
		/// <summary>
		/// Same pattern as the property-get link, but for a property-set entry.
		/// </summary>
		[Association(Name="BeginPropertySetLogEntryData_ParameterData", Storage="_BeginPropertySetLogEntryData", ThisKey="ParameterId", OtherKey="Parameter", IsForeignKey=true)]
		public BeginPropertySetLogEntryData BeginPropertySetLogEntryData
		{
			get
			{
				return this._BeginPropertySetLogEntryData.Entity;
			}
			set
			{
				BeginPropertySetLogEntryData previousValue = this._BeginPropertySetLogEntryData.Entity;
				if (((previousValue != value) 
							|| (this._BeginPropertySetLogEntryData.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._BeginPropertySetLogEntryData.Entity = null;
						previousValue.ParameterData = null;
					}
					this._BeginPropertySetLogEntryData.Entity = value;
					if ((value != null))
					{
						value.ParameterData = this;
						this._EntryIndex = value.Parameter;
					}
					else
					{
						this._EntryIndex = default(System.Guid);
					}
					this.SendPropertyChanged("BeginPropertySetLogEntryData");
				}
			}
		}
		
		/// <summary>
		/// One-to-many, like the method-begin link: the event entry's ParameterDatas set holds
		/// every parameter sharing its Parameters Guid.
		/// </summary>
		[Association(Name="EventInvokedLogEntryData_ParameterData", Storage="_EventInvokedLogEntryData", ThisKey="ParameterId", OtherKey="Parameters", IsForeignKey=true)]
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
						previousValue.ParameterDatas.Remove(this);
					}
					this._EventInvokedLogEntryData.Entity = value;
					if ((value != null))
					{
						value.ParameterDatas.Add(this);
						this._EntryIndex = value.Parameters;
					}
					else
					{
						this._EntryIndex = default(System.Guid);
					}
					this.SendPropertyChanged("EventInvokedLogEntryData");
				}
			}
		}
		
		/// <summary>
		/// Works like the event link, keyed by the async-begin entry's Parameters Guid.
		/// </summary>
		[Association(Name="BeginAsyncLogEntryData_ParameterData", Storage="_BeginAsyncLogEntryData", ThisKey="ParameterId", OtherKey="Parameters", IsForeignKey=true)]
		public BeginAsyncLogEntryData BeginAsyncLogEntryData
		{
			get
			{
				return this._BeginAsyncLogEntryData.Entity;
			}
			set
			{
				BeginAsyncLogEntryData previousValue = this._BeginAsyncLogEntryData.Entity;
				if (((previousValue != value) 
							|| (this._BeginAsyncLogEntryData.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._BeginAsyncLogEntryData.Entity = null;
						previousValue.ParameterDatas.Remove(this);
					}
					this._BeginAsyncLogEntryData.Entity = value;
					if ((value != null))
					{
						value.ParameterDatas.Add(this);
						this._EntryIndex = value.Parameters;
					}
					else
					{
						this._EntryIndex = default(System.Guid);
					}
					this.SendPropertyChanged("BeginAsyncLogEntryData");
				}
			}
		}
		
		/// <summary>
		/// One-to-one with an async-end entry; ParameterId takes the entry's ReturnValue Guid.
		/// </summary>
		[Association(Name="EndAsyncLogEntryData_ParameterData", Storage="_EndAsyncLogEntryData", ThisKey="ParameterId", OtherKey="ReturnValue", IsForeignKey=true)]
		public EndAsyncLogEntryData EndAsyncLogEntryData
		{
			get
			{
				return this._EndAsyncLogEntryData.Entity;
			}
			set
			{
				EndAsyncLogEntryData previousValue = this._EndAsyncLogEntryData.Entity;
				if (((previousValue != value) 
							|| (this._EndAsyncLogEntryData.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._EndAsyncLogEntryData.Entity = null;
						// Clearing the old partner's back-reference re-enters this setter with
						// null, which returns because the entity is already null here.
						previousValue.ParameterData = null;
					}
					this._EndAsyncLogEntryData.Entity = value;
					if ((value != null))
					{
						value.ParameterData = this;
						this._EntryIndex = value.ReturnValue;
					}
					else
					{
						this._EntryIndex = default(System.Guid);
					}
					this.SendPropertyChanged("EndAsyncLogEntryData");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Reuses the shared args, so handlers cannot tell from them which property is changing.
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
		
		/// <summary>
		/// Called by the BinaryDatas set on add. It raises PropertyChanging on this row before
		/// pointing the item back here, so the change is recorded before the link moves.
		/// </summary>
		private void attach_BinaryDatas(BinaryData entity)
		{
			this.SendPropertyChanging();
			entity.ParameterData = this;
		}
		
		/// <summary>
		/// Called on removal from BinaryDatas; it clears the item's ParameterData back-reference to
		/// match.
		/// </summary>
		private void detach_BinaryDatas(BinaryData entity)
		{
			this.SendPropertyChanging();
			entity.ParameterData = null;
		}
	}
}
