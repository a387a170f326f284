/*
 * Holds the child DTMs of a topology as a list of CoreChildDtmData entries plus an availability
 * flag. Each entry records its channel, instance name, system tag and protocol address; for a
 * Modbus TCP address the constructor copies the TCP address into DeviceAddress. Changing
 * DeviceAddress triggers Validate through the entry's own PropertyChanged handler, which sets
 * Error, and a change to Error then updates HasError.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Modbus;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess
{
    public class CoreTopologyData : CoreNotifyPropertyChanged
    {
        /// <summary>
        /// Adding to or removing from this list raises no notification; only assigning a new list
        /// through CoreTopologyDataInfo does.
        /// </summary>
        private List<CoreChildDtmData> _coreToplogyData;
        /// <summary>
        /// Nothing in this class sets it, so it stays false until a caller sets
        /// TopologyDataAvailable.
        /// </summary>
        private bool _coreTopologyDataAvailable;

        public List<CoreChildDtmData> CoreTopologyDataInfo
        {
            get
            {
                return _coreToplogyData;
            }
            set
            {
                OnPropertyChanged(ref _coreToplogyData, value, "CoreTopologyDataInfo");
            }
        }

        public CoreTopologyData() : base()
        {
            CoreTopologyDataInfo = new List<CoreChildDtmData>();
        }
        public bool TopologyDataAvailable { get { return _coreTopologyDataAvailable; } set { OnPropertyChanged(ref _coreTopologyDataAvailable, value, "TopologyDataAvailable"); } }
   
    }

    public class CoreChildDtmData : CoreNotifyPropertyChanged
    {
        private string _dtmInstanceName;
        private Guid _systemTag;
        private string _channelId;
        private string _address;
        private bool _isAddressChangeEnabled;
        /// <summary>
        /// Has no property or setter, so the address type fixed at construction decides for the
        /// entry's whole life whether Validate checks anything.
        /// </summary>
        private ProtocolDeviceAddress _protocolDeviceAddress;
        private bool _hasError;
        private string _error;

        /// <summary>
        /// Fields are set directly, so no change events fire and no validation runs here: an
        /// invalid initial TCP address leaves Error null and HasError false until DeviceAddress is
        /// set. For a null address or any type other than ModbusDeviceTcpAddress, DeviceAddress
        /// starts null.
        /// </summary>
        public CoreChildDtmData(string channelId, string dtmInstanceName, Guid systemTag, ProtocolDeviceAddress protocolDevAddress, bool isAddressChangeEnabled)
        {
            _channelId = channelId;
            _dtmInstanceName = dtmInstanceName;
            _systemTag = systemTag;
            _protocolDeviceAddress = protocolDevAddress;
            
            if (_protocolDeviceAddress is ModbusDeviceTcpAddress) 
            {
                _address = (_protocolDeviceAddress as ModbusDeviceTcpAddress).TcpAddress;
                
            }
            
            _isAddressChangeEnabled = isAddressChangeEnabled;

			
            // This subscription is what links DeviceAddress to Validate and Error to HasError.
            this.PropertyChanged += CoreChildDtmData_PropertyChanged;
        }

        public string DtmInstanceName { get { return _dtmInstanceName; } set { OnPropertyChanged(ref _dtmInstanceName, value, "DtmInstanceName"); } }
        public Guid SystemTag { get { return _systemTag; } set { OnPropertyChanged(ref _systemTag, value, "SystemTag"); } }
        public string ChannelId { get { return _channelId; } set { OnPropertyChanged(ref _channelId, value, "ChannelId"); } }
        public string DeviceAddress { get { return _address; } set { OnPropertyChanged(ref _address, value, "DeviceAddress"); } }
        /// <summary>
        /// Stored and reported only; nothing here stops DeviceAddress from being set when it is
        /// false.
        /// </summary>
        public bool IsAddressChangeEnabled { get { return _isAddressChangeEnabled; } set { OnPropertyChanged(ref _isAddressChangeEnabled, value, "IsAddressChangeEnabled"); } }
        public bool HasError { get { return _hasError; } set { OnPropertyChanged(ref _hasError, value, "HasError"); } }
        public string Error { get { return _error; } set { OnPropertyChanged(ref _error, value, "Error"); } }

        /// <summary>
        /// Checks the stored address only for Modbus TCP entries; for other types Error stays
        /// unchanged. Example: setting a TCP entry's DeviceAddress to text the shared helper
        /// rejects sets Error to "Invalid Ip address", which in turn makes HasError true.
        /// </summary>
        private void Validate()
        {
            // Validation for Station Address
            if (_protocolDeviceAddress is ModbusDeviceTcpAddress)
            {
                if (!Shared.Utilities.IsIpAddressValid(this._address))
                {
                    Error = "Invalid Ip address";
                }
                else
                {
                    Error = string.Empty;
                }
            }
        }

		/// <summary>
		/// Changes to the other properties, including IsAddressChangeEnabled, trigger no
		/// validation.
		/// </summary>
		private void CoreChildDtmData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "DeviceAddress":
                    Validate();
                    break;

                case "Error":
                    HasError = !string.IsNullOrEmpty(Error);
                    break;
            }            
        }
        
    }  
}
