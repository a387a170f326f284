/*
 * Holds project parameters for up to five target network ranges, each a start IP string, an end IP
 * string and a UInt16 active flag, plus a Dummy string, each exposed under a DataItem key through
 * the CoreParameterData base. The constructor scans the local wireless and ethernet interfaces and
 * fills range slots in discovery order with the first three octets of each IPv4 address plus ".1"
 * and ".254". It then calls AcceptChanges. The CustomProcessing override takes a changed property
 * name and checks the matching start/end pair with Utilities, writing error text into the
 * CoreDataProperties entries.
 */
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Attributes;
using Telsarel.Core.DataAccess.Properties;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using prp = Telsarel.ModbusCom.Dtm.DataAccess.Properties.Resources;

namespace Telsarel.ModbusCom.Dtm.DataAccess
{
    /// <summary>
    /// Contains the project data (parameters) of the top-level element.
    /// </summary>
    public class ModbusComDtmData : CoreParameterData<ModbusComDtmData>
    {
        /// <summary>
        /// Instance of logger.
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<ModbusComDtmData>.GetLogger();

        /// <summary>
        /// Initializes a new instance of the <see cref="ModbusComDtmData"/> class.
        /// This method retrieves the IPv4 addresses of the system's wireless or ethernet interfaces.
        /// For each IPv4 address found, it builds the addresses with the last byte set to 1 and 254.
        /// These addresses are then assigned to the target network start and end IP addresses.
        /// </summary>
        public ModbusComDtmData() : base(prp.DataModel)
        {
            // Assigns a value to "TargetNetworkStartIp", which contains the network IP
            GetNetworkInterfaceIpProperties();

            // AcceptChanges runs only after the detected defaults have been assigned, so whatever
            // it records about the object already includes them; calling it before the scan would
            // leave the detected ranges outside it.
            AcceptChanges();
        }

        /// <summary>
        /// Retrieves the IPv4 addresses of the system's wireless or ethernet interfaces.
        /// For each IPv4 address found, it builds the addresses with the last byte set to 1 and 254.
        /// These addresses are then assigned to the target network start and end IP addresses.
        /// </summary>
        private void GetNetworkInterfaceIpProperties()
        {
            // The whole scan sits in one try block, so an exception from enumerating interfaces or
            // reading their properties cannot escape the constructor. Slots filled before the
            // failure keep their values, and the rest stay null.
            try
            {
                // Despite its name, this counts IPv4 addresses rather than interfaces: an adapter
                // with two IPv4 addresses fills two slots. The counter keeps rising past 4, but
                // the switch has no case above 4, so only the first five addresses found are used
                // and later ones are ignored.
                var networkInterfaceCount = 0;
                // Only Wireless80211 and Ethernet adapters are considered, so loopback, tunnel and
                // other adapter types never occupy a slot. Slot order follows the order in which
                // GetAllNetworkInterfaces returns the adapters.
                foreach (var netInterface in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // Check if the network interface type is wireless or ethernet
                    if (netInterface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ||
                        netInterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                    {
                        // Every unicast address on a qualifying adapter is examined; the IPv4
                        // filter below decides which of them use a slot.
                        foreach (var ip in netInterface.GetIPProperties().UnicastAddresses)
                        {
                            // Check if the IP address is IPv4
                            if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                var inputParts = ip.Address.ToString();
                                var firstTargetNetworkIp = inputParts.Substring(0, ip.Address.ToString().LastIndexOf('.')) + ".1";
                                var lastTargetNetworkIp = inputParts.Substring(0, ip.Address.ToString().LastIndexOf('.')) + ".254";

                                // Assigns a value to "TargetNetworkStartIp" and "TargetNetworkEndIp", which contain the network IP addresses
                                switch (networkInterfaceCount)
                                {
                                    // The first IPv4 address found goes to network 1, the second
                                    // to network 2, and so on up to network 5.
                                    case 0:
                                        TargetNetwork1StartIp = firstTargetNetworkIp;
                                        TargetNetwork1EndIp = lastTargetNetworkIp;
                                        break;
                                    case 1:
                                        TargetNetwork2StartIp = firstTargetNetworkIp;
                                        TargetNetwork2EndIp = lastTargetNetworkIp;
                                        break;
                                    case 2:
                                        TargetNetwork3StartIp = firstTargetNetworkIp;
                                        TargetNetwork3EndIp = lastTargetNetworkIp;
                                        break;
                                    case 3:
                                        TargetNetwork4StartIp = firstTargetNetworkIp;
                                        TargetNetwork4EndIp = lastTargetNetworkIp;
                                        break;
                                    case 4:
                                        TargetNetwork5StartIp = firstTargetNetworkIp;
                                        TargetNetwork5EndIp = lastTargetNetworkIp;
                                        break;
                                }

                                // The increment happens only inside the IPv4 branch, so IPv6
                                // addresses and skipped adapters do not use up a slot number.
                                networkInterfaceCount += 1;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with the method name and then swallowed, so construction
                // continues to AcceptChanges with whatever was assigned so far.
                Logger.Error("Error getting network interface properties", ex, nameof(GetNetworkInterfaceIpProperties));
            }
        }

        /// <summary>
        /// TargetNetwork1 StartIP property.
        /// </summary>
        [DataItem("di_targetNw1StartIp")]
        public string TargetNetwork1StartIp
        {
            get { return _targetNetwork1StartIp; }
            // Each setter in this class hands its backing field and the new value to the base
            // OnPropertyChanged, rather than assigning the field directly.
            set { OnPropertyChanged(ref _targetNetwork1StartIp, value); }
        }
        /// <summary>
        /// Null until the constructor finds at least one qualifying IPv4 address. Each of the five
        /// start/end field pairs stays null when fewer addresses than its network number were
        /// found.
        /// </summary>
        private string _targetNetwork1StartIp;

        /// <summary>
        /// TargetNetwork1 EndIP property.
        /// </summary>
        [DataItem("di_targetNw1EndIp")]
        public string TargetNetwork1EndIp
        {
            get { return _targetNetwork1EndIp; }
            set { OnPropertyChanged(ref _targetNetwork1EndIp, value); }
        }
        /// <summary>
        /// Filled together with the matching start field in the same switch case, so a slot's start
        /// and end are both null or both set after construction.
        /// </summary>
        private string _targetNetwork1EndIp;

        /// <summary>
        /// IsTargetNetwork1Active property.
        /// </summary>
        [DataItem("di_isTargetNw1Active")]
        public UInt16 IsTargetNetwork1Active
        {
            get { return _isTargetNetwork1Active; }
            // No code in this class assigns any of the five active flags, and CustomProcessing
            // does not validate them, so they stay 0 unless set through the setter.
            set { OnPropertyChanged(ref _isTargetNetwork1Active, value); }
        }
        private UInt16 _isTargetNetwork1Active;

        /// <summary>
        /// TargetNetwork2 StartIP property.
        /// </summary>
        [DataItem("di_targetNw2StartIp")]
        public string TargetNetwork2StartIp
        {
            get { return _targetNetwork2StartIp; }
            set { OnPropertyChanged(ref _targetNetwork2StartIp, value); }
        }
        /// <summary>
        /// Holds the second IPv4 address's range start after construction, if a second address was
        /// found.
        /// </summary>
        private string _targetNetwork2StartIp;

        /// <summary>
        /// TargetNetwork EndIP property.
        /// </summary>
        [DataItem("di_targetNw2EndIp")]
        public string TargetNetwork2EndIp
        {
            get { return _targetNetwork2EndIp; }
            set { OnPropertyChanged(ref _targetNetwork2EndIp, value); }
        }
        private string _targetNetwork2EndIp;

        /// <summary>
        /// IsTargetNetwork2Active property.
        /// </summary>
        [DataItem("di_isTargetNw2Active")]
        public UInt16 IsTargetNetwork2Active
        {
            get { return _isTargetNetwork2Active; }
            set { OnPropertyChanged(ref _isTargetNetwork2Active, value); }
        }
        private UInt16 _isTargetNetwork2Active;

        /// <summary>
        /// TargetNetwork3 StartIP property.
        /// </summary>
        [DataItem("di_targetNw3StartIp")]
        public string TargetNetwork3StartIp
        {
            get { return _targetNetwork3StartIp; }
            set { OnPropertyChanged(ref _targetNetwork3StartIp, value); }
        }
        private string _targetNetwork3StartIp;

        /// <summary>
        /// TargetNetwork3 EndIP property.
        /// </summary>
        [DataItem("di_targetNw3EndIp")]
        public string TargetNetwork3EndIp
        {
            get { return _targetNetwork3EndIp; }
            set { OnPropertyChanged(ref _targetNetwork3EndIp, value); }
        }
        private string _targetNetwork3EndIp;

        /// <summary>
        /// IsTargetNetwork3Active property.
        /// </summary>
        [DataItem("di_isTargetNw3Active")]
        public UInt16 IsTargetNetwork3Active
        {
            get { return _isTargetNetwork3Active; }
            set { OnPropertyChanged(ref _isTargetNetwork3Active, value); }
        }
        private UInt16 _isTargetNetwork3Active;

        /// <summary>
        /// TargetNetwork4 StartIP property.
        /// </summary>
        [DataItem("di_targetNw4StartIp")]
        public string TargetNetwork4StartIp
        {
            get { return _targetNetwork4StartIp; }
            set { OnPropertyChanged(ref _targetNetwork4StartIp, value); }
        }
        private string _targetNetwork4StartIp;

        /// <summary>
        /// TargetNetwork4 EndIP property.
        /// </summary>
        [DataItem("di_targetNw4EndIp")]
        public string TargetNetwork4EndIp
        {
            get { return _targetNetwork4EndIp; }
            set { OnPropertyChanged(ref _targetNetwork4EndIp, value); }
        }
        private string _targetNetwork4EndIp;

        /// <summary>
        /// IsTargetNetwork4Active property.
        /// </summary>
        [DataItem("di_isTargetNw4Active")]
        public UInt16 IsTargetNetwork4Active
        {
            get { return _isTargetNetwork4Active; }
            set { OnPropertyChanged(ref _isTargetNetwork4Active, value); }
        }
        private UInt16 _isTargetNetwork4Active;

        /// <summary>
        /// Dummy property.
        /// </summary>
        [DataItem("di_dummy")]
        public string Dummy
        {
            // Not assigned by the constructor and not checked in CustomProcessing; it appears in
            // this class only as a data item with a setter.
            get { return _dummy; }
            set { OnPropertyChanged(ref _dummy, value); }
        }
        private string _dummy;

        /// <summary>
        /// TargetNetwork5 StartIP property.
        /// </summary>
        [DataItem("di_targetNw5StartIp")]
        public string TargetNetwork5StartIp
        {
            get { return _targetNetwork5StartIp; }
            set { OnPropertyChanged(ref _targetNetwork5StartIp, value); }
        }
        private string _targetNetwork5StartIp;

        /// <summary>
        /// TargetNetwork5 EndIP property.
        /// </summary>
        [DataItem("di_targetNw5EndIp")]
        public string TargetNetwork5EndIp
        {
            get { return _targetNetwork5EndIp; }
            set { OnPropertyChanged(ref _targetNetwork5EndIp, value); }
        }
        private string _targetNetwork5EndIp;

        /// <summary>
        /// IsTargetNetwork5Active property.
        /// </summary>
        [DataItem("di_isTargetNw5Active")]
        public UInt16 IsTargetNetwork5Active
        {
            get { return _isTargetNetwork5Active; }
            set { OnPropertyChanged(ref _isTargetNetwork5Active, value); }
        }
        private UInt16 _isTargetNetwork5Active;

        /// <summary>
        /// Custom Processing method to validate the IP Address
        /// </summary>
        /// <param name="propertyName">The property name to validate.</param>
        protected override void CustomProcessing(string propertyName)
        {
            // Each of the ten cases handles one start or end IP property. Any other name, such as
            // an active flag or Dummy, matches no case and is not validated. Values and errors are
            // read from and written to the CoreDataProperties entry keyed by the property name.
            switch (propertyName)
            {
                case nameof(TargetNetwork1StartIp):
                    {
                        // The edited value comes from the CoreDataProperties entry rather than the
                        // backing field and is checked for IP syntax first.
                        var startIp = CoreDataProperties[nameof(TargetNetwork1StartIp)].Value;
                        if (!Utilities.IsIpAddressValid(startIp))
                        {
                            // The message joins two core resource strings with ". " and is set
                            // only on the edited property.
                            CoreDataProperties[nameof(TargetNetwork1StartIp)].Error =
                                Resources.InvalidValueError + ". " + Resources.InvalidIPAddressError;
                            // Leaving early skips the pair comparison, so the partner's Error is
                            // not touched while the edited value is malformed.
                            break;
                        }

                        var endIp = CoreDataProperties[nameof(TargetNetwork1EndIp)].Value;
                        // If the partner end IP is not valid, nothing is written. The edited
                        // property then keeps whatever Error it had before, for example an
                        // ordering error from an earlier edit.
                        if (Utilities.IsIpAddressValid(endIp))
                        {
                            // In every case, including the end-IP cases, the arguments are passed
                            // as start and then end. That keeps the comparison's meaning the same
                            // whichever side was edited.
                            if (Utilities.CompareIpAddress(startIp, endIp))
                            {
                                // Both errors are cleared, not just the edited one. For example,
                                // if an earlier end edit was flagged against this start, a later
                                // start edit that CompareIpAddress accepts also removes the end's
                                // error.
                                CoreDataProperties[nameof(TargetNetwork1StartIp)].Error = string.Empty;
                                CoreDataProperties[nameof(TargetNetwork1EndIp)].Error = string.Empty;
                            }
                            else
                            {
                                // The message template comes from the core Resources, and the two
                                // field labels come from this module's resources (prp). On a
                                // rejected pair, only the start property, the one being edited
                                // here, receives the error.
                                CoreDataProperties[nameof(TargetNetwork1StartIp)].Error = String.Format(Resources.LowerLimitMustBeLesserError, prp.StartIPAddress, prp.EndIPAddress);
                            }
                        }
                        break;
                    }

                // The mirror image of the start case. The end value is checked for syntax first,
                // then compared against the start value when that is also valid.
                case nameof(TargetNetwork1EndIp):
                    {
                        var endIp = CoreDataProperties[nameof(TargetNetwork1EndIp)].Value;
                        if (!Utilities.IsIpAddressValid(endIp))
                        {
                            CoreDataProperties[nameof(TargetNetwork1EndIp)].Error =
                                Resources.InvalidValueError + ". " + Resources.InvalidIPAddressError;
                            // As in the start case, a malformed end value leaves the start
                            // property's Error untouched.
                            break;
                        }

                        var startIp = CoreDataProperties[nameof(TargetNetwork1StartIp)].Value;
                        // When the start value is malformed, no comparison is made and nothing is
                        // written for this edit.
                        if (Utilities.IsIpAddressValid(startIp))
                        {
                            if (Utilities.CompareIpAddress(startIp, endIp))
                            {
                                CoreDataProperties[nameof(TargetNetwork1StartIp)].Error = string.Empty;
                                CoreDataProperties[nameof(TargetNetwork1EndIp)].Error = string.Empty;
                            }
                            else
                            {
                                // The labels are passed in the opposite order to the start case,
                                // end first and then start, to fit the upper-limit message. Only
                                // the end property receives the error.
                                CoreDataProperties[nameof(TargetNetwork1EndIp)].Error = string.Format(Resources.UpperLimitMustBeGreaterError, prp.EndIPAddress, prp.StartIPAddress);
                            }
                           
                        }
                        break;
                    }

                // Network 2 start: the same checks as network 1 start, applied to the network 2
                // pair.
                case nameof(TargetNetwork2StartIp):
                    {
                        var startIp = CoreDataProperties[nameof(TargetNetwork2StartIp)].Value;
                        if (!Utilities.IsIpAddressValid(startIp))
                        {
                            CoreDataProperties[nameof(TargetNetwork2StartIp)].Error =
                                Resources.InvalidValueError + ". " + Resources.InvalidIPAddressError;
                            break;
                        }

                        var endIp = CoreDataProperties[nameof(TargetNetwork2EndIp)].Value;
                        if (Utilities.IsIpAddressValid(endIp))
                        {
                            if (Utilities.CompareIpAddress(startIp, endIp))
                            {
                                CoreDataProperties[nameof(TargetNetwork2StartIp)].Error = string.Empty;
                                CoreDataProperties[nameof(TargetNetwork2EndIp)].Error = string.Empty;
                            }
                            else
                            {
                                CoreDataProperties[nameof(TargetNetwork2StartIp)].Error = String.Format(Resources.LowerLimitMustBeLesserError, prp.StartIPAddress, prp.EndIPAddress);
                            }
                        }
                        break;
                    }

                // Network 2 end: the same checks as network 1 end, applied to the network 2 pair.
                case nameof(TargetNetwork2EndIp):
                    {
                        var endIp = CoreDataProperties[nameof(TargetNetwork2EndIp)].Value;
                        if (!Utilities.IsIpAddressValid(endIp))
                        {
                            CoreDataProperties[nameof(TargetNetwork2EndIp)].Error =
                                Resources.InvalidValueError + ". " + Resources.InvalidIPAddressError;
                            break;
                        }

                        var startIp = CoreDataProperties[nameof(TargetNetwork2StartIp)].Value;
                        if (Utilities.IsIpAddressValid(startIp))
                        {
                            if (Utilities.CompareIpAddress(startIp, endIp))
                            {
                                CoreDataProperties[nameof(TargetNetwork2StartIp)].Error = string.Empty;
                                CoreDataProperties[nameof(TargetNetwork2EndIp)].Error = string.Empty;
                            }
                            else
                            {
                                CoreDataProperties[nameof(TargetNetwork2EndIp)].Error = String.Format(Resources.UpperLimitMustBeGreaterError, prp.EndIPAddress, prp.StartIPAddress);
                            }
                        }
                        break;
                    }

                // Network 3 start: syntax check, then a start-then-end comparison against network
                // 3 end when that is valid.
                case nameof(TargetNetwork3StartIp):
                    {
                        var startIp = CoreDataProperties[nameof(TargetNetwork3StartIp)].Value;
                        if (!Utilities.IsIpAddressValid(startIp))
                        {
                            CoreDataProperties[nameof(TargetNetwork3StartIp)].Error =
                                Resources.InvalidValueError + ". " + Resources.InvalidIPAddressError;
                            break;
                        }

                        var endIp = CoreDataProperties[nameof(TargetNetwork3EndIp)].Value;
                        if (Utilities.IsIpAddressValid(endIp))
                        {
                            if (Utilities.CompareIpAddress(startIp, endIp))
                            {
                                CoreDataProperties[nameof(TargetNetwork3StartIp)].Error = string.Empty;
                                CoreDataProperties[nameof(TargetNetwork3EndIp)].Error = string.Empty;
                            }
                            else
                            {
                                CoreDataProperties[nameof(TargetNetwork3StartIp)].Error = String.Format(Resources.LowerLimitMustBeLesserError, prp.StartIPAddress, prp.EndIPAddress);
                            }
                        }
                        break;
                    }

                // Network 3 end: syntax check, then the same start-then-end comparison against
                // network 3 start.
                case nameof(TargetNetwork3EndIp):
                    {
                        var endIp = CoreDataProperties[nameof(TargetNetwork3EndIp)].Value;
                        if (!Utilities.IsIpAddressValid(endIp))
                        {
                            CoreDataProperties[nameof(TargetNetwork3EndIp)].Error =
                                Resources.InvalidValueError + ". " + Resources.InvalidIPAddressError;
                            break;
                        }

                        var startIp = CoreDataProperties[nameof(TargetNetwork3StartIp)].Value;
                        if (Utilities.IsIpAddressValid(startIp))
                        {
                            if (Utilities.CompareIpAddress(startIp, endIp))
                            {
                                CoreDataProperties[nameof(TargetNetwork3StartIp)].Error = string.Empty;
                                CoreDataProperties[nameof(TargetNetwork3EndIp)].Error = string.Empty;
                            }
                            else
                            {
                                CoreDataProperties[nameof(TargetNetwork3EndIp)].Error = String.Format(Resources.UpperLimitMustBeGreaterError, prp.EndIPAddress, prp.StartIPAddress);
                            }
                        }
                        break;
                    }

                // Network 4 start, following the same pattern; an ordering error lands on the
                // start property only.
                case nameof(TargetNetwork4StartIp):
                    {
                        var startIp = CoreDataProperties[nameof(TargetNetwork4StartIp)].Value;
                        if (!Utilities.IsIpAddressValid(startIp))
                        {
                            CoreDataProperties[nameof(TargetNetwork4StartIp)].Error =
                                Resources.InvalidValueError + ". " + Resources.InvalidIPAddressError;
                            break;
                        }

                        var endIp = CoreDataProperties[nameof(TargetNetwork4EndIp)].Value;
                        if (Utilities.IsIpAddressValid(endIp))
                        {
                            if (Utilities.CompareIpAddress(startIp, endIp))
                            {
                                CoreDataProperties[nameof(TargetNetwork4StartIp)].Error = string.Empty;
                                CoreDataProperties[nameof(TargetNetwork4EndIp)].Error = string.Empty;
                            }
                            else
                            {
                                CoreDataProperties[nameof(TargetNetwork4StartIp)].Error = String.Format(Resources.LowerLimitMustBeLesserError, prp.StartIPAddress, prp.EndIPAddress);
                            }
                        }
                        break;
                    }

                // Network 4 end, following the same pattern; an ordering error lands on the end
                // property only.
                case nameof(TargetNetwork4EndIp):
                    {
                        var endIp = CoreDataProperties[nameof(TargetNetwork4EndIp)].Value;
                        if (!Utilities.IsIpAddressValid(endIp))
                        {
                            CoreDataProperties[nameof(TargetNetwork4EndIp)].Error =
                                Resources.InvalidValueError + ". " + Resources.InvalidIPAddressError;
                            break;
                        }

                        var startIp = CoreDataProperties[nameof(TargetNetwork4StartIp)].Value;
                        if (Utilities.IsIpAddressValid(startIp))
                        {
                            if (Utilities.CompareIpAddress(startIp, endIp))
                            {
                                CoreDataProperties[nameof(TargetNetwork4StartIp)].Error = string.Empty;
                                CoreDataProperties[nameof(TargetNetwork4EndIp)].Error = string.Empty;
                            }
                            else
                            {
                                CoreDataProperties[nameof(TargetNetwork4EndIp)].Error = String.Format(Resources.UpperLimitMustBeGreaterError, prp.EndIPAddress, prp.StartIPAddress);
                            }
                        }
                        break;
                    }

                // Network 5 start: the last range slot the constructor can fill, validated the
                // same way as the others.
                case nameof(TargetNetwork5StartIp):
                    {
                        var startIp = CoreDataProperties[nameof(TargetNetwork5StartIp)].Value;
                        if (!Utilities.IsIpAddressValid(startIp))
                        {
                            CoreDataProperties[nameof(TargetNetwork5StartIp)].Error =
                                Resources.InvalidValueError + ". " + Resources.InvalidIPAddressError;
                            break;
                        }

                        var endIp = CoreDataProperties[nameof(TargetNetwork5EndIp)].Value;
                        if (Utilities.IsIpAddressValid(endIp))
                        {
                            if (Utilities.CompareIpAddress(startIp, endIp))
                            {
                                CoreDataProperties[nameof(TargetNetwork5StartIp)].Error = string.Empty;
                                CoreDataProperties[nameof(TargetNetwork5EndIp)].Error = string.Empty;
                            }
                            else
                            {
                                CoreDataProperties[nameof(TargetNetwork5StartIp)].Error = String.Format(Resources.LowerLimitMustBeLesserError, prp.StartIPAddress, prp.EndIPAddress);
                            }
                        }
                        break;
                    }

                // Network 5 end: the last case, validated the same way. There is no default
                // branch, so names not listed above fall through silently.
                case nameof(TargetNetwork5EndIp):
                    {
                        var endIp = CoreDataProperties[nameof(TargetNetwork5EndIp)].Value;
                        if (!Utilities.IsIpAddressValid(endIp))
                        {
                            CoreDataProperties[nameof(TargetNetwork5EndIp)].Error =
                                Resources.InvalidValueError + ". " + Resources.InvalidIPAddressError;
                            break;
                        }

                        var startIp = CoreDataProperties[nameof(TargetNetwork5StartIp)].Value;
                        if (Utilities.IsIpAddressValid(startIp))
                        {
                            if (Utilities.CompareIpAddress(startIp, endIp))
                            {
                                CoreDataProperties[nameof(TargetNetwork5StartIp)].Error = string.Empty;
                                CoreDataProperties[nameof(TargetNetwork5EndIp)].Error = string.Empty;
                            }
                            else
                            {
                                CoreDataProperties[nameof(TargetNetwork5EndIp)].Error = String.Format(Resources.UpperLimitMustBeGreaterError, prp.EndIPAddress, prp.StartIPAddress);
                            }
                        }
                        break;
                    }
            }
        }
    }
}
