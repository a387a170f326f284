using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Fdt;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Modbus;
using Fdt.Frame.Storage;
using Fdt.Modbus;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Datatypes.Cbx;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.DeviceModelInterfaces.NetworkData
{
    /// <summary>
    ///     Class GwtNetworkData.
    /// </summary>
    /// <seealso cref="INetworkData" />
    internal class GwtNetworkData : INetworkData
    {
        /// <summary>
        /// The data key
        /// </summary>
        private const string DataKey = "NetworkData.ActiveProtocols";

        /// <summary>
        /// The identifier of the value property of a parameter
        /// </summary>
        private const ushort ValuePropertyId = 14;

        /// <summary>
        /// The IPv4 address assignment mode "fixed"
        /// </summary>
        private const int IPv4AssignmentModeFixed = 0;

        /// <summary>
        /// The DTM system tag
        /// </summary>
        private readonly Guid _dtmSystemTag;

        /// <summary>
        /// The event aggregator
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// The communication state getter
        /// </summary>
        private readonly Func<CommunicationState> _communicationStateGetter;

        /// <summary>
        /// The dataset
        /// </summary>
        private readonly IDataset _dataset;

        /// <summary>
        /// The Modbus TCP networkdataInfo
        /// </summary>
        private readonly NetworkDataInfo _modbusTcpNetworkDataInfo;

        /// <summary>
        /// The offline dataset
        /// </summary>
        private readonly SydaRio.DtmManager.Parameter.Model.OfflineParameterModel _offlineDataset;

        /// <summary>
        /// The online dataset
        /// </summary>
        private readonly SydaRio.DtmManager.Parameter.Model.OnlineParameterModel _onlineDataset;
        
        /// <summary>
        /// The active networkdata protocols
        /// </summary>
        private FdtList<BusCategory> _activeProtocols;

        /// <summary>
        /// Initializes a new instance of the <see cref="GwtNetworkData" /> class.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="gwtEventAggregator">The gwt event aggregator.</param>
        /// <param name="communicationStateGetter">The communication state getter.</param>
        /// <param name="offlineDataset">The offline dataset.</param>
        /// <param name="onlineDataset">The online dataset.</param>
        /// <param name="dtmSystemTag">The DTM system tag.</param>
        /// <param name="dataset">The dataset.</param>
        internal GwtNetworkData(IEventAggregator eventAggregator, 
            IGwtEventAggregator gwtEventAggregator, 
            Func<CommunicationState> communicationStateGetter,
            SydaRio.DtmManager.Parameter.Model.OfflineParameterModel offlineDataset,
            SydaRio.DtmManager.Parameter.Model.OnlineParameterModel onlineDataset,
            Guid dtmSystemTag, 
            IDataset dataset)
        {
            this._dtmSystemTag = dtmSystemTag;
            this._eventAggregator = eventAggregator;
            this._communicationStateGetter = communicationStateGetter;
            this._dataset = dataset;
            this._offlineDataset = offlineDataset;
            this._onlineDataset = onlineDataset;

            // Initialize events
            this._eventAggregator.ParameterChanged += this.HandleParameterChanged;
            // Address changes read from the device arrive through this event and are copied into
            // the offline model by HandleOnlineAddressParameterChanged.
            gwtEventAggregator.OnlineAddressParametersChanged += this.HandleOnlineAddressParameterChanged;

            // Initialize stuff
            var modbusNetworkData = new ModbusNetworkData();

            // The Modbus TCP network data is built once and marked read-only, so
            // GetNetworkDataInfo always returns this same instance and the frame never has a
            // reason to call SetNetworkData.
            this._modbusTcpNetworkDataInfo = new NetworkDataInfo(ModbusTCPInfo.ProtocolId, false)
            {
                NetworkDataItems = new FdtList<NetworkDataItem>(new Cynorix.Dtm.Network.NetworkData<ModbusNetworkData>(1, modbusNetworkData))
            };

            // Loading stored protocols last means a DTM instance with nothing stored keeps
            // _activeProtocols as null, and CurrentProtocolId then yields Guid.Empty.
            this.LoadActiveProtocols();
        }

        /// <summary>
        ///     Occurs when the address information of the device was changed via the DTM user interface.
        /// </summary>
        /// <remarks>The events parameters are the device address and the protocol identifier.</remarks>
        public event AddressInfoChangedEventHandler AddressInfoChanged;

        /// <summary>
        ///     Occurs when the networkdata information was changed. It is never raised.
        /// </summary>
        public event NetworkDataInfoChangedEventHandler NetworkDataInfoChanged
        {
            // The event is never raised, so subscriptions are accepted and dropped without storing
            // any handler.
            add
            {
            }

            remove
            {
            }
        }

        /// <summary>
        ///     Gets the address information of the device.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "FDT interface can't be changed.")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "FDT interface can't be changed.")]
        public FdtList<BusCategory> ActiveProtocols
        {
            get
            {
                return this._activeProtocols;
            }

            set
            {
                // The new list is persisted straight away and then reported, so listeners that
                // query the address afterwards see the protocol that was just set.
                this._activeProtocols = value;
                this.SaveActiveProtocols();
                this.OnAddressInfoChanged();
            }
        }

        /// <summary>
        /// Gets the active protocol located in the list.
        /// Today only one protocol is allowed to be active.
        /// </summary>
        private Guid CurrentProtocolId
        {
            get
            {
                // Only the first category counts; an empty list yields Guid.Empty, which matches
                // no protocol, so no address is reported.
                return this._activeProtocols?.Select(category => category.ProtocolId).FirstOrDefault() ?? Guid.Empty;
            }
        }
        
        /// <summary>
        ///     Gets the address information of a device for a protocol.
        /// </summary>
        /// <param name="protocolId">The identifier of the protocol for which the address information is to be returned.</param>
        /// <returns>The address information of the device.</returns>
        /// <exception cref="InvalidOperationException">Protocol is not supported.</exception>
        public AddressInfo GetAddressInfo(Guid protocolId)
        {
            if (protocolId == ModbusTCPInfo.ProtocolId)
            {
                // The Modbus TCP address is always rebuilt from the offline parameters
                // ActiveIPv4Address and TCPPort, so it reflects the latest saved values.
                return this.CreateAddressInfoFromParameterModel();
            }
            
            // CBX doesn't provide any addressing information, but implements the interface of the GW
            if (protocolId == CbxInfo.ProtocolId)
            {
                // An empty address list is returned, rather than an exception, so the frame can
                // still query a CBX connection.
                return new AddressInfo(protocolId)
                {
                    DeviceAddresses = new FdtList<DeviceAddress>()
                };
            }

            throw new InvalidOperationException("Protocol is not supported.");
        }

        /// <summary>
        ///     Sets the device addresses.
        /// </summary>
        /// <param name="deviceAddresses">The device addresses to set.</param>
        /// <exception cref="FdtInvalidStateException">The address cannot be set while the DTM is online.</exception>
        /// <exception cref="InvalidOperationException">Modbus TCP is the only protocol that is currently implemented.</exception>
        public void SetAddressInfo(AddressInfo deviceAddresses)
        {
            // Specification says we have to throw a fdtInvalidStateException in this case...
            if (this._communicationStateGetter() != CommunicationState.Stopped)
            {
                // Addresses may only change while disconnected; any other communication state
                // rejects the call before anything is written.
                throw new FdtInvalidStateException("The address cannot be set while the DTM is online.");
            }

            if (deviceAddresses.ProtocolId != ModbusTCPInfo.ProtocolId)
            {
                throw new InvalidOperationException("Modbus TCP is the only protocol that is currently implemented.");
            }

            // the specification says that this argument contains one device adress in a list...
            var address = ((DeviceAddress<ModbusDeviceTcpAddress>)deviceAddresses.DeviceAddresses.Single()).ProtocolSpecificDeviceAddress;

            // A missing port keeps the port already stored: for example, an address with no port
            // while TCPPort holds 502 is saved with port 502.
            var tcpPort = address.TcpPort.HasValue ? address.TcpPort.Value : ((DeviceAddress<ModbusDeviceTcpAddress>)this.GetAddressInfo(ModbusTCPInfo.ProtocolId).DeviceAddresses[0]).ProtocolSpecificDeviceAddress.TcpPort.Value;

            // The cast to uint is unchecked, so a negative port from the frame would wrap to a
            // large value.
            this.UpdateParameterModel(address.TcpAddress, (uint)tcpPort);
        }

        /// <summary>
        ///     Gets the networkdata information for the specified protocol.
        /// </summary>
        /// <param name="protocolId">The protocol identifier.</param>
        /// <returns>
        ///     NetworkDataInfo.
        /// </returns>
        /// <exception cref="InvalidOperationException">Protocol is not supported.</exception>
        public NetworkDataInfo GetNetworkDataInfo(Guid protocolId)
        {
            if (protocolId == ModbusTCPInfo.ProtocolId)
            {
                return this._modbusTcpNetworkDataInfo;
            }

            // CBX doesn't support any data, but implements the interface of the GW
            if (protocolId == CbxInfo.ProtocolId)
            {
                return new NetworkDataInfo(CbxInfo.ProtocolId, false);
            }

            throw new InvalidOperationException("Protocol is not supported.");
        }

        /// <summary>
        ///     Sets the networkdata.
        /// </summary>
        /// <param name="networkData">The networkdata.</param>
        /// <remarks>
        ///     This method must be implemented because of the interface definition. It never will be called, because
        ///     <see cref="GetNetworkDataInfo" /> never returns a networkData object with IsReadOnly == false.
        /// </remarks>
        public void SetNetworkData(Cynorix.Dtm.Network.NetworkData networkData)
        {
            // Never reached while the network data info stays read-only; making it writable
            // requires an implementation here.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Creates the modbus TCP address information.
        /// </summary>
        /// <param name="address">The IP address.</param>
        /// <param name="tcpPort">The TCP port.</param>
        /// <returns>
        /// A address information object.
        /// </returns>
        private static AddressInfo CreateModbusTcpAddressInfo(string address, uint tcpPort)
        {
            var deviceAddress = new DeviceAddress<ModbusDeviceTcpAddress>
            {
                ProtocolSpecificDeviceAddress = new ModbusDeviceTcpAddress(address)
                {
                    TcpPort = (int)tcpPort
                }
            };

            return new AddressInfo(ModbusTCPInfo.ProtocolId)
            {
                DeviceAddresses = new FdtList<DeviceAddress>(deviceAddress)
            };
        }

        /// <summary>
        /// Serializes the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>The serialized stream.</returns>
        private static byte[] Serialize(object obj)
        {
            using (var memoryStream = new MemoryStream())
            {
                // The serializer is built from the runtime type of the object, so the reader has
                // to ask for that same type to read the data back.
                var serializer = new DataContractSerializer(obj.GetType());
                serializer.WriteObject(memoryStream, obj);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Deserializes the specified stream to an object of the specified type.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="toType">To type.</param>
        /// <returns>The created object.</returns>
        private static object Deserialize(byte[] data, Type toType)
        {
            using (var memoryStream = new MemoryStream(data))
            {
                // Position is already 0 on a newly built stream; setting it again keeps the read
                // from depending on that.
                memoryStream.Position = 0;
                var deserializer = new DataContractSerializer(toType);
                return deserializer.ReadObject(memoryStream);
            }
        }

        /// <summary>
        /// Saves the active protocols.
        /// </summary>
        private void SaveActiveProtocols()
        {
            IDataset transactionDataset = this._dataset;
            // Without a lock nothing is saved and no error is raised, so the new protocols stay in
            // memory only.
            if( transactionDataset.StartTransaction().IsLocked )
                try
                {
                    IDataSubsetDictionary dataDictionary = transactionDataset.InstanceData;
                    // Removing first lets Add act as an overwrite when the key is already present.
                    dataDictionary.Remove( DataKey );
                    byte[] saveData = Serialize( this._activeProtocols );
                    dataDictionary.Add( DataKey, saveData );

                    // The commit must come before the finally block, because
                    // CloseTransaction(false) there would otherwise discard the pending changes.
                    transactionDataset.CommitTransaction();
                }
                finally
                {
                    transactionDataset.CloseTransaction( false );
                }
        }

        /// <summary>
        /// Loads the active protocols.
        /// </summary>
        private void LoadActiveProtocols()
        {
            // With no stored entry, _activeProtocols keeps its current value, which is null when
            // called from the constructor.
            if( this._dataset.InstanceData.TryGetValue( DataKey, out IDataSubset dataContent ) )
            {
                // (S)1006:ShortTimeDeserializationStatement, Deserializing the network data is a short term task.
                var activeProtocols = (FdtList<BusCategory>)Deserialize( dataContent.ReadData(), typeof( FdtList<BusCategory> ) );
                this._activeProtocols = activeProtocols;
            }
        }

        /// <summary>
        /// Updates the parameter model.
        /// </summary>
        /// <param name="tcpAddress">The address.</param>
        /// <param name="tcpPort">The TCP port.</param>
        private void UpdateParameterModel( string tcpAddress, uint tcpPort )
        {
            SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess.IParameterAccess parameterAccess =
                this._offlineDataset.ParameterAccess;

            SydaRio.DtmManager.Parameter.Model.Parameters.Parameter.ParameterCore activeIpv4Parameter = (SydaRio.DtmManager.Parameter.Model.Parameters.Parameter.ParameterCore)parameterAccess.GetParameter( "ActiveIPv4Address" );
            SydaRio.DtmManager.Parameter.Model.Parameters.Parameter.ParameterCore tcpPortParameter = (SydaRio.DtmManager.Parameter.Model.Parameters.Parameter.ParameterCore)parameterAccess.GetParameter( "TCPPort" );

            // The value is written through property id 14 on the offline parameter and is
            // persisted only by the Save call that follows.
            activeIpv4Parameter.SetProperty( ValuePropertyId, tcpAddress );
            tcpPortParameter.SetProperty( ValuePropertyId, tcpPort );
            this._offlineDataset.Save( this._dataset, true );

            // This raises ParameterChanged as an offline value change, which
            // HandleParameterChanged turns into an AddressInfoChanged notification for the frame.
            this._eventAggregator.OnParameterChanged( new[] { "ActiveIPv4Address", "TCPPort" }, DataSource.Offline, false, true, false );
        }

        /// <summary>
        /// Creates an address info from the parameter model.
        /// </summary>
        /// <returns>An address info.</returns>
        private AddressInfo CreateAddressInfoFromParameterModel()
        {
            SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess.IParameterAccess parameterAccess =
                this._offlineDataset.ParameterAccess;

            string activeIp = parameterAccess.GetParameterValue<string>( "ActiveIPv4Address" );
            uint port = parameterAccess.GetParameterValue<uint>( "TCPPort" );

            return CreateModbusTcpAddressInfo( activeIp, port );
        }

        /// <summary>
        /// Handles the parameter changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="ParameterChangedEventArgs" /> instance containing the event data.</param>
        private void HandleParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            // prevent loops :)
            if (eventArgs.DataSource != DataSource.Offline || !eventArgs.ParameterValueChanged)
            {
                return;
            }

            if (this.CurrentProtocolId == ModbusTCPInfo.ProtocolId && 
                eventArgs.DataSource == DataSource.Offline && eventArgs.ParameterValueChanged)
            {
                // A null list of changed parameters is treated as "anything may have changed" and
                // triggers a report.
                if (eventArgs.ChangedParameters == null || eventArgs.ChangedParameters.Any(s => s == "ActiveIPv4Address" || s == "TCPPort"))
                {
                    this.OnAddressInfoChanged();
                }
            }
        }

        /// <summary>
        /// Called when the address info changed.
        /// </summary>
        private void OnAddressInfoChanged()
        {
            // since we are only supporting TCP/IP this is fixed to 1 ;-)
            var reportedAddresses = this.CurrentProtocolId == ModbusTCPInfo.ProtocolId ? new FdtList<IdReference>(new IdReference("1")) : new FdtList<IdReference>();

            this.AddressInfoChanged?.Invoke(this._dtmSystemTag, this.CurrentProtocolId, reportedAddresses);
        }

        /// <summary>
        /// Handles the online address parameter changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void HandleOnlineAddressParameterChanged(object sender, EventArgs e)
        {
            // The device address is copied only while Modbus TCP is the active protocol; for CBX
            // or no protocol, nothing happens.
            if (this.CurrentProtocolId != ModbusTCPInfo.ProtocolId)
            {
                return;
            }

            // the device has changed the address (manually per device GUI, DHCP, ...)
            // so we update our data model and stop the DevExpress AddressProvider from crashing

            SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess.IParameterAccess onlineParameterAccess =
                this._onlineDataset.ParameterAccess;

            // The edits go into a working copy, so the dirty flags used below show exactly which
            // parameters really changed.
            SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy.IWorkingCopy workingCopy =
                this._offlineDataset.CreateWorkingCopy();

            int assignmentMode = onlineParameterAccess.GetParameterValue<int>( "IPv4AddressAssignmentMode" );

            // IP adress can only be changed if "fixed" is configured
            if (assignmentMode == IPv4AssignmentModeFixed)
            {
                string ipAddress = onlineParameterAccess.GetParameterValue<string>( "IPv4Address" );

                SydaRio.DtmManager.Parameter.Model.Parameters.Parameter.ParameterCore activeIpv4Parameter =
                    (SydaRio.DtmManager.Parameter.Model.Parameters.Parameter.ParameterCore)
                    workingCopy.ParameterAccess.GetParameter("ActiveIPv4Address");
                activeIpv4Parameter.SetProperty(ValuePropertyId, ipAddress);
            }

            uint port = onlineParameterAccess.GetParameterValue<uint>( "TCPPort" );

            SydaRio.DtmManager.Parameter.Model.Parameters.Parameter.ParameterCore tcpPortParameter =
                    (SydaRio.DtmManager.Parameter.Model.Parameters.Parameter.ParameterCore)
                    workingCopy.ParameterAccess.GetParameter("TCPPort");
            tcpPortParameter.SetProperty(ValuePropertyId, port);

            // The dirty ids must be collected before CommitChanges, since the commit may clear the
            // dirty flags.
            List<string> dirtyParameters = workingCopy.ParameterAccess.AllParameters.Where( parameter => parameter.IsDirty ).Select( parameter => parameter.Id ).ToList();

            workingCopy.CommitChanges();

            this._offlineDataset.Save( this._dataset, true );

            // The change event is raised only when a value actually changed, and it is marked as
            // triggered by sync, so GwtInstanceData does not flag the instance as modified.
            if (dirtyParameters.Any())
            {
                this._eventAggregator.OnParameterChanged( dirtyParameters, DataSource.Offline, true, true, false );
            }
        }
    }
}
