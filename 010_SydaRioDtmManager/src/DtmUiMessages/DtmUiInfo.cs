/*
 * Data-contract record of UI display fields for a DTM: five strings and two nullable flags.
 */
using System;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
	[DataContract]
	public class DtmUiInfo
	{
		[DataMember]
		public string DataSetState
		{
			get;
			set;
		}

		[DataMember]
		public string DtmName
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable, so a sender can leave the flag unset as null rather than true or false.
		/// </summary>
		[DataMember]
		public Nullable<bool> IsCommunicating
		{
			get;
			set;
		}

		[DataMember]
		public Nullable<bool> IsPrivateDialogEnabled
		{
			get;
			set;
		}

		[DataMember]
		public string ModifiedInDevice
		{
			get;
			set;
		}

		[DataMember]
		public string State
		{
			get;
			set;
		}

		[DataMember]
		public string UserLevel
		{
			get;
			set;
		}
	}
}
