/*
 * Converts FDT channel parameter XML to and from in-memory channel descriptions for Modbus.
 * Reading parses the text once, then branches on the root namespace. A Modbus channel document
 * yields an IOSignalInfo carrying Modbus access data, IEC type, descriptor and semantic entries,
 * while a basic channel document yields a CommunicationChannelItem with only id and tag. Writing
 * goes the other way: it takes exactly one of those two objects and builds the matching document
 * under the same namespaces, with the version element supplied by DtmParameterSchemaTransformer.
 * The code shown here reports rejected input by throwing FdtXmlTransformationException.
 */
using Fdt;
using Cynorix.Datatypes;
using Cynorix.Datatypes.Modbus;
using Cynorix.Dtm;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.IO.Modbus;
using Fdt.Transformers;
using System;
using System.Xml.Linq;

namespace Telsarel.Transformers
{
    /// <summary>
    /// Overrides the two conversion methods and ProtocolId of the base transformer and adds no
    /// instance fields of its own; the only setting it reads is the inherited Fdt120Compatibility
    /// flag.
    /// </summary>
    internal class CbxModbusFdtChannelParameterSchemaTransformer : FdtChannelParameterSchemaTransformer
    {
        #region Fields

        /// <summary>
        /// Root namespace of a Modbus channel document, holding FDT, FDTChannelType, FDTChannel and
        /// ModbusAccessData. GetRootFromXml compares against the same literal text, so changing one
        /// means changing both.
        /// </summary>
        public static readonly XNamespace NsChannelParameters = "x-schema:FDTModbusChannelParameterSchema.xml";
        /// <summary>
        /// Root namespace of a basic communication channel document, which carries only
        /// FDTChannelType and FDTBasicChannel.
        /// </summary>
        public static readonly XNamespace NsBasicChannelParameters = "x-schema:FDTBasicChannelParameterSchema.xml";
        /// <summary>
        /// Namespace of the shared attributes (id, tag, signalType, descriptor, readAccess,
        /// writeAccess) and of SemanticInformation elements; written documents bind it to the fdt
        /// prefix.
        /// </summary>
        public static readonly XNamespace NsFdtDataType = "x-schema:FDTDataTypesSchema.xml";
        #endregion


        #region constructor
        public CbxModbusFdtChannelParameterSchemaTransformer() : base()
        {
        }
        #endregion



        #region public methods
        /// <summary>
        /// Exactly one of the two out values ends up non-null, because GetRootFromXml lets through
        /// only roots in one of the two namespaces and the branches below test those namespaces
        /// separately.
        /// </summary>
        public override void CreateChannelInfoFromXml(string xml,
            out IOSignalInfo ioSignalInfo,
            out CommunicationChannelItem communicationChannelInfo)
        {
            // Both outputs are cleared first so that the branch not taken leaves its output null.
            ioSignalInfo = null;
            communicationChannelInfo = null;

            XElement root = GetRootFromXml(xml);

            if (root.Name.Namespace.Equals(NsChannelParameters))
            {
                // take a look in schema xsd for more details

                var channelElement = GetElementWithCheck(root, NsChannelParameters, "FDTChannel");
                var idAttributeValue = GetAttributeWithCheck(channelElement, NsFdtDataType, "id").Value;
                // The same id text fills both id parameters of the IOSignalInfo constructor.
                var id = idAttributeValue;
                var nameAttributeValue = GetAttributeWithCheck(channelElement, NsFdtDataType, "tag").Value;
                // Any value other than "0", including "true", marks the channel as locked.
                var isLocked = GetAttributeWithCheck(channelElement, "protectedByChannelAssignment").Value != "0";
                // Only the exact text "input" gives Input; any other value, including a different
                // case, becomes Output.
                var signalType = GetAttributeWithCheck(channelElement, NsFdtDataType, "signalType").Value == "input" ? SignalType.Input : SignalType.Output;
                bool channelAssignmentRequired = false;
                var name = nameAttributeValue;
                // When frameApplicationTag is present it replaces the display name, while
                // nameAttributeValue keeps the fdt:tag text; both are passed to the constructor.
                if (channelElement.Attribute("frameApplicationTag") != null)
                {
                    name = channelElement.Attribute("frameApplicationTag").Value;
                }

                // This parameterless instance is what gets stored when GetElementWithCheck returns
                // null; otherwise it is replaced inside the try.
                ModbusIOSignalInfo protocolSpecificInfo = new ModbusIOSignalInfo();
                // Every exception raised in this block, including the unknown modbusDataTypes case
                // and int.Parse failures, is rethrown below with the original as inner exception.
                try
                {
                    var element = GetElementWithCheck(channelElement, NsChannelParameters, "ModbusAccessData");
                    if (element != null)
                    {
                        var addressAttributeValue = GetAttributeWithCheck(element, "address");
                        var modbusDataTypesAttributeValue = GetAttributeWithCheck(element, "modbusDataTypes");
                        // Size stays 0 for coil and discreteInput and is set to 2 for the register
                        // types. For example, modbusDataTypes="holdingRegister" address="40"
                        // quantity="3" gives ModbusDatatypeInfo(HoldingRegister, 2) at address 40
                        // with quantity 3.
                        uint size = 0;
                        Cynorix.Datatypes.Modbus.ModbusDatatype dataType;
                        switch (modbusDataTypesAttributeValue.Value)
                        {
                            case "coil":
                                dataType = Cynorix.Datatypes.Modbus.ModbusDatatype.Coil;
                                break;
                            case "discreteInput":
                                dataType = Cynorix.Datatypes.Modbus.ModbusDatatype.DiscreteInput;
                                break;
                            case "holdingRegister":
                                dataType = Cynorix.Datatypes.Modbus.ModbusDatatype.HoldingRegister;
                                size = 0x02;
                                break;
                            case "inputRegister":
                                dataType = Cynorix.Datatypes.Modbus.ModbusDatatype.InputRegister;
                                size = 0x02;
                                break;
                            // Matching is case-sensitive, so "Coil" lands here.
                            default:
                                throw new FdtXmlTransformationException("Invalid value in attribute dataType.");
                        }
                        var quantityAttributeValue = GetAttributeWithCheck(element, "quantity");
                        // int.Parse throws for non-numeric or out-of-range text, and the catch
                        // below converts that.
                        protocolSpecificInfo = new ModbusIOSignalInfo(new Cynorix.Datatypes.Modbus.ModbusDatatypeInfo(dataType, size),
                            int.Parse(addressAttributeValue.Value), int.Parse(quantityAttributeValue.Value));
                        // Access flags are set only when the attribute is found, and only the text
                        // "1" counts as true. A missing attribute leaves the value from the
                        // constructor unchanged.
                        var readAccess = GetAttributeWithCheck(element, NsFdtDataType, "readAccess");
                        if (readAccess != null)
                        {
                            protocolSpecificInfo.ReadAccess = readAccess.Value == "1";
                        }
                        var writeAccess = GetAttributeWithCheck(element, NsFdtDataType, "writeAccess");
                        if (writeAccess != null)
                        {
                            protocolSpecificInfo.WriteAccess = writeAccess.Value == "1";
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new FdtXmlTransformationException("The expected element 'ModbusAccessData' could not be found in the provided xml document.", ex);
                }

                // The object is built after the Modbus part so that the protocol info is fixed at
                // construction; descriptor, IEC type and semantic entries are assigned afterwards
                // as properties.
                ioSignalInfo = new IOSignalInfo<ModbusIOSignalInfo>(idAttributeValue, nameAttributeValue, id, name, isLocked, signalType, channelAssignmentRequired, protocolSpecificInfo);

                var descriptorAttributeValue = GetAttributeWithCheck(channelElement, NsFdtDataType, "descriptor");
                if (descriptorAttributeValue != null)
                {
                    ioSignalInfo.Descriptor = descriptorAttributeValue.Value;
                }
                // Unrecognised names, or names in a different case such as "Bool", leave
                // IECDatatype at whatever value the constructor gave it.
                var iecDataTypeAttributeValue = GetAttributeWithCheck(channelElement, "iecDataType");
                if (iecDataTypeAttributeValue != null)
                {
                    switch (iecDataTypeAttributeValue.Value)
                    {
                        case "BOOL":
                            ioSignalInfo.IECDatatype = IECDatatype.BOOL;
                            break;
                        case "SINT":
                            ioSignalInfo.IECDatatype = IECDatatype.SINT;
                            break;
                        case "INT":
                            ioSignalInfo.IECDatatype = IECDatatype.INT;
                            break;
                        case "DINT":
                            ioSignalInfo.IECDatatype = IECDatatype.DINT;
                            break;
                        case "LINT":
                            ioSignalInfo.IECDatatype = IECDatatype.LINT;
                            break;
                        case "USINT":
                            ioSignalInfo.IECDatatype = IECDatatype.USINT;
                            break;
                        case "UINT":
                            ioSignalInfo.IECDatatype = IECDatatype.UINT;
                            break;
                        case "UDINT":
                            ioSignalInfo.IECDatatype = IECDatatype.UDINT;
                            break;
                        case "ULINT":
                            ioSignalInfo.IECDatatype = IECDatatype.ULINT;
                            break;
                        case "REAL":
                            ioSignalInfo.IECDatatype = IECDatatype.REAL;
                            break;
                        case "LREAL":
                            ioSignalInfo.IECDatatype = IECDatatype.LREAL;
                            break;
                        case "TIME":
                            ioSignalInfo.IECDatatype = IECDatatype.TIME;
                            break;
                        case "DATE":
                            ioSignalInfo.IECDatatype = IECDatatype.DATE;
                            break;
                        case "TimeOfDay":
                            ioSignalInfo.IECDatatype = IECDatatype.TimeOfDay;
                            break;
                        case "DateAndTime":
                            ioSignalInfo.IECDatatype = IECDatatype.DateAndTime;
                            break;
                        case "STRING":
                            ioSignalInfo.IECDatatype = IECDatatype.STRING;
                            break;
                        case "BYTE":
                            ioSignalInfo.IECDatatype = IECDatatype.BYTE;
                            break;
                        case "WORD":
                            ioSignalInfo.IECDatatype = IECDatatype.WORD;
                            break;
                        case "DWORD":
                            ioSignalInfo.IECDatatype = IECDatatype.DWORD;
                            break;
                        case "LWORD":
                            ioSignalInfo.IECDatatype = IECDatatype.LWORD;
                            break;
                        case "WSTRING":
                            ioSignalInfo.IECDatatype = IECDatatype.WSTRING;
                            break;
                    }
                }

                // The list is replaced on every read. Descendants searches the whole subtree, so
                // SemanticInformation nested anywhere under FDTChannel is collected, and entries
                // missing either attribute are skipped.
                ioSignalInfo.SemanticInfos = new FdtList<SemanticInfo>();
                foreach (var defElement in channelElement.Descendants(NsFdtDataType + "SemanticInformation"))
                {
                    var appDomainAttributeValue = GetAttributeWithCheck(defElement, "applicationDomain");
                    var semanticIdValue = GetAttributeWithCheck(defElement, "semanticId");
                    if (appDomainAttributeValue != null && semanticIdValue != null)
                    {
                        ioSignalInfo.SemanticInfos.Add(new SemanticInfo(appDomainAttributeValue.Value, semanticIdValue.Value));
                    }
                }
            }

            // This test is independent of the one above; since the root namespace can hold only
            // one of two distinct values, at most one branch runs.
            if (root.Name.Namespace.Equals(NsBasicChannelParameters))
            {
            var commChannelElement = GetElementWithCheck(root, NsBasicChannelParameters, "FDTBasicChannel");
            var idAttributeValue = GetAttributeWithCheck(commChannelElement, NsFdtDataType, "id").Value;
            var nameAttributeValue = GetAttributeWithCheck(commChannelElement, NsFdtDataType, "tag").Value;

            // Only id and tag are read; FDTChannelType and any other content of a basic channel
            // document are ignored.
            communicationChannelInfo = new CommunicationChannelItem(idAttributeValue, nameAttributeValue);
            }
        }

        /// <summary>
        /// Emits a Modbus channel document for an IOSignalInfo or a basic channel document for a
        /// CommunicationChannelItem. Passing both or neither is rejected before any XML is built.
        /// </summary>
        public override string CreateChannelParameterXml(
            IOSignalInfo ioSignalInfo,
            CommunicationChannelItem communicationChannelInfo,
            DeviceTypeInfo deviceTypeInfo)
        {
            CheckForNull(deviceTypeInfo);

            if (ioSignalInfo != null && communicationChannelInfo != null)
            {
                throw new FdtXmlTransformationException("Only one of the properties IOSignalInfo or CommunicationChannelItem shall be set.");
            }

            if (ioSignalInfo == null)
            {
                if (communicationChannelInfo == null)
                {
                    throw new FdtXmlTransformationException("No data available in property IOSignalInfo or CommunicationChannelInfo.");
                }

                // The xmlns:fdt declaration makes attributes in NsFdtDataType serialize with the
                // fdt prefix rather than a generated one.
                XElement root = new XElement(NsBasicChannelParameters + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString())
                );

                XElement fdtChannelType = new XElement(NsBasicChannelParameters + "FDTChannelType");
                // The version element is placed inside FDTChannelType, ahead of the channel
                // element.
                fdtChannelType.Add(DtmParameterSchemaTransformer.CreateVersionInformationElement(deviceTypeInfo));
                root.Add(fdtChannelType);

                XElement fdtCommChannel = new XElement(NsBasicChannelParameters + "FDTBasicChannel");
                string idAttributeValue = communicationChannelInfo.Id;
                string nameAttributeValue = communicationChannelInfo.Label;

                fdtCommChannel.Add(new XAttribute(Fdt121Schema.NsFdt + "tag", nameAttributeValue));
                fdtCommChannel.Add(new XAttribute(Fdt121Schema.NsFdt + "id", idAttributeValue));

                root.Add(fdtCommChannel);

                return root.ToString();

            }

            else
            {


            // Only the generic form carrying ModbusIOSignalInfo is accepted; a plain IOSignalInfo
            // or another protocol's info is rejected.
            if (!(ioSignalInfo is IOSignalInfo<ModbusIOSignalInfo>))
            {
                throw new FdtXmlTransformationException("Invalid data type for property IOSignalInfo.");
            }

            // modbusIOSignalInfo is null when ProtocolSpecificInfo is null, and in that case no
            // ModbusAccessData element is written below.
            ModbusIOSignalInfo modbusIOSignalInfo = (ioSignalInfo as IOSignalInfo<ModbusIOSignalInfo>).ProtocolSpecificInfo as ModbusIOSignalInfo;

            XElement root = new XElement(NsChannelParameters + "FDT",
                new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString())
            );

            XElement fdtChannelType = new XElement(NsChannelParameters + "FDTChannelType");
            fdtChannelType.Add(DtmParameterSchemaTransformer.CreateVersionInformationElement(deviceTypeInfo));
            root.Add(fdtChannelType);

            XElement fdtChannel = new XElement(NsChannelParameters + "FDTChannel");
            string idAttributeValue = ioSignalInfo.Id;
            string nameAttributeValue = ioSignalInfo.Name;
            // Written as "1" or "0", which the reader maps back through its not-"0" test.
            string isLockedAttributeValue = ioSignalInfo.IsLocked ? "1" : "0";
            // Any SignalType other than Input is written as "output", which matches the reader's
            // two-way mapping.
            string signalTypeAttributeValue = ioSignalInfo.SignalType == SignalType.Input ? "input" : "output";

            fdtChannel.Add(new XAttribute(NsFdtDataType + "tag", nameAttributeValue));
            fdtChannel.Add(new XAttribute(NsFdtDataType + "id", idAttributeValue));
            fdtChannel.Add(new XAttribute("protectedByChannelAssignment", isLockedAttributeValue));
            fdtChannel.Add(new XAttribute(NsFdtDataType + "dataType", ""));
            fdtChannel.Add(new XAttribute(NsFdtDataType + "signalType", signalTypeAttributeValue));

            string descriptorAttributeValue = ioSignalInfo.Descriptor;
            // The descriptor is left out when it is null or empty or when Fdt120Compatibility is
            // set; on reading, a missing descriptor leaves Descriptor unassigned.
            if (!string.IsNullOrEmpty(descriptorAttributeValue) && Fdt120Compatibility == false)
            {
                fdtChannel.Add(new XAttribute(NsFdtDataType + "descriptor", descriptorAttributeValue));
            }
            // Unlike tag, this attribute is written unprefixed, matching the unqualified lookup in
            // CreateChannelInfoFromXml.
            fdtChannel.Add(new XAttribute("frameApplicationTag", ioSignalInfo.FrameApplicationTag));

            // Each SemanticInfo becomes one child element in list order, placed ahead of
            // ModbusAccessData.
            if (ioSignalInfo.SemanticInfos.Count > 0)
            {
                foreach (SemanticInfo semInfo in ioSignalInfo.SemanticInfos)
                {
                    XElement semanticInfoElement = new XElement(NsFdtDataType + "SemanticInformation");
                    semanticInfoElement.Add(new XAttribute("applicationDomain", semInfo.ApplicationDomain));
                    semanticInfoElement.Add(new XAttribute("semanticId", semInfo.SemanticId));
                    fdtChannel.Add(semanticInfoElement);
                }
            }

            XElement modbusAccessData = null;

            if (modbusIOSignalInfo != null)
            {
                modbusAccessData = new XElement(NsChannelParameters + "ModbusAccessData");

                modbusAccessData.Add(new XAttribute("address", modbusIOSignalInfo.Address.ToString()));
                // A datatype outside these four cases writes no modbusDataTypes attribute.
                switch (modbusIOSignalInfo.ModbusDatatypeInfo.Datatype)
                {
                    case Cynorix.Datatypes.Modbus.ModbusDatatype.Coil:
                        modbusAccessData.Add(new XAttribute("modbusDataTypes", "coil"));
                        break;
                    case Cynorix.Datatypes.Modbus.ModbusDatatype.DiscreteInput:
                        modbusAccessData.Add(new XAttribute("modbusDataTypes", "discreteInput"));
                        break;
                    case Cynorix.Datatypes.Modbus.ModbusDatatype.HoldingRegister:
                        modbusAccessData.Add(new XAttribute("modbusDataTypes", "holdingRegister"));
                        break;
                    case Cynorix.Datatypes.Modbus.ModbusDatatype.InputRegister:
                        modbusAccessData.Add(new XAttribute("modbusDataTypes", "inputRegister"));
                        break;
                }
                modbusAccessData.Add(new XAttribute("quantity", modbusIOSignalInfo.Quantity.ToString()));
                // Flags are always written as "0" or "1", the exact form that the reader's == "1"
                // test expects.
                string readAccessAttributeValue = modbusIOSignalInfo.ReadAccess == false ? "0" : "1";
                string writeAccessAttributeValue = modbusIOSignalInfo.WriteAccess == false ? "0" : "1";
                modbusAccessData.Add(new XAttribute(NsFdtDataType + "readAccess", readAccessAttributeValue));
                modbusAccessData.Add(new XAttribute(NsFdtDataType + "writeAccess", writeAccessAttributeValue));
                fdtChannel.Add(modbusAccessData);
            }

            root.Add(fdtChannel);

            // XElement.ToString produces indented text without an XML declaration.
            return root.ToString();

            }
        }
        #endregion public methods



        #region private methods
        /// <summary>
        /// Parses the text and accepts only a root in the Modbus or basic channel namespace.
        /// </summary>
        private XElement GetRootFromXml(string xml)
        {
            XElement root;
            // Null or empty text is rejected before parsing is attempted.
            if (string.IsNullOrEmpty(xml))
            {
                throw new FdtXmlTransformationException("XML does not comply with FDTModbusChannelParameterSchema definition.");
            }

            try
            {
                root = XDocument.Parse(xml).Root;
                // These literals repeat NsChannelParameters and NsBasicChannelParameters.
                if ((root.Name.Namespace != "x-schema:FDTModbusChannelParameterSchema.xml") && (root.Name.Namespace != "x-schema:FDTBasicChannelParameterSchema.xml"))
                {
                    throw new FdtXmlTransformationException(string.Format("Invalid document name space '{0}'.", root.Name.NamespaceName));
                }
            }
            catch (Exception ex)
            {
                // This catch also captures the namespace exception thrown just above, so callers
                // see it, like any XDocument.Parse error, as the inner exception of this generic
                // message.
                throw new FdtXmlTransformationException("XML does not comply with FDTModbusChannelParameterSchema definition.", ex);
            }

            return root;
        }

        #endregion



        #region public properties
        /// <summary>
        /// A new one-element array is built on each get, so a caller that modifies it does not
        /// affect later reads.
        /// </summary>
        public override Guid[] ProtocolId
        {
            get { return new Guid[] { Definitions.ProtocolGuid }; }
        }

        #endregion public properties

    }
}
