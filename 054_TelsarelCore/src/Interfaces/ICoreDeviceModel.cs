namespace Telsarel.Core.Interfaces
{
	using System.Collections.Generic;
	using Cynorix.Dtm;
	using Cynorix.Dtm.CommonComponent.Contract;
	using Cynorix.Dtm.DataAccess;
	using Telsarel.Core.DataAccess.Interfaces;
	using Telsarel.Core.Shared;

	/// <summary>
	/// Contains device specific data and provides it to the corresponding implementations.
	/// https://www.fdt-jedd.org/wiki/DeviceModel
	/// </summary>
	public interface ICoreDeviceModel : IDeviceModel
	{
		IDtmComponent DtmComponent { get; }

		#region Functions

		/// <summary>
		/// Refreshes the functions based on the current <see cref="ICoreParameterData"/>
		/// This function is the only way to disconnect a function.
		/// </summary>
		void RefreshFunctions();

		/// <summary>
		/// Passing false disables the function, since enable defaults to true.
		/// </summary>
		void EnableFunction(int functionId, bool enable = true);
		/// <summary>
		/// Message handlers keyed by function id, the same id EnableFunction takes.
		/// </summary>
		Dictionary<int, ICoreMessageHandler> FunctionMessageHandlers { get; }

		#endregion

		void SendUiTopic(UiTopic topic, object payload = null);

		void SetModifiedInDtm(ModificationInDtm modificationInDtm);
		void SetModifiedInDevice(ModificationInDevice modificationInDevice);

		#region Properties

		/// <summary>
		/// Backing store for instance data, separate from CoreDeviceCommunication, which talks to
		/// the device.
		/// </summary>
		ICoreDataSource InstanceDataSource { get; }
		ICoreParameterData CoreData { get; }
		ICoreDeviceCommunication CoreDeviceCommunication { get; }

		/// <summary>
		/// Settable, so callers keep it in step with the connection state, which Connect does not
		/// set.
		/// </summary>
		bool IsOnline { get; set; }

		/// <summary>
		/// Indicates the instance dataset state of the device
		/// </summary>
		DatasetState DataSetState { get; set; }

		#endregion
	}
}
