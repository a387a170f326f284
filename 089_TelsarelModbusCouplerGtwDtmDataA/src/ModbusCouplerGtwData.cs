using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;

using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Attributes;
using Telsarel.Core.DataAccess.Properties;
using Telsarel.Core.Shared;

namespace Telsarel.ModbusCouplerGtw.Dtm.DataAccess
{
    public class ModbusCouplerGtwData : CoreParameterData<ModbusCouplerGtwData>
    {
        /// <summary>
        /// Parameters for the Coupler Profile
        /// </summary>
        public ModbusCouplerGtwData() : base(Properties.Resources.DataModel)
        {
            //Attach PropertyChanged event to calculate the IP address and Subnetmask in Integer value.
            this.PropertyChanged += ModbusCouplerData_PropertyChanged;
        }

        private string _deviceSerialNum;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_device_serNumber")]
        public string DeviceSerialNumber
        {
            get { return _deviceSerialNum; }
            set { OnPropertyChanged(ref _deviceSerialNum, value); }
        }

        private string _deviceName;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_device_name")]
        public string DeviceName
        {
            get { return _deviceName; }
            set { OnPropertyChanged(ref _deviceName, value); }
        }

        private string _hardwareVersion;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_hwVersion")]
        public string HardwareVersion
        {
            get { return _hardwareVersion; }
            set { OnPropertyChanged(ref _hardwareVersion, value); }
        }

        private string _firmwareVersion;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_fwVersion")]
        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            set { OnPropertyChanged(ref _firmwareVersion, value); }
        }

        private string _applicationVersion;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_applicationVersion")]
        public string ApplicationVersion
        {
            get { return _applicationVersion; }
            set { OnPropertyChanged(ref _applicationVersion, value); }
        }

        private string _cusVersion;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_cusVersion")]
        public string CusVersion
        {
            get { return _cusVersion; }
            set { OnPropertyChanged(ref _cusVersion, value); }
        }

        private string _ssblVersion;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_ssblVersion")]
        public string SsblVersion
        {
            get { return _ssblVersion; }
            set { OnPropertyChanged(ref _ssblVersion, value); }
        }

        private string _fsblVersion;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_fsblVersion")]
        public string FsblVersion
        {
            get { return _fsblVersion; }
            set { OnPropertyChanged(ref _fsblVersion, value); }
        }

        private string _productCode;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_product_code")]
        public string ProductCode
        {
            get { return _productCode; }
            set { OnPropertyChanged(ref _productCode, value); }
        }

        private string _ipAddress1;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_ipAddress1")]
        public string IpAddress1
        {
            get { return _ipAddress1; }
            set { OnPropertyChanged(ref _ipAddress1, value); }
        }

        private UInt32 _ipAddress1Octets;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_ipAddress1_octets")]
        public UInt32 IpAddress1Octets
        {
            get { return _ipAddress1Octets; }
            set { OnPropertyChanged(ref _ipAddress1Octets, value); }
        }

        private string _subnetMask1;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_subnetMask1")]
        public string SubnetMask1
        {
            get { return _subnetMask1; }
            set { OnPropertyChanged(ref _subnetMask1, value); }
        }

        private UInt32 _subnetMask1Octets;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_subnetMask1_octets")]
        public UInt32 SubnetMask1Octets
        {
            get { return _subnetMask1Octets; }
            set { OnPropertyChanged(ref _subnetMask1Octets, value); }
        }

        private string _gateway1;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_gateway1")]
        public string Gateway1
        {
            get { return _gateway1; }
            set { OnPropertyChanged(ref _gateway1, value); }
        }

        private UInt32 _gateway1Octets;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_gateway1_octets")]
        public UInt32 Gateway1Octets
        {
            get { return _gateway1Octets; }
            set { OnPropertyChanged(ref _gateway1Octets, value); }
        }

        private string _ipAddress2;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_ipAddress2")]
        public string IpAddress2
        {
            get { return _ipAddress2; }
            set { OnPropertyChanged(ref _ipAddress2, value); }
        }

        private UInt32 _ipAddress2Octets;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_ipAddress2_octets")]
        public UInt32 IpAddress2Octets
        {
            get { return _ipAddress2Octets; }
            set { OnPropertyChanged(ref _ipAddress2Octets, value); }
        }

        private string _subnetMask2;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_subnetMask2")]
        public string SubnetMask2
        {
            get { return _subnetMask2; }
            set { OnPropertyChanged(ref _subnetMask2, value); }
        }

        private UInt32 _subnetMask2Octets;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_subnetMask2_octets")]
        public UInt32 SubnetMask2Octets
        {
            get { return _subnetMask2Octets; }
            set { OnPropertyChanged(ref _subnetMask2Octets, value); }
        }

        private string _gateway2;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_gateway2")]
        public string Gateway2
        {
            get { return _gateway2; }
            set { OnPropertyChanged(ref _gateway2, value); }
        }

        private UInt32 _gateway2Octets;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_gateway2_octets")]
        public UInt32 Gateway2Octets
        {
            get { return _gateway2Octets; }
            set { OnPropertyChanged(ref _gateway2Octets, value); }
        }

        private UInt16 _ethSpeed1;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_ethSpeed1")]
        public UInt16 EthernetSpeed1
        {
            get { return _ethSpeed1; }
            set { OnPropertyChanged(ref _ethSpeed1, value); }
        }

        private UInt16 _ethSpeed2;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_ethSpeed2")]
        public UInt16 EthernetSpeed2
        {
            get { return _ethSpeed2; }
            set { OnPropertyChanged(ref _ethSpeed2, value); }
        }

        private UInt16 _ipConfiguration1;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_ipConfiguration1")]
        public UInt16 IPconfiguration1
        {
            get { return _ipConfiguration1; }
            set { OnPropertyChanged(ref _ipConfiguration1, value); }
        }

        private UInt16 _ipConfiguration2;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_ipConfiguration2")]
        public UInt16 IPconfiguration2
        {
            get { return _ipConfiguration2; }
            set { OnPropertyChanged(ref _ipConfiguration2, value); }
        }

        private UInt16 _modbusDhcpTimeout;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_modbusDhcpTimeout")]
        public ushort ModbusDhcpTimeout
        {
            get { return _modbusDhcpTimeout; }
            set { OnPropertyChanged(ref _modbusDhcpTimeout, value); }
        }

        private UInt16 _additionalTcpPort;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_additionalTcpPort")]
        public UInt16 AdditionalTcpPort
        {
            get { return _additionalTcpPort; }
            set
            {
                OnPropertyChanged(ref _additionalTcpPort, value); 
            }
        }

        private UInt16 _modbusDualLanMode;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_modbusDualLanMode")]
        public UInt16 ModbusDualLanMode
        {
            get { return _modbusDualLanMode; }
            set { OnPropertyChanged(ref _modbusDualLanMode, value); }
        }

        private UInt16 _webServerViaEthernet;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_webServerViaEthernet")]
        public UInt16 WebServerViaEthernet
        {
            get { return _webServerViaEthernet; }
            set { OnPropertyChanged(ref _webServerViaEthernet, value); }
        }

        private UInt16 _modbuscontimeout;     
        ///Parameter in the 'Assembly Data Model.xml'
       [DataItem("di_modbuscon_timeout")]
        public UInt16 ModbusConnectionTimeOut
        {
            get { return _modbuscontimeout; }
            set { OnPropertyChanged(ref _modbuscontimeout, value);}
        }

        private UInt16 _writingaccess;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_writingaccess")]
        public UInt16 WritingAccess
        {
            get { return _writingaccess; }
            set { OnPropertyChanged(ref _writingaccess, value); }
        }
        
        private UInt16 _checkreferencelist;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_checkreferencelist")]
        public UInt16 CheckReferenceList
        {
            get { return _checkreferencelist; }
            set { OnPropertyChanged(ref _checkreferencelist, value); }
        }

        private UInt16 _httpsSetting;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_httpsSetting")]
        public UInt16 HttpsSetting
        {
            get { return _httpsSetting; }
            set { OnPropertyChanged(ref _httpsSetting, value); }
        }

        private UInt16 _processalarm;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_processalarm")]
        public UInt16 ProcessAlarm
        {
            get { return _processalarm; }
            set { OnPropertyChanged(ref _processalarm, value); }
        }

        private UInt16 _diagnosticalarm;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_diagnosticalarm")]
        public UInt16 DiagnosticAlarm
        {
            get { return _diagnosticalarm; }
            set { OnPropertyChanged(ref _diagnosticalarm, value); }
        }

        private UInt16 _moduleBehaviourOnFbError;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_modulebehaviourfberror")]
        public UInt16 ModuleBehaviourOnFbError
        {
            get { return _moduleBehaviourOnFbError; }
            set { OnPropertyChanged(ref _moduleBehaviourOnFbError, value); }
        }

        private UInt16 _moduleBehaviourOnHotSwap;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_modulebehaviourhotswap")]
        public UInt16 ModuleBehaviourOnHotSwap
        {
            get { return _moduleBehaviourOnHotSwap; }
            set { OnPropertyChanged(ref _moduleBehaviourOnHotSwap, value); }
        }
        
        private UInt16 _dataFormat;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_dataFormat")]
        public UInt16 DataFormat
        {
            get { return _dataFormat; }
            set { OnPropertyChanged(ref _dataFormat, value); }
        }

        private UInt16 _diagCouplerStatus;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_diagnosis_couplerstatus")]
        public UInt16 DiagCouplerStatus
        {
            get { return _diagCouplerStatus; }
            set { OnPropertyChanged(ref _diagCouplerStatus, value); }
        }

        private bool _summarizeModuleDiag;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_diagstatus_summarizedmodulediag")]
        public bool SummarizedModuleDiagnosis 
        { 
          get {return _summarizeModuleDiag;}
          set {OnPropertyChanged(ref _summarizeModuleDiag, value);}
        }
        
        private bool _sysBusError;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_diagstatus_sysbuserror")]
        public bool SysBusError
        {
            get { return _sysBusError; }
            set { OnPropertyChanged(ref _sysBusError, value); }
        }

        private bool _ioConfigError;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_diagstatus_ioconfigerror")]
        public bool IoConfigError
        {
            get { return _ioConfigError; }
            set { OnPropertyChanged(ref _ioConfigError, value); }
        }

        private bool _masterConfigError;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_diagstatus_masterconfigerror")]
        public bool MasterConfigError
        {
            get { return _masterConfigError; }
            set { OnPropertyChanged(ref _masterConfigError, value); }
        }

        private bool _regAccessError;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_diagstatus_regaccesserror")]
        public bool RegAccessError
        {
            get { return _regAccessError; }
            set { OnPropertyChanged(ref _regAccessError, value); }
        }

        private bool _forceModeActive;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_diagstatus_forcemodeactive")]
        public bool ForceModeActive
        {
            get { return _forceModeActive; }
            set { OnPropertyChanged(ref _forceModeActive, value); }
        }

        private bool _vOutError;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_diagstatus_vouterror")]
        public bool VOutError
        {
            get { return _vOutError; }
            set { OnPropertyChanged(ref _vOutError, value); }
        }

        private bool _vInError;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_diagstatus_vinerror")]
        public bool VInError
        {
            get { return _vInError; }
            set { OnPropertyChanged(ref _vInError, value); }
        }

        private UInt16 _watchDog;
        /// <summary>
        /// Parameter in the 'Assembly Data Model.xml'
        /// </summary>
        [DataItem("di_modbusWatchdog")]
        public ushort ModbusWatchDog
        {
            get { return _watchDog; }
            set { OnPropertyChanged(ref _watchDog, value); }  
        }


        /// <summary>
        /// PropertyChanged Event is used to oncalculate the IP address and Subnetmask in Integer value.
        /// </summary>
        void ModbusCouplerData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names are matched as string literals, so renaming a property without
            // updating its case here silently ends the conversion or validation for it.
            switch (e.PropertyName)
            {
                #region Valdation-IP-Modbus_TCPIP_Status
                case "IpAddress1":
                    // Only strings that pass the check are parsed, so byte.Parse below cannot
                    // throw; an invalid string leaves the last good integer value untouched and
                    // only sets the error text.
                    if (ValidateIPv4(_ipAddress1))
                    {
                        byte[] octets = _ipAddress1.Split('.').Select((r) => byte.Parse(r)).Reverse().ToArray();
                        // Setting the integer property raises PropertyChanged again and runs the
                        // "IpAddress1Octets" case, which writes the string back in canonical form;
                        // OnPropertyChanged is handed a field by reference, so the round trip
                        // stops once the value no longer changes.
                        IpAddress1Octets = (uint)octets.ConvertToType(typeof(uint));

                        //Set _error property to Empty if 'IpAddress1' properties is valid.
                        CoreDataProperties[e.PropertyName].Error = String.Empty;
                    }
                    else
                        CoreDataProperties[e.PropertyName].Error = "Enter a Valid IP address in the form X.X.X.X";
                    break;

                case "IpAddress1Octets":
                    // BitConverter.GetBytes yields the bytes in machine order, which is
                    // little-endian on the platforms .NET Framework runs on, so reversing them
                    // gives the high byte first, e.g. 0xC0A80001 gives 192, 168, 0, 1.
                    byte[] bytes1 = BitConverter.GetBytes(this._ipAddress1Octets).Reverse().ToArray();
                    // Writing the string back raises the "IpAddress1" case, which parses it again
                    // into the same integer, so the two representations stay in step without
                    // looping for ever.
                    IpAddress1 = string.Join(".", bytes1.Select(byteValue => byteValue.ToString()).ToArray());
                    break;

                case "SubnetMask1":
                    if (ValidateIPv4(SubnetMask1))
                    {
                        // Same conversion as for IpAddress1: the first written octet ends up in
                        // the high byte of the integer.
                        byte[] octets = SubnetMask1.Split('.').Select((r) => byte.Parse(r)).Reverse().ToArray();
                        SubnetMask1Octets = (uint)octets.ConvertToType(typeof(uint));
                        //Set _error property to Empty if SubnetMask1 properties is valid.

                        CoreDataProperties[e.PropertyName].Error = String.Empty;
                    }
                    else
                        CoreDataProperties[e.PropertyName].Error = "Enter a Valid IP address in the form X.X.X.X";
                    break;

                case "SubnetMask1Octets":
                    // Reverses the machine byte order so the high byte becomes the first written
                    // octet of the mask string.
                    byte[] bytes2 = BitConverter.GetBytes(this._subnetMask1Octets).Reverse().ToArray();
                    SubnetMask1 = string.Join(".", bytes2.Select(byteValue => byteValue.ToString()).ToArray());
                    break;

                case "Gateway1":
                    if (ValidateIPv4(Gateway1))
                    {
                        // Same conversion as for IpAddress1; an invalid gateway string keeps the
                        // previous Gateway1Octets value.
                        byte[] octets = Gateway1.Split('.').Select((r) => byte.Parse(r)).Reverse().ToArray();
                        Gateway1Octets = (uint)octets.ConvertToType(typeof(uint));
                        //Set _error property to Empty if Gateway1 properties is valid.

                        CoreDataProperties[e.PropertyName].Error = String.Empty;
                    }
                    else
                       CoreDataProperties[e.PropertyName].Error = "Enter a Valid IP address in the form X.X.X.X";
                    break;

                case "Gateway1Octets":
                    // Rebuilds the gateway string with the high byte first, in the same way as for
                    // the address.
                    byte[] bytes3 = BitConverter.GetBytes(this._gateway1Octets).Reverse().ToArray();
                    Gateway1 = string.Join(".", bytes3.Select(byteValue => byteValue.ToString()).ToArray());
                    break;

                // Any value above 0 is clamped to 1, so DataFormat only ever settles at 0 or 1;
                // the reassignment raises this case again, and with 1 it leaves the value
                // unchanged.
                case "DataFormat":
                    //Set DataFormat value as 1 if value is greater than 0.
                    if (this._dataFormat > 0)
                        DataFormat = 1;
                    break;
                #endregion

                #region service port
                case "IpAddress2":
                    // Port 2 follows the same string/integer round trip as port 1, with its own
                    // fields.
                    if (ValidateIPv4(_ipAddress2))
                    {
                        byte[] octets = _ipAddress2.Split('.').Select((r) => byte.Parse(r)).Reverse().ToArray();                        
                        IpAddress2Octets = (uint)octets.ConvertToType(typeof(uint));
                        //Set _error property to Empty if 'IpAddress2' properties is valid.

                        CoreDataProperties[e.PropertyName].Error = String.Empty;
                    }
                    else
                        CoreDataProperties[e.PropertyName].Error = "Enter a Valid IP address in the form X.X.X.X";
                    break;

                case "IpAddress2Octets":
                    // Reverses the machine byte order so the high byte becomes the first written
                    // octet.
                    byte[] bytes12 = BitConverter.GetBytes(this._ipAddress2Octets).Reverse().ToArray();
                    IpAddress2 = string.Join(".", bytes12.Select(byteValue => byteValue.ToString()).ToArray());
                    break;

                case "SubnetMask2":
                    if (ValidateIPv4(SubnetMask2))
                    {
                        // Same conversion as for IpAddress1, kept separate for the second port.
                        byte[] octets = SubnetMask2.Split('.').Select((r) => byte.Parse(r)).Reverse().ToArray();
                        SubnetMask2Octets = (uint)octets.ConvertToType(typeof(uint));
                        //Set _error property to Empty if SubnetMask2 properties is valid.

                        CoreDataProperties[e.PropertyName].Error = String.Empty;
                    }
                    else
                        CoreDataProperties[e.PropertyName].Error = "Enter a Valid IP address in the form X.X.X.X";
                    break;

                case "SubnetMask2Octets":
                    // Reverses the machine byte order so the high byte becomes the first written
                    // octet.
                    byte[] bytes22 = BitConverter.GetBytes(this._subnetMask2Octets).Reverse().ToArray();
                    SubnetMask2 = string.Join(".", bytes22.Select(byteValue => byteValue.ToString()).ToArray());
                    break;

                case "Gateway2":
                    if (ValidateIPv4(Gateway2))
                    {
                        // Same conversion as for IpAddress1, kept separate for the second port.
                        byte[] octets = Gateway2.Split('.').Select((r) => byte.Parse(r)).Reverse().ToArray();
                        Gateway2Octets = (uint)octets.ConvertToType(typeof(uint));
                        //Set _error property to Empty if Gateway2 properties is valid.

                        CoreDataProperties[e.PropertyName].Error = String.Empty;
                    }
                    else
                        CoreDataProperties[e.PropertyName].Error = "Enter a Valid IP address in the form X.X.X.X";
                    break;

                case "Gateway2Octets":
                    // Reverses the machine byte order so the high byte becomes the first written
                    // octet.
                    byte[] bytes32 = BitConverter.GetBytes(this._gateway2Octets).Reverse().ToArray();
                    Gateway2 = string.Join(".", bytes32.Select(byteValue => byteValue.ToString()).ToArray());
                    break;

                case "AdditionalTcpPort":

                    //Validate AdditionalTcPort value is not equal to 80 && 161.

                    if (!CoreDataProperties[e.PropertyName].InternalValidationFailed)
                    {
                        // The reserved-port check runs only when the base validation passed, so it
                        // never overwrites an error that the base validation set; 80 and 161 are
                        // refused and any other value clears the error.
                        if (this.AdditionalTcpPort == 80 || this.AdditionalTcpPort == 161)
                            CoreDataProperties[e.PropertyName].Error = Resources.ReservedValueError;
                        else
                            CoreDataProperties[e.PropertyName].Error = String.Empty;
                    }           
                    break;

                #endregion

                #region Module Specific Diagnosis

                // The status word is split into single flags, each set from a fixed bit position;
                // bits 1, 2, 4, 5, 9, 11, 12 and 15 are not mapped.
                case "DiagCouplerStatus":
                    //Divide the DiagCouplerStatus report in bit level.
                    BitArray bits = new BitArray(BitConverter.GetBytes(DiagCouplerStatus));
                    // Each flag is its own notifying property, so a change in one bit raises
                    // PropertyChanged only for that flag.
                    this.SummarizedModuleDiagnosis = bits[0];
                    this.SysBusError = bits[3];
                    this.IoConfigError = bits[6];
                    this.MasterConfigError = bits[7];
                    this.RegAccessError = bits[8];
                    this.ForceModeActive = bits[10];
                    this.VOutError = bits[13];                
                    this.VInError = bits[14];                  
                    break;
                #endregion
            }
        }

        #region Private methods

        /// <summary>
        /// checks the validation of IP Address
        /// </summary>
        private bool ValidateIPv4(string ipString)
        {
            byte tempForParsing;

            // Null, empty and whitespace-only strings are rejected before splitting, so Split is
            // never called on null.
            if (String.IsNullOrWhiteSpace(ipString))
                return false;

            string[] splitValues = ipString.Split('.');
            // Exactly four dot-separated parts are required; "1.2.3" and "1.2.3.4.5" both fail.
            if (splitValues.Length != 4)
                return false;

            return splitValues.All(r => byte.TryParse(r, out tempForParsing));
        }
        

        #endregion
    }
}
