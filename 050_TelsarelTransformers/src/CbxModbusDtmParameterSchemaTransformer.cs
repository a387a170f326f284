namespace Telsarel.Transformers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    using Fdt;
    using Cynorix.Dtm;
    using Cynorix.Dtm.Channels;
    using Cynorix.Dtm.IO;
    using Cynorix.Dtm.Network;
    using Cynorix.Dtm.Network.Modbus;
    using Fdt.Transformers;

    /// <summary>
    /// This class implements the <see cref="DtmParameterSchemaTransformer"/> class.
    /// It supports the operation to handle with modbus xml protocols.
    /// </summary>
    internal class CbxModbusDtmParameterSchemaTransformer : DtmParameterSchemaTransformer
    {
        /// <summary>
        /// The namespace for FDT xml DataType elements.
        /// </summary>
        private static readonly XNamespace NsFdtDataType;

        /// <summary>
        /// The namespace for DTM parameter XML elements.
        /// </summary>
        private static readonly XNamespace NsFdtParam;

        /// <summary>
        /// Namespace of the inline schema.
        /// </summary>
        private static readonly XNamespace NsInlineSchema;

        /// <summary>
        /// The namespace for ModbusAddress XML elements.
        /// </summary>
        private static readonly XNamespace NsModbusAddress;

        /// <summary>
        /// The namespace for FDT xml Modbus (communication) elements.
        /// </summary>
        private static readonly XNamespace NsModbusCommunication;

        /// <summary>
        /// Initialises static members of the <see cref="CbxModbusDtmParameterSchemaTransformer" /> class.
        /// </summary>
        static CbxModbusDtmParameterSchemaTransformer()
        {
            // These URIs are the XML namespaces the document's elements are matched by, so lookups
            // below rely on them matching the document exactly.
            NsModbusCommunication = "x-schema:FDTModbusCommunicationSchema.xml";
            NsFdtDataType = "x-schema:FDTDataTypesSchema.xml";
            NsFdtParam = "x-schema:DTMParameterSchema.xml";
            NsModbusAddress = "x-schema:FDTModbusAddressSchema.xml";
            NsInlineSchema = "x-schema:#inlineSchema";
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="CbxModbusDtmParameterSchemaTransformer"/> class.
        /// </summary>
        public CbxModbusDtmParameterSchemaTransformer()
        {
        }

        /// <summary>
        /// Gets the protocol identifiers that supported by this protocol transformer.
        /// </summary>
        /// <remarks>
        /// Usually, a protocol transformer supports only a single protocol. less used communication revisions of
        /// a protocol can be supported by a single protocol transformer (e.g. Profibus-PA and Profibus-DP).
        /// </remarks>
        /// <value>
        /// The protocol identifiers that supported by this protocol transformer.
        /// </value>
        public override Guid[] ProtocolId
        {
            get
            {
                // Only the serial protocol id is listed here, although ChangeAddress and
                // CreateDeviceInformationXml also branch on the Modbus TCP protocol id.
                return new[] { Definitions.ProtocolGuid };
            }
        }

        /// <summary>
        /// Changes the address information existing in the parameter document.
        /// </summary>
        /// <param name="oldParameterDocument">The parameter document.</param>
        /// <param name="newAddress">The new device address information.</param>
        /// <param name="activeProtocolId">The active protocol identifier.</param>
        /// <returns>
        /// The parameter document including the new address info.
        /// </returns>
        public override string ChangeAddress(string oldParameterDocument, AddressInfo newAddress, List<Guid> activeProtocolId)
        {
            string newParameterDocument;
            ModbusDeviceAddress modbusDeviceAddress;

            // get the correct modbus address
            modbusDeviceAddress = GetModbusAddress(ref newAddress);

            // handling for existing bus not needed
            if (null == modbusDeviceAddress)
            {
                // A null newAddress, or one without a serial or TCP Modbus entry, returns the
                // input document unchanged and raises no exception.
                return oldParameterDocument;
            }

            // The address is verified before the document is parsed, so a bad address fails with
            // its own message instead of the schema-compliance message below.
            try
            {
                // verify address information
                modbusDeviceAddress.Verify();
            }
            catch (Exception exp)
            {
                // throw new fdt xml transformation exception
                throw new FdtXmlTransformationException("Invalid parameter newAddress.", exp);
            }

            // Every exception in this block is rethrown as the schema-compliance error, including
            // the null slave address and missing attribute errors; the original is kept as the
            // inner exception.
            try
            {
                // transform xml string to xml element
                var rootElement = GetRootFromXml(oldParameterDocument);

                // use element/data and change the SlaveAddress
                var dtmElement = GetElementWithCheck(rootElement, NsParameters, "DtmDevice");

                // check if the device information is existing
                if (activeProtocolId.Count == 1)
                {
                    // The document is changed only when exactly one protocol is active. With none
                    // or several, it is only reparsed and written back out.
                    if (activeProtocolId[0] == Definitions.ProtocolGuid)
                    {
                        // implicit cast to ModbusDeviceSerialAddress
                        byte? slaveAddress = ((ModbusDeviceSerialAddress)modbusDeviceAddress).SlaveAddress;
                        // GetModbusAddress returns the first Modbus entry found, so the cast only
                        // holds if that entry is a serial address. A null slave address is
                        // rejected here instead of writing an empty value.
                        if (!slaveAddress.HasValue)
                        {
                            throw new FdtXmlTransformationException("provided address is null");
                        }

                        SetSerialAddressFromDtmDevice(dtmElement, slaveAddress.Value);
                    }
                    else if (activeProtocolId[0] == Fdt.Modbus.ModbusTCPInfo.ProtocolId)
                    {
                        // implicit cast to ModbusDeviceTcpAddress
                        string tcpAddress = ((ModbusDeviceTcpAddress)modbusDeviceAddress).TcpAddress;
                        // A null port or slave address leaves the existing attribute in the
                        // document as it is. The TCP address is always written.
                        int? port = ((ModbusDeviceTcpAddress)modbusDeviceAddress).TcpPort;
                        int? slaveAddress = ((ModbusDeviceTcpAddress)modbusDeviceAddress).SlaveAddress;

                        // Only attributes that already exist on a ModbusTCP element are changed;
                        // none are added.
                        SetIpAddressFromDtmDevice(dtmElement, tcpAddress, port, slaveAddress);
                    }
                }

                // return the string of xml element root
                newParameterDocument = rootElement.ToString();
            }
            catch (Exception exp)
            {
                throw new FdtXmlTransformationException("XML does not comply with DTMParameterSchema definition.", exp);
            }

            return newParameterDocument;
        }

        /// <summary>
        /// Changes the address information existing in the parameter document.
        /// </summary>
        /// <param name="oldParameterDocument">The parameter document.</param>
        /// <param name="newAddress">Network data information.</param>
        /// <param name="activeProtocolId">The active protocol identifier.</param>
        /// <returns>
        /// The parameter document including the new network data info.
        /// </returns>
        public override string ChangeNetworkDataInfo(string oldParameterDocument, NetworkDataInfo newAddress, List<Guid> activeProtocolId)
        {
            // not used in cbx2
            return oldParameterDocument;
        }

        /// <summary>
        /// Creates the address information object to configure.
        /// </summary>
        /// <param name="protocolId">The protocol identifier.</param>
        /// <returns>
        /// The initial <see cref="AddressInfo" /> type object.
        /// </returns>
        public static AddressInfo CreateAddressInfo(Guid protocolId)
        {
            // For a protocol id that is neither serial nor TCP, the returned object carries no
            // device address set by this method.
            AddressInfo newAddressinfo = new AddressInfo(protocolId);

            if (protocolId == Definitions.ProtocolGuid)
            {
                // Create the initial serial address
                ModbusDeviceSerialAddress devAddress = new ModbusDeviceSerialAddress((byte)0);
                // Index 0 with slave address 0 is a starting value that the read step overwrites
                // from the document.
                DeviceAddress<ModbusDeviceSerialAddress> serialAddress = new DeviceAddress<ModbusDeviceSerialAddress>(0, devAddress);
                newAddressinfo.DeviceAddresses = new Fdt.FdtList<DeviceAddress>(serialAddress);

                return newAddressinfo;
            }
            else if (protocolId == Fdt.Modbus.ModbusTCPInfo.ProtocolId)
            {
                // Create the initial IP address
                ModbusDeviceTcpAddress tcpip = new ModbusDeviceTcpAddress(string.Empty);
                // Index 0 with an empty TCP address is the starting value; port and slave address
                // are filled in only when the document gives them.
                DeviceAddress<ModbusDeviceTcpAddress> tcpAddress = new DeviceAddress<ModbusDeviceTcpAddress>(0, tcpip);
                newAddressinfo.DeviceAddresses = new Fdt.FdtList<DeviceAddress>(tcpAddress);
            }

            return newAddressinfo;
        }

        #region << CREATE >> methods

        /// <summary>
        /// Creates the communication channel reference, within a channelItemList.
        /// </summary>
        /// <param name="items">List of <see cref="ChannelItem"/>s</param>
        /// <param name="channelRefs">The XElement to add to.</param>
        private static void CreateCommunicationChannelReference(FdtList<ChannelItem> items, XElement channelRefs)
        {
            // channels
            if (null != items)
            {
                // Recursion is depth-first, so a group's references appear in place, in item
                // order, among those of its siblings.
                foreach (var childItem in items)
                {
                    // The item type and group checks are separate ifs, so an item that matches
                    // both adds its own reference and its children's.
                    if (childItem is CommunicationChannelItem)
                    {
                        string idref = ((CommunicationChannelItem)childItem).Id;
                        XElement child = new XElement(
                                NsFdtDataType + "ChannelReference",
                                new XAttribute("idref", idref));
                        channelRefs.Add(child);
                    }

                    // check if this element is a group type
                    if (childItem is ModuleChannelGroup)
                    {
                        CreateCommunicationChannelReference(((ModuleChannelGroup)childItem).ChannelItems, channelRefs);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the device information XML.
        /// </summary>
        /// <param name="addressInfo">The address information of this device.</param>
        /// <param name="processDataInfo">The process data information of this device.</param>
        /// <param name="channelInfo">The communication channel information of this device.</param>
        /// <param name="networkDataInfo">The network data information of this device.</param>
        /// <param name="systemGuiLabel">The system GUI label.</param>
        /// <param name="activeProtocolId">The active protocol identifier.</param>
        /// <returns>
        /// The XNode object.
        /// </returns>
        /// <exception cref="FdtXmlTransformationException">
        /// The created exception wraps any validation exception.
        /// </exception>
        protected override XElement CreateDeviceInformationXml(
            AddressInfo addressInfo,
            ProcessDataInfo processDataInfo,
            CommunicationChannelInfo channelInfo,
            NetworkDataInfo networkDataInfo,
            string systemGuiLabel,
            List<Guid> activeProtocolId)
        {
            // "DtmDevice" root element
            XElement dtmDevice = new XElement(
                    NsFdtParam + "DtmDevice",
                    new XAttribute(NsFdtDataType + "tag", systemGuiLabel));

            // Process data references are added first and communication channel references after
            // them, and this order carries into the document.
            XElement channelRefs = new XElement(NsFdtDataType + "ChannelReferences");

            // publish the process data item ids
            if (processDataInfo != null)
            {
                CreateProcessChannelReference(processDataInfo.ProcessDataItems, channelRefs);
            }

            // publish the communication channel item ids
            if (channelInfo != null)
            {
                CreateCommunicationChannelReference(channelInfo.ChannelItems, channelRefs);
            }

            // add child element to parent only if there are applicable channels
            if (channelRefs.Elements().Count() > 0)
            {
                // An empty ChannelReferences element is left out of the document entirely.
                dtmDevice.Add(channelRefs);
            }

            // "BusInformation" sub element
            XElement busInfo = new XElement(
                NsFdtParam + "BusInformation",
                new XAttribute(NsFdtDataType + "busCategory", addressInfo.ProtocolId.ToString()));

            // "UserDefinedBus" sub element
            XElement busInformation = new XElement(
                NsFdtParam + "UserDefinedBus",
                new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            // An empty list is rejected only after the channel references are built, but before
            // any bus element is added.
            if (activeProtocolId.Count == 0)
            {
                throw new FdtXmlTransformationException("The provided list 'activeProtocolId' is empty.");
            }

            // Each active protocol adds its own element to UserDefinedBus. Unknown ids are
            // skipped, and a protocol without a matching address adds nothing, which can leave
            // UserDefinedBus empty.
            foreach (Guid protId in activeProtocolId)
            {
                if (protId == Definitions.ProtocolGuid)
                {
                    // "ModbusSerial" sub element
                    ModbusDeviceAddress modbusAddress = GetModbusAddressForProtocol(ref addressInfo, protId);

                    // check for exiting modbus serial element
                    if (null != modbusAddress)
                    {
                        try
                        {
                            // verify address information
                            modbusAddress.Verify();
                        }
                        catch (Exception exp)
                        {
                            // throw new fdt xml transformation exception
                            throw new FdtXmlTransformationException("Invalid parameter addressInfo.", exp);
                        }

                        // implicit cast to modbus serial address
                        XElement serialAddress = new XElement(NsModbusAddress + "ModbusSerial");
                        // The address is verified first. A null byte? gives an empty string, and a
                        // value such as 17 is written as "17".
                        XAttribute serAttAddress = new XAttribute("slaveAddress", ((ModbusDeviceSerialAddress)modbusAddress).SlaveAddress.ToString());
                        serialAddress.Add(serAttAddress);

                        busInformation.Add(serialAddress);
                    }
                }
                else if (protId == Fdt.Modbus.ModbusTCPInfo.ProtocolId)
                {
                    // "ModbusTCP" sub element
                    ModbusDeviceAddress modbusAddress = GetModbusAddressForProtocol(ref addressInfo, protId);

                    // check for exiting modbus TCP element
                    if (null != modbusAddress)
                    {
                        try
                        {
                            // verify address information
                            modbusAddress.Verify();
                        }
                        catch (Exception exp)
                        {
                            // throw new fdt xml transformation exception
                            throw new FdtXmlTransformationException("Invalid parameter addressInfo.", exp);
                        }

                        // implicit cast to modbus tcp address
                        XElement tcpipXml = new XElement(NsModbusAddress + "ModbusTCP");
                        XAttribute tcpAttAddress = new XAttribute("tcpAddress", ((ModbusDeviceTcpAddress)modbusAddress).TcpAddress);
                        // A null port is written as an empty attribute, which the read step treats
                        // as absent and leaves the default in place.
                        XAttribute tcpAttPort = new XAttribute("tcpPort", ((ModbusDeviceTcpAddress)modbusAddress).TcpPort.ToString());
                        XAttribute tcpAttSlaveAddress = new XAttribute("slaveAddress", ((ModbusDeviceTcpAddress)modbusAddress).SlaveAddress.ToString());
                        // Attributes are added in the order tcpAddress, tcpPort, slaveAddress.
                        tcpipXml.Add(tcpAttAddress);
                        tcpipXml.Add(tcpAttPort);

                        // always add slaveAddress attribute.
                        tcpipXml.Add(tcpAttSlaveAddress);
                        busInformation.Add(tcpipXml);
                    }
                }
            }

            // add all sub elements
            busInfo.Add(busInformation);
            dtmDevice.Add(busInfo);

            return dtmDevice;
        }

        /// <summary>
        /// Creates the process channel reference.
        /// </summary>
        /// <param name="items">List of <see cref="ProcessDataItem"/>s.</param>
        /// <param name="channelRefs">The XElement to add to.</param>
        private static void CreateProcessChannelReference(FdtList<ProcessDataItem> items, XElement channelRefs)
        {
            // channels
            if (null != items)
            {
                foreach (var childItem in items)
                {
                    if (childItem is IOSignalInfo)
                    {
                        string idref = (childItem as IOSignalInfo).Id;
                        XElement child = new XElement(
                                NsFdtDataType + "ChannelReference",
                                new XAttribute("idref", idref));
                        channelRefs.Add(child);
                    }

                    // check if this element is a group type
                    if (childItem is ProcessDataGroup)
                    {
                        CreateProcessChannelReference((childItem as ProcessDataGroup).ProcessDataItems, channelRefs);
                    }
                }
            }
        }

        #endregion

        #region << GET >> methods

        /// <summary>
        /// Gets the modbus address of given DeviceAddress. only to get a single modbus address type.
        /// Returns null when not found.
        /// </summary>
        /// <param name="addressInfo">The address information.</param>
        /// <returns>
        /// returns ModbusSerial or ModbusTCP address or null
        /// </returns>
        private static ModbusDeviceAddress GetModbusAddress(ref AddressInfo addressInfo)
        {
            // The first serial or TCP entry wins, whatever protocol is active. Other entry types
            // are passed over.
            if (null != addressInfo)
            {
                if (addressInfo.DeviceAddresses == null)
                {
                    return null;
                }

                foreach (var busAddress in addressInfo.DeviceAddresses)
                {
                    if (busAddress is DeviceAddress<ModbusDeviceSerialAddress>)
                    {
                        return ((DeviceAddress<ModbusDeviceSerialAddress>)busAddress).ProtocolSpecificDeviceAddress;
                    }
                    if (busAddress is DeviceAddress<ModbusDeviceTcpAddress>)
                    {
                        return ((DeviceAddress<ModbusDeviceTcpAddress>)busAddress).ProtocolSpecificDeviceAddress;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the modbus address of given DeviceAddress.
        /// </summary>
        /// <param name="addressInfo">The address information.</param>
        /// <param name="protocolId">The protocol Identifier.</param>
        /// <returns>
        /// returns ModbusSerial or ModbusTCP address or null
        /// </returns>
        private static ModbusDeviceAddress GetModbusAddressForProtocol(ref AddressInfo addressInfo, Guid protocolId)
        {
            if (null != addressInfo)
            {
                if (addressInfo.DeviceAddresses == null)
                {
                    return null;
                }

                foreach (var busAddress in addressInfo.DeviceAddresses)
                {
                    // An entry matches only if its type agrees with the requested protocol, so a
                    // TCP entry is never returned for the serial id, and the reverse.
                    if (protocolId == Definitions.ProtocolGuid && busAddress is DeviceAddress<ModbusDeviceSerialAddress>)
                    {
                        return ((DeviceAddress<ModbusDeviceSerialAddress>)busAddress).ProtocolSpecificDeviceAddress;
                    }
                    if (protocolId == Fdt.Modbus.ModbusTCPInfo.ProtocolId && busAddress is DeviceAddress<ModbusDeviceTcpAddress>)
                    {
                        return ((DeviceAddress<ModbusDeviceTcpAddress>)busAddress).ProtocolSpecificDeviceAddress;
                    }
                }
            }

            return null;
        }

        #endregion

        #region << READ >> methods

        /// <summary>
        /// Reads the protocol specific information from XML.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="addressInfo">Address Information.</param>
        /// <param name="networkDataInfo">Network Data Info.</param>
        /// <param name="activeProtocolId">The active protocol identifier.</param>
        protected override void ReadProtocolSpecificInformationFromXml(
                 XElement root,
                 ref AddressInfo addressInfo,
                 ref NetworkDataInfo networkDataInfo,
                 out List<Guid> activeProtocolId)
        {
            // element "DtmDevice"
            var dtmDevice = GetElementWithCheck(root, NsFdtParam, "DtmDevice");
            // Each missing level is turned into an exception that names the element, and the
            // search stops there.
            if (null == dtmDevice)
            {
                throw new FdtXmlTransformationException(
                    "The expected element 'DtmDevice' could not be found in the provided xml.");
            }

            // element "BusInformation"
            var busInfo = GetElementWithCheck(dtmDevice, NsFdtParam, "BusInformation");
            if (null == busInfo)
            {
                throw new FdtXmlTransformationException(
                    "The expected element 'BusInformation' could not be found in the provided xml.");
            }

            // element "UserDefinedBus"
            var userDefinedBus = GetElementWithCheck(busInfo, NsFdtParam, "UserDefinedBus");
            if (null == userDefinedBus)
            {
                throw new FdtXmlTransformationException(
                    "The expected element 'userDefinedBus' could not be found in the provided xml.");
            }

            // element "ModbusSerial"
            XElement modbusSerial = null;
            if (null == modbusSerial)
            {
                modbusSerial = GetElementWithCheck(userDefinedBus, NsModbusAddress, "ModbusSerial");
            }

            XElement modbusTcp = null;
            if (null == modbusSerial)
            {
                modbusTcp = GetElementWithCheck(userDefinedBus, NsModbusAddress, "ModbusTCP");
            }

            //// when we have no serial or network address 
            if (modbusSerial == null && modbusTcp == null)
            {
                throw new FdtXmlTransformationException(
                    "The xml document could not found the expected element either 'ModbusSerial' or 'ModbusTCP'.");
            }

            // The list holds the protocol whose element was found; the TCP element is read only
            // when there is no serial element.
            activeProtocolId = new List<Guid>();

            // element "SlaveAdress" - Serial
            if (null != modbusSerial)
            {
                activeProtocolId.Add(Definitions.ProtocolGuid);

                var slaveAddressAtt = GetAttributeWithCheck(modbusSerial, "slaveAddress");
                if (null != slaveAddressAtt)
                {
                    // addressInfo must not be empty!
                    //// addressInfo already exists return existing
                    if (null == addressInfo)
                    {
                        // A missing addressInfo is created for the serial protocol, so the caller
                        // receives a new object through ref.
                        addressInfo = CreateAddressInfo(Definitions.ProtocolGuid);
                    }
                    else
                    {
                        // An existing addressInfo must pass verification before it is reused.
                        // Otherwise the read fails.
                        try
                        {
                            // verify address information
                            addressInfo.Verify();
                        }
                        catch (Exception exp)
                        {
                            // throw new fdt xml transformation exception
                            throw new FdtXmlTransformationException("Invalid Address Information", exp);
                        }

                        if (null == GetModbusAddressForProtocol(ref addressInfo, Definitions.ProtocolGuid))
                        {
                            // An addressInfo without a serial entry is replaced as a whole, not
                            // merged, and any other entries it held are dropped.
                            addressInfo = CreateAddressInfo(Definitions.ProtocolGuid);
                        }
                    }

                    // adressInfo is now created. return the correct address pointer
                    ModbusDeviceAddress devAddress = GetModbusAddressForProtocol(ref addressInfo, Definitions.ProtocolGuid);

                    // type changes are not supported - cast only
                    if (devAddress is ModbusDeviceSerialAddress)
                    {
                        ((ModbusDeviceSerialAddress)devAddress).AddressingMode = ModbusDeviceAddress.AddressingModeSelection.SlaveAddress;
                        ((ModbusDeviceSerialAddress)devAddress).SlaveAddress = Convert.ToByte(slaveAddressAtt.Value);
                    }
                }
            }

            // element "ipaddress" - tcp
            if (null != modbusTcp)
            {
                // TCP is recorded as active as soon as the element exists, even when tcpAddress is
                // missing and no address gets set.
                activeProtocolId.Add(Fdt.Modbus.ModbusTCPInfo.ProtocolId);

                var ipAddressAtt = GetAttributeWithCheck(modbusTcp, "tcpAddress");
                var ipAddressPortAtt = GetAttributeWithCheck(modbusTcp, "tcpPort");
                var ipSlaveAddressAtt = GetAttributeWithCheck(modbusTcp, "slaveAddress");

                // Without a tcpAddress attribute, addressInfo is left untouched, even if a port or
                // slave address is present.
                if (null != ipAddressAtt)
                {
                    // addressInfo must not be empty!
                    //// addressInfo already exists return existing
                    if (null == addressInfo)
                    {
                        addressInfo = CreateAddressInfo(Fdt.Modbus.ModbusTCPInfo.ProtocolId);
                    }
                    else
                    {
                        try
                        {
                            // verify address information
                            addressInfo.Verify();
                        }
                        catch (Exception exp)
                        {
                            // throw new fdt xml transformation exception
                            throw new FdtXmlTransformationException("Invalid Address Information", exp);
                        }

                        // As with serial, an addressInfo that lacks a TCP entry is replaced by a
                        // new TCP-only one.
                        if (null == GetModbusAddressForProtocol(ref addressInfo, Fdt.Modbus.ModbusTCPInfo.ProtocolId))
                        {
                            addressInfo = CreateAddressInfo(Fdt.Modbus.ModbusTCPInfo.ProtocolId);
                        }
                    }

                    // type changes are not supported - cast only
                    var devAddress = GetModbusAddressForProtocol(ref addressInfo, Fdt.Modbus.ModbusTCPInfo.ProtocolId);
                    if (devAddress is ModbusDeviceTcpAddress)
                    {
                        var tcpObj = (ModbusDeviceTcpAddress)devAddress;
                        // The addressing mode is set before the values, so the object reads as an
                        // IPv4 address whatever mode it held before.
                        tcpObj.AddressingMode = ModbusDeviceAddress.AddressingModeSelection.Ipv4;
                        tcpObj.TcpAddress = ipAddressAtt.Value;
                        if (null != ipAddressPortAtt)
                        {
                            // optional
                            if (ipAddressPortAtt.Value != string.Empty)
                            {
                                // int.Parse throws for text that is not a number or that overflows
                                // Int32.
                                tcpObj.TcpPort = int.Parse(ipAddressPortAtt.Value);
                            }
                        }

                        if (null != ipSlaveAddressAtt)
                        {
                            // optional
                            if (ipSlaveAddressAtt.Value != string.Empty)
                            {
                                // An empty slave address also keeps the current value, and
                                // non-numeric text throws here.
                                tcpObj.SlaveAddress = int.Parse(ipSlaveAddressAtt.Value);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Sets the active protocol in the parameter document.
        /// </summary>
        /// <param name="oldParameterDocument">The parameter document.</param>
        /// <param name="activeProtocolId">The active protocol identifier.</param>
        /// <returns>
        /// The parameter document including the active protocol.
        /// </returns>
        public override string SetActiveProtocol(string oldParameterDocument, List<Guid> activeProtocolId)
        {
            // not used in cbx2
            return oldParameterDocument;
        }

        /// <summary>
        /// Sets the IP address from DTM device element.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="tcpAddress">The IP address.</param>
        /// <param name="port">The port.</param>
        /// <param name="slaveAddress">Slave address.</param>
        private static void SetIpAddressFromDtmDevice(XElement xml, string tcpAddress, int? port, int? slaveAddress)
        {
            var busInfo = xml.Element(NsParameters + "BusInformation");
            if (busInfo != null)
            {
                var userDefinedBus = busInfo.Element(NsParameters + "UserDefinedBus");
                if (userDefinedBus != null)
                {
                    // Every ModbusTCP child is updated, not just the first one.
                    foreach (var xelement in userDefinedBus.Elements())
                    {
                        // The match uses the local name only, so a ModbusTCP element in any
                        // namespace is updated.
                        if (xelement.Name.LocalName == "ModbusTCP")
                        {
                            foreach (var atribute in xelement.Attributes())
                            {
                                // look for element tcpAddress and set value
                                if (atribute.Name == "tcpAddress")
                                {
                                    atribute.Value = tcpAddress;
                                }

                                // look for element slaveAddress and set value
                                if (atribute.Name == "slaveAddress" && slaveAddress.HasValue)
                                {
                                    atribute.Value = slaveAddress.Value.ToString();
                                }

                                // look for element tcpPort and set value
                                if (atribute.Name == "tcpPort" && port.HasValue)
                                {
                                    atribute.Value = port.Value.ToString();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the serial address from DTM device element.
        /// </summary>
        /// <param name="xml">XML node.</param>
        /// <param name="slaveAddress">Slave address.</param>
        /// <exception cref="FdtXmlTransformationException">
        /// The wrapped exception created.
        /// </exception>
        private static void SetSerialAddressFromDtmDevice(XElement xml, byte slaveAddress)
        {
            // If BusInformation or UserDefinedBus is absent, the method returns without changing
            // anything or throwing.
            var busInfo = xml.Element(NsParameters + "BusInformation");
            if (busInfo != null)
            {
                var userDefinedBus = busInfo.Element(NsParameters + "UserDefinedBus");
                if (userDefinedBus != null)
                {
                    var slaveAddressAtt = GetAttributeWithCheck(userDefinedBus.Element(NsModbusAddress + "ModbusSerial"), "slaveAddress");
                    // Only a missing slaveAddress attribute is an error here, and ChangeAddress
                    // rewraps it with the schema message.
                    if (slaveAddressAtt == null)
                    {
                        throw new FdtXmlTransformationException("XML does not comply with DTMParameterSchema definition. (missing <slaveAddress>");
                    }

                    // The byte is written as decimal text, so an address of 5 becomes "5".
                    slaveAddressAtt.Value = slaveAddress.ToString();
                }
            }
        }
    }
}
