/*
 * Converts between Modbus FDT communication objects and XML strings in the FDT Modbus
 * communication schema, in both directions. Each Create*FromXml entry point parses the string once
 * through CreateXElementWithCheck and searches below the root for a known element name in the
 * communication namespace. It then passes that element to a Get*Request or Get*Response reader,
 * which pulls attributes and builds the object. Each Create*Xml entry point tests the object's
 * runtime type and passes it to a GetXmlFrom* writer, which wraps one element in an FDT root.
 * Readers and writers share the four static namespaces and a set of encoders: plain decimal or
 * lowercase hex for numbers, four-digit hex runs for registers, and strings of 1 and 0 for bits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm.Network.Modbus;
using Fdt.Frame;
using Fdt.Modbus;
using Fdt.Transformers;
using TraceEventType = System.Diagnostics.TraceEventType;


namespace Telsarel.Transformers
{
    /// <summary>
    /// Class to drive communication schema writing
    /// </summary>
    public class CbxModbusFdtCommunicationSchemaTransformer : FdtCommunicationSchemaTransformer
    {
        /// <summary>
        /// Data type namespace
        /// </summary>
        private static readonly XNamespace NsFdtDataType;

        /// <summary>
        /// xml parameter namespace
        /// </summary>
        private static readonly XNamespace NsFdtParam;

        /// <summary>
        /// modbus address namespace
        /// </summary>
        private static readonly XNamespace NsModbusAddress;

        /// <summary>
        /// modbus communication namespace
        /// </summary>
        private static readonly XNamespace NsModbusCommunication;

        /// <summary>
        /// Initializes static members of the <see cref="CbxModbusFdtCommunicationSchemaTransformer"/> class.
        /// </summary>
        static CbxModbusFdtCommunicationSchemaTransformer()
        {
            // The four namespace URIs are set once here and used by both the writers and the
            // readers. An element written under NsModbusCommunication is therefore found again by
            // the same name in that namespace, and editing one string changes both sides together.
            // The implicit string conversion goes through XNamespace.Get, which returns one shared
            // instance per URI, so equal names compare equal across methods.
            NsModbusCommunication = "x-schema:FDTModbusCommunicationSchema.xml";
            // NsFdtDataType holds the CommunicationError element and the systemTag attribute of a
            // connect request. Writers declare it under the prefix fdt on the root, so those names
            // serialize as fdt:CommunicationError and fdt:systemTag rather than repeating the URI.
            NsFdtDataType = "x-schema:FDTDataTypesSchema.xml";
            // NsFdtParam is only declared, under the prefix fdtparam, on the roots of the connect
            // and disconnect-request documents. No element or attribute built by this class is
            // placed in it.
            NsFdtParam = "x-schema:DTMParameterSchema.xml";
            // NsModbusAddress holds the ModbusSerial and ModbusTCP address elements inside a
            // ConnectRequest and is declared under the prefix mb wherever a root declares it.
            NsModbusAddress = "x-schema:FDTModbusAddressSchema.xml";
        }

        /// <inheritdoc />
        public override Guid[] ProtocolId
        {
            get
            {
                // A fresh one-element array is built on every read, so a caller that writes into
                // the returned array cannot change what the next caller receives.
                return new Guid[] { Definitions.ProtocolGuid };
            }
        }

        /// <inheritdoc />
        public override AbortMessage CreateAbortFromXml(string message)
        {
            // Both parsing the string and locating the reference run inside this try. Any
            // exception from either step is traced and rethrown as FdtXmlTransformationException
            // with the missing-reference text and the original as inner exception. That includes a
            // parse failure inside CreateXElementWithCheck and the not-found exception from
            // GetCommunicationReferenceFromAbortXml.
            try
            {
                // Only the communication reference comes from the document. The abort details
                // always carry the same fixed cause text, with this transformer's runtime type
                // name as the source, whatever else the XML holds.
                return new ModbusAbortMessage(
                    GetCommunicationReferenceFromAbortXml(CreateXElementWithCheck(message)),
                    new FdtList<AbortDetails>(new AbortDetails("Unknown cause of abort due to mixed topology", GetType().Name))
                    );
            }
            catch (Exception ex)
            {
                this.TraceEvent(TraceEventType.Error, "An xml document was passed for Abort which does not contain a communication reference!\nThis is valid according to FDT 1.2 schema but does not work in practice.");
                throw new FdtXmlTransformationException("An xml document was passed for Abort which does not contain a communication reference!\nThis is valid according to FDT 1.2 schema but does not work in practice.", ex);
            }
        }

        /// <inheritdoc />
        public override string CreateAbortXml(Guid communicationReference)
        {
            // The document is an FDT root with one Abort child, both in the communication
            // namespace. No prefix is declared, so LINQ to XML writes that namespace as the
            // default xmlns on the root, and the child inherits it.
            XElement docElement = new XElement(CbxModbusFdtCommunicationSchemaTransformer.NsModbusCommunication + "FDT");
            
            XElement abortElement = new XElement(CbxModbusFdtCommunicationSchemaTransformer.NsModbusCommunication + "Abort");

            // The Guid is written in its hyphenated 8-4-4-4-12 form as an unqualified attribute.
            // GetCommunicationReferenceFromAbortXml finds it by matching the attribute name text,
            // and the Guid string constructor reads that form back.
            abortElement.Add(new XAttribute("communicationReference", communicationReference));

            docElement.Add(abortElement);


            // XElement.ToString returns indented XML without an XML declaration; every writer in
            // this class returns its document this way.
            return docElement.ToString();
        }

        /// <inheritdoc />
        public override CommunicationError CreateCommunicationErrorFromXml(string errorXml)
        {
            // GetErrorInformationFromXmlWithCheck selects the element whose attributes are read
            // below. Every later lookup in this method runs on that element, not on the document
            // root.
            var errorElem = CreateXElementWithCheck(errorXml);
            var commErrorElement = this.GetErrorInformationFromXmlWithCheck(errorElem);
            // The tag attribute becomes the GUI label of the error. An empty value is traced as a
            // warning and replaced by the text not available, so the label handed to the error
            // object is not empty.
            var systemTag = GetAttributeWithCheck(commErrorElement, "tag").Value;
            if (systemTag == string.Empty)
            {
                this.TraceEvent(TraceEventType.Warning, "The tag is an empty string.");
                systemTag = "not available";
            }

            // UnknownError is the fallback kept when the attribute value cannot be parsed. The
            // bare block that follows only limits the scope of the attribute variable.
            CommunicationErrors commError = CommunicationErrors.UnknownError;
            {
                var commErrorAttr = GetAttributeWithCheck(commErrorElement, "communicationError");

                try
                {
                    // Parsing ignores case, so the lowerCamel name written by
                    // CreateCommunicationErrorXml maps back: unknownError gives UnknownError.
                    // Enum.Parse also accepts a numeric string such as 3 and casts it as it
                    // stands. Any other text makes Enum.Parse throw; the catch below only traces a
                    // warning and leaves the fallback in place.
                    commError = (CommunicationErrors)Enum.Parse(commError.GetType(), commErrorAttr.Value, true);
                }
                catch (Exception)
                {
                    this.TraceEvent(TraceEventType.Warning, "The communicationError attribute is not valid.");
                }
            }

            // The error object is created before the optional attributes are examined, so it can
            // be returned as is when neither errorCode nor descriptor adds anything.
            var fdtErrorVal = new CommunicationError(commError, systemTag);

            // errorCode has three outcomes. An absent attribute is traced at Verbose level. An
            // empty string is traced as a warning. In both of those cases ErrorCode keeps whatever
            // the constructor set, and only a non-empty value is copied into the error object.
            var errorCodeAttr = commErrorElement.Attribute("errorCode");
            if (errorCodeAttr == null)
            {
                this.TraceEvent(TraceEventType.Verbose, "The errorCode is not provided.");
            }
            else
            {
                if (errorCodeAttr.Value == string.Empty)
                {
                    this.TraceEvent(TraceEventType.Warning, "The errorCode is an empty string.");
                }
                else
                {
                    fdtErrorVal.ErrorCode = errorCodeAttr.Value;
                }
            }

            // descriptor follows the same three outcomes as errorCode. The early return on an
            // empty value hands back the same object that falling through would, because errorCode
            // has already been handled by then.
            var descriptorAttr = commErrorElement.Attribute("descriptor");
            if (descriptorAttr == null)
            {
                this.TraceEvent(TraceEventType.Verbose, "The descriptor is not provided.");
            }
            else
            {
                if (descriptorAttr.Value == string.Empty)
                {
                    this.TraceEvent(TraceEventType.Warning, "The descriptor is an empty string.");
                    return fdtErrorVal;
                }
                
                fdtErrorVal.ErrorDescriptor = descriptorAttr.Value;
            }

            return fdtErrorVal;
        }

        /// <inheritdoc />
        public override string CreateCommunicationErrorXml(CommunicationError error)
        {
            // CommunicationError goes into the data type namespace, and fdt is declared as its
            // prefix on a root in the communication namespace. The element therefore serializes as
            // fdt:CommunicationError inside a default-namespaced FDT root.
            CheckForNull(error);
            XElement docElement = new XElement(
                NsModbusCommunication + "FDT",
                new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()));

            XElement element =
                new XElement(NsFdtDataType + "CommunicationError");

            // The enum name is turned into lowerCamel form by lowering only its first character:
            // UnknownError becomes unknownError, and the rest of the name is unchanged.
            // CreateCommunicationErrorFromXml parses it back case-insensitively, so the two forms
            // round-trip.
            var strCommError = Enum.GetName(error.Error.GetType(), error.Error);
            strCommError = string.Format("{0}{1}", strCommError.Substring(0, 1).ToLowerInvariant(), strCommError.Substring(1));

            element.Add(new XAttribute("communicationError", strCommError));
            // tag is always written, with DtmSystemGuiLabel as it stands. errorCode and descriptor
            // are added only when they are non-null, which matches the reader treating both
            // attributes as optional.
            element.Add(new XAttribute("tag", error.DtmSystemGuiLabel));

            if (error.ErrorCode != null)
            {
                element.Add(new XAttribute("errorCode", error.ErrorCode));
            }

            if (error.ErrorDescriptor != null)
            {
                element.Add(new XAttribute("descriptor", error.ErrorDescriptor));
            }

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <inheritdoc />
        public override string CreateCommunicationErrorXmlForResponses(string systemGuiLabel)
        {
            // Builds the same document shape as CreateCommunicationErrorXml, but with a fixed
            // unknownError code and no errorCode or descriptor. The only caller input is the label
            // written to tag. Read back through CreateCommunicationErrorFromXml, this document
            // gives UnknownError with that label.
            XElement docElement = new XElement(
                NsModbusCommunication + "FDT",
                new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()));

            XElement element =
                new XElement(NsFdtDataType + "CommunicationError");

            element.Add(new XAttribute("communicationError", "unknownError"));
            element.Add(new XAttribute("tag", systemGuiLabel));

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <inheritdoc />
        public override ConnectRequest CreateConnectRequestFromXml(string xmlConnectRequest, string xmlParameterDocument, string fdt121SystemTag, List<Guid> activeProtocolId)
        {
            // The address element inside ConnectRequest decides the result. A ModbusSerial element
            // yields a serial-address request under Definitions.ProtocolGuid. Otherwise a
            // ModbusTCP element yields a TCP-address request under ModbusTCPInfo.ProtocolId. If
            // neither is present, the method throws.
            Guid dtmSystemTag;

            // A null or empty tag is rejected before the XML is parsed, so this error is reported
            // even when the document is malformed as well.
            if (string.IsNullOrEmpty(fdt121SystemTag))
            {
                throw new FdtXmlTransformationException("Fdt121SystemTag is invalid.");
            }

            // Descendants searches below the root only, so ConnectRequest must sit under an
            // enclosing element, as CreateConnectRequestXml places it under FDT. The first match
            // in document order is used.
            var connectRequest = CreateXElementWithCheck(xmlConnectRequest).Descendants(CbxModbusFdtCommunicationSchemaTransformer.NsModbusCommunication + "ConnectRequest").FirstOrDefault();
            if (connectRequest == null)
            {
                throw new FdtXmlTransformationException(string.Format("The expected element '{0}' could not be found in the provided xml document.", "ConnectRequest"));
            }

            GetAttributeWithCheck(connectRequest, CbxModbusFdtCommunicationSchemaTransformer.NsFdtDataType, "systemTag");

            // The request's system tag comes from the fdt121SystemTag argument, converted by
            // CreateGuidWithCheck, not from the systemTag attribute in the document.
            dtmSystemTag = CreateGuidWithCheck(fdt121SystemTag);

            // Both address elements are searched for anywhere below ConnectRequest, each by its
            // name in the address namespace, and the first of each name is taken.
            var modbusSerialElement = connectRequest.Descendants(NsModbusAddress + "ModbusSerial").FirstOrDefault();
            var modbusTcpElement = connectRequest.Descendants(NsModbusAddress + "ModbusTCP").FirstOrDefault();

            // When both kinds are present, the serial address wins; the TCP element is only used
            // when no ModbusSerial element exists.
            if (modbusSerialElement != null)
            {
                // slaveAddress is parsed as a decimal byte, so 17 gives 17. A value above 255,
                // such as 300, makes byte.Parse throw OverflowException. Text such as 0x11 makes
                // it throw FormatException. Neither exception is caught in this method.
                return new ModbusConnectRequest(
                    dtmSystemTag,
                    Definitions.ProtocolGuid,
                    new ModbusDeviceSerialAddress(byte.Parse(GetAttributeWithCheck(modbusSerialElement, "slaveAddress").Value.ToString()))
                    );
            }

            if (modbusTcpElement == null)
            {
                throw new FdtXmlTransformationException(string.Format("The xml document could not found the expected element either '{0}' or '{1}'.", "ModbusSerial", "ModbusTCP"));
            }

            // tcpAddress is passed on as the raw attribute text; no host or IP parsing happens
            // here.
            var tcpAddress = new ModbusDeviceTcpAddress(GetAttributeWithCheck(modbusTcpElement, "tcpAddress").Value);

            // tcpPort and slaveAddress are parsed as decimal ints and assigned only when the
            // returned attribute object is non-null. An address without them keeps the values the
            // ModbusDeviceTcpAddress constructor left. For example, tcpPort 502 sets TcpPort to
            // 502.
            var tcpPortAttr = GetAttributeWithCheck(modbusTcpElement, "tcpPort");
            if (tcpPortAttr != null)
            {
                tcpAddress.TcpPort = int.Parse(tcpPortAttr.Value);
            }

            var slaveAdrAttr = GetAttributeWithCheck(modbusTcpElement, "slaveAddress");
            if (slaveAdrAttr != null)
            {
                tcpAddress.SlaveAddress = int.Parse(slaveAdrAttr.Value);
            }

            return new ModbusConnectRequest(
                dtmSystemTag,
                ModbusTCPInfo.ProtocolId,
                tcpAddress
                );
        }

        /// <inheritdoc />
        public override string CreateConnectRequestXml(ConnectRequest request)
        {
            // Only a ModbusConnectRequest is accepted. Any other ConnectRequest subtype fails the
            // cast and is refused with FdtXmlTransformationException before any XML is built.
            CheckForNull(request);
            var specificRequest = request as ModbusConnectRequest;
            if (specificRequest == null)
            {
                throw new FdtXmlTransformationException("The provided object is not of expected type");
            }

            // A ModbusDeviceSerialAddress produces a ModbusSerial element. Every other address
            // type goes to the else branch, which reads it as ModbusDeviceTcpAddress.
            if (specificRequest.Address is ModbusDeviceSerialAddress)
            {
                // Declaring fdt, fdtparam and mb on the root makes the namespaced names below
                // serialize as fdt:systemTag and mb:ModbusSerial. Without those declarations, LINQ
                // to XML would invent its own prefixes for them.
                XElement docElement = new XElement(NsModbusCommunication + "FDT", 
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "fdtparam", NsFdtParam.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

                var cr = new XElement(
                    NsModbusCommunication + "ConnectRequest");
                
                // systemTag is the one attribute placed in the data type namespace.
                // CreateConnectRequestFromXml looks it up under that same namespace, not as an
                // unqualified name.
                var attrSystemTag = new XAttribute(
                    NsFdtDataType + "systemTag",
                    request.DtmSystemTag);

                cr.Add(attrSystemTag);

                var serial = new XElement(NsModbusAddress + "ModbusSerial");
                
                // SlaveAddress is written in decimal, which is the form
                // CreateConnectRequestFromXml parses back with byte.Parse; for example, 17 is
                // written as 17.
                var modbusSerialAddr = new XAttribute(
                    "slaveAddress",
                    (specificRequest.Address as ModbusDeviceSerialAddress).SlaveAddress.ToString()
                    );


                serial.Add(modbusSerialAddr);

                cr.Add(serial);

                docElement.Add(cr);

                return docElement.ToString();
            }
            else
            {
                // This branch builds the same root, ConnectRequest element and systemTag as the
                // serial branch, and differs only in the address child it adds.
                XElement docElement = new XElement(NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "fdtparam", NsFdtParam.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));
               
                var cr = new XElement(
                    NsModbusCommunication + "ConnectRequest");
               
                var attrSystemTag = new XAttribute(
                    NsFdtDataType + "systemTag",
                    request.DtmSystemTag);

                cr.Add(attrSystemTag);

                var TCP = new XElement(NsModbusAddress + "ModbusTCP");
                
                var modbusTcpAddr = new XAttribute(
                    "tcpAddress",
                    (specificRequest.Address as ModbusDeviceTcpAddress).TcpAddress
                    );

                // TcpPort and SlaveAddress are nullable. Each is written in decimal only when it
                // holds a value, so a port of 502 becomes tcpPort 502, and an unset port adds no
                // attribute.
                if ((specificRequest.Address as ModbusDeviceTcpAddress).TcpPort.HasValue)
                {
                    var modbusTCPPort = new XAttribute(
                    "tcpPort",
                    (specificRequest.Address as ModbusDeviceTcpAddress).TcpPort.ToString()
                    );
                    TCP.Add(modbusTCPPort);
                }

                if ((specificRequest.Address as ModbusDeviceTcpAddress).SlaveAddress.HasValue)
                {
                    var modbusTCPSlaveAdd = new XAttribute(
                    "slaveAddress",
                    (specificRequest.Address as ModbusDeviceTcpAddress).SlaveAddress.ToString()
                    );
                    TCP.Add(modbusTCPSlaveAdd);
                }

                // tcpAddress is added last, so it follows the optional attributes in the output
                // text. The readers here look attributes up by name, so the order does not affect
                // them.
                TCP.Add(modbusTcpAddr);

                cr.Add(TCP);

                docElement.Add(cr);

                return docElement.ToString();
            }
        }

        /// <inheritdoc />
        public override ConnectResponse CreateConnectResponseFromXml(string xmlDocument)
        {
            // Only the first ConnectResponse below the root is used, and only its
            // communicationReference is read. The second constructor argument is always null here.
            var response = CreateXElementWithCheck(xmlDocument).Descendants(NsModbusCommunication + "ConnectResponse").FirstOrDefault();
            if (response == null)
            {
                throw new FdtXmlTransformationException("The expected element 'ConnectResponse' could not be found in the provided xml document.");
            }

            return new ModbusConnectResponse(
                GetCommunicationReferenceWithCheck(response),
                null
                );
        }

        /// <inheritdoc />
        public override string CreateConnectResponseXml(ConnectResponse response)
        {
            // The type check refuses other ConnectResponse subtypes, even though only the base
            // CommunicationReference property is written.
            CheckForNull(response);

            var specificResponse = response as ModbusConnectResponse;
            if (specificResponse == null)
            {
                throw new FdtXmlTransformationException("The provided object is not of expected type");
            }

            XElement docElement = new XElement(NsModbusCommunication + "FDT", 
                new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                new XAttribute(XNamespace.Xmlns + "fdtparam", NsFdtParam.ToString()),
                new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            var cr = new XElement(
                NsModbusCommunication + "ConnectResponse");
            
            // communicationReference is an unqualified attribute, which is how
            // GetCommunicationReferenceWithCheck finds it again on the ConnectResponse element.
            var attrCommReference = new XAttribute(
                "communicationReference",
                response.CommunicationReference.ToString());

            cr.Add(attrCommReference);

            docElement.Add(cr);

            return docElement.ToString();
        }

        /// <inheritdoc />
        public override DisconnectRequest CreateDisconnectRequestFromXml(string xmlDocument)
        {
            // GetDisconnectRequestOrAbortFromXml sets isAbort through its out parameter: false
            // when a DisconnectRequest element was found, true when the Abort fallback was used.
            var isAbort = false;

            var result = new ModbusDisconnectRequest(GetCommunicationReferenceWithCheck(GetDisconnectRequestOrAbortFromXml(CreateXElementWithCheck(xmlDocument), out isAbort)));
            // A disconnect built from an Abort element asks for pending transactions to be
            // aborted. One built from a plain DisconnectRequest leaves that flag false.
            result.AbortPendingTransactions = isAbort;
            return result;
        }

        /// <inheritdoc />
        public override string CreateDisconnectRequestXml(DisconnectRequest request)
        {
            // Only ModbusDisconnectRequest passes the type check. The document carries just the
            // communication reference, which is all CreateDisconnectRequestFromXml reads back.
            CheckForNull(request);
            var specificRequest = request as ModbusDisconnectRequest;
            if (specificRequest == null)
            {
                throw new FdtXmlTransformationException("The provided object is not of expected type");
            }

            XElement docElement = new XElement(NsModbusCommunication + "FDT", 
                new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                new XAttribute(XNamespace.Xmlns + "fdtparam", NsFdtParam.ToString()),
                new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            var docElem = new XElement(
                NsModbusCommunication + "DisconnectRequest");
            
            var attrCommReference = new XAttribute(
                "communicationReference",
                request.CommunicationReference.ToString());

            docElem.Add(attrCommReference);

            docElement.Add(docElem);

            return docElement.ToString();
        }

        /// <inheritdoc />
        public override DisconnectResponse CreateDisconnectResponseForAbort(Guid communicationReference)
        {
            // No XML is involved. The response is built straight from the reference the caller
            // passes, so any Guid is accepted as given.
            return new ModbusDisconnectResponse(communicationReference);
        }

        /// <inheritdoc />
        public override DisconnectResponse CreateDisconnectResponseFromXml(string xmlDocument)
        {
            // The first DisconnectResponse below the root is used. Only its communicationReference
            // is read, through the same checked Guid parsing as the other readers.
            var response = CreateXElementWithCheck(xmlDocument).Descendants(NsModbusCommunication + "DisconnectResponse").FirstOrDefault();
            if (response == null)
            {
                throw new FdtXmlTransformationException(string.Format("The expected element '{0}' could not be found in the provided xml document.", "DisconnectResponse"));
            }

            return new ModbusDisconnectResponse(GetCommunicationReferenceWithCheck(response));
        }

        /// <inheritdoc />
        public override string CreateDisconnectResponseXml(DisconnectResponse response)
        {
            CheckForNull(response);


            var specificResponse = response as ModbusDisconnectResponse;
            if (specificResponse == null)
            {
                throw new FdtXmlTransformationException("The provided object is not of expected type");
            }

            // Unlike the connect documents, this root declares no prefixes; the only names written
            // are in the communication namespace or are unqualified.
            XElement docElement = new XElement(
                NsModbusCommunication + "FDT");
            
            var docElem = new XElement(
                NsModbusCommunication + "DisconnectResponse");
            
            var attrCommReference = new XAttribute(
                "communicationReference",
                response.CommunicationReference.ToString());

            docElem.Add(attrCommReference);

            docElement.Add(docElem);

            return docElement.ToString();
        }

        /// <inheritdoc />
        public override TransactionResponse CreateEmptyTransactionResponse(TransactionRequest transactionRequest)
        {
            // The chain tests the request's runtime type in a fixed order, and the first match
            // decides. Each branch builds the matching response with empty or zero placeholder
            // content. A type not listed here throws FdtXmlTransformationException.
            TransactionResponse transactionResponse = null;

            CheckForNull(transactionRequest);

            // The reference is a new random Guid, so the empty response is not linked to any
            // communication reference of the request.
            Guid communicationReference = Guid.NewGuid();
            // Three zero bytes serve as the placeholder payload for the responses that need a byte
            // array. Only one branch runs per call, so the array reaches at most one response.
            byte[] data = new byte[3];

            if(transactionRequest as ModbusReadCoilsRequest != null)
            {
                // Bit-valued responses get a BitArray of length zero. Register-valued responses
                // below get a one-element ushort array holding 0, and counters and codes get 0.
                transactionResponse = new ModbusReadCoilsResponse(communicationReference, new BitArray(0));
            }
            else if (transactionRequest as ModbusReadDiscreteInputsRequest != null) transactionResponse = new ModbusReadDiscreteInputsResponse(communicationReference, new BitArray(0));
            else if (transactionRequest as ModbusReadHoldingRegistersRequest != null) transactionResponse = new ModbusReadHoldingRegistersResponse(communicationReference, new ushort[1]);
            else if (transactionRequest as ModbusReadInputRegistersRequest != null) transactionResponse = new ModbusReadInputRegistersResponse(communicationReference, new ushort[1]);
            else if (transactionRequest as ModbusWriteSingleCoilRequest != null) transactionResponse = new ModbusWriteSingleCoilResponse(communicationReference);
            else if (transactionRequest as ModbusWriteSingleRegisterRequest != null) transactionResponse = new ModbusWriteSingleRegisterResponse(communicationReference);
            else if (transactionRequest as ModbusReadExceptionStatusRequest != null) transactionResponse = new ModbusReadExceptionStatusResponse(communicationReference, 0);
            else if (transactionRequest as ModbusDiagnosticsRequest != null) transactionResponse = new ModbusDiagnosticsResponse(communicationReference, 0, new ushort[1]);
            else if (transactionRequest as ModbusGetCommEventCounterRequest != null) transactionResponse = new ModbusGetCommEventCounterResponse(communicationReference, 0, 0);
            else if (transactionRequest as ModbusGetCommEventLogRequest != null) transactionResponse = new ModbusGetCommEventLogResponse(communicationReference, 0, 0, 0, data);
            else if (transactionRequest as ModbusWriteMultipleCoilsRequest != null) transactionResponse = new ModbusWriteMultipleCoilsResponse(communicationReference);
            else if (transactionRequest as ModbusWriteMultipleRegistersRequest != null) transactionResponse = new ModbusWriteMultipleRegistersResponse(communicationReference);
            else if (transactionRequest as ModbusReportSlaveIDRequest != null) transactionResponse = new ModbusReportSlaveIDResponse(communicationReference, data);
            else if (transactionRequest as ModbusReadFileRecordRequest != null) transactionResponse = new ModbusReadFileRecordResponse(communicationReference, new FdtList<ModbusReadFileSubResponse>());
            else if (transactionRequest as ModbusWriteFileRecordRequest != null) transactionResponse = new ModbusWriteFileRecordResponse(communicationReference);
            else if (transactionRequest as ModbusMaskWriteRegisterRequest != null) transactionResponse = new ModbusMaskWriteRegisterResponse(communicationReference);
            else if (transactionRequest as ModbusReadWriteRegistersRequest != null)
            {
                // The read-write response gets the same single zero register as the other register
                // reads.
                var registerValues = new ushort[1];
                transactionResponse = new ModbusReadWriteRegistersResponse(communicationReference, registerValues);
            }
            else if (transactionRequest as ModbusReadFiFoQueueRequest != null) transactionResponse = new ModbusReadFiFoQueueResponse(communicationReference, new ushort[1]);
            else if (transactionRequest as ModbusEncapsulatedInterfaceTransportRequest != null) transactionResponse = new ModbusEncapsulatedInterfaceTransportResponse(communicationReference, 0, data);
            else if (transactionRequest as ModbusReadDeviceIdentificationRequest != null) transactionResponse = new ModbusReadDeviceIdentificationResponse(communicationReference, 0, 0, false, 0, 0, new FdtList<ModbusIdentificationObject>());
            else if (transactionRequest as ModbusPrivateRequest != null) transactionResponse = new ModbusPrivateResponse(communicationReference, data);
            else if (transactionRequest as ModbusUnconfirmedPrivateRequest != null) transactionResponse = new ModbusUnconfirmedPrivateResponse(communicationReference);
            else throw new FdtXmlTransformationException("Given request is not supported by this transformer.");

            return transactionResponse;
        }

        /// <inheritdoc />
        public override AbortMessage CreateOnAbortMessage(string communicationReference)
        {
            // Unlike CreateAbortFromXml, the reference arrives as a plain Guid string, so no XML
            // is parsed. The abort details carry the same fixed cause text and this type's name as
            // source.
            try
            {
                return new ModbusAbortMessage(
                    new Guid(communicationReference),
                    new FdtList<AbortDetails>(new AbortDetails("Unknown cause of abort due to mixed topology", GetType().Name))
                    );
            }
            catch (ArgumentNullException ex)
            {
                // The Guid string constructor throws ArgumentNullException for null and
                // FormatException for text it cannot read. Each case is rewrapped in
                // FdtXmlTransformationException with the original kept as the inner exception.
                throw new FdtXmlTransformationException("The provided string is invalid (null)", ex);
            }
            catch (FormatException ex)
            {
                throw new FdtXmlTransformationException("The provided string is of invalid format)", ex);
            }
            catch (OverflowException ex)
            {
                throw new FdtXmlTransformationException("The provided string is invalid)", ex);
            }
        }

        /// <inheritdoc />
        public override TransactionRequest CreateTransactionRequestFromXml(string xmlDocument)
        {
            // The document is parsed once and then searched for each known request element name in
            // turn. Descendants excludes the element it is called on, so a request element only
            // counts when it sits below the root, never as the root itself.
            var rootElement = CreateXElementWithCheck(xmlDocument);

            // result stays null until a search matches. The checks below do not stop at the first
            // hit, so if a document held two request elements, the one tested later in this
            // sequence would overwrite the earlier result.
            TransactionRequest result = null;

            // Each request name maps to one reader, which receives the first element of that name
            // in document order. The same pattern repeats for every name below.
            var readCoilsRequestElement = rootElement.Descendants(NsModbusCommunication + "ReadCoilsReq").FirstOrDefault();
            if (readCoilsRequestElement != null)
            {
                result = this.GetReadCoilsRequest(readCoilsRequestElement);
            }

            var readDiscreteInputsReqElement = rootElement.Descendants(NsModbusCommunication + "ReadDiscreteInputsReq").FirstOrDefault();
            if (readDiscreteInputsReqElement != null)
            {
                result = this.GetReadDiscreteInputsRequest(readDiscreteInputsReqElement);
            }

            var readHoldingRegistersReqElement = rootElement.Descendants(NsModbusCommunication + "ReadHoldingRegistersReq").FirstOrDefault();
            if (readHoldingRegistersReqElement != null)
            {
                result = this.GetReadHoldingRegistersRequest(readHoldingRegistersReqElement);
            }

            var readInputRegistersReqElement = rootElement.Descendants(NsModbusCommunication + "ReadInputRegistersReq").FirstOrDefault();
            if (readInputRegistersReqElement != null)
            {
                result = this.GetReadInputRegistersRequest(readInputRegistersReqElement);
            }

            var writeSingleCoilReqElement = rootElement.Descendants(NsModbusCommunication + "WriteSingleCoilReq").FirstOrDefault();
            if (writeSingleCoilReqElement != null)
            {
                result = this.GetWriteSingleCoilRequest(writeSingleCoilReqElement);
            }

            var writeSingleRegisterReqElement = rootElement.Descendants(NsModbusCommunication + "WriteSingleRegisterReq").FirstOrDefault();
            if (writeSingleRegisterReqElement != null)
            {
                result = this.GetWriteSingleRegisterRequest(writeSingleRegisterReqElement);
            }

            var readExceptionStatusReqElement = rootElement.Descendants(NsModbusCommunication + "ReadExceptionStatusReq").FirstOrDefault();
            if (readExceptionStatusReqElement != null)
            {
                result = this.GetReadExceptionStatusRequest(readExceptionStatusReqElement);
            }

            var diagnosticsReqElement = rootElement.Descendants(NsModbusCommunication + "DiagnosticsReq").FirstOrDefault();
            if (diagnosticsReqElement != null)
            {
                result = this.GetDiagnosticsRequest(diagnosticsReqElement);
            }

            var getCommEventCounterReqElement = rootElement.Descendants(NsModbusCommunication + "GetCommEventCounterReq").FirstOrDefault();
            if (getCommEventCounterReqElement != null)
            {
                result = this.GetCommEventCounterRequest(getCommEventCounterReqElement);
            }

            var getCommEentLogReqElement = rootElement.Descendants(NsModbusCommunication + "GetCommEventLogReq").FirstOrDefault();
            if (getCommEentLogReqElement != null)
            {
                result = this.GetCommEventLogRequest(getCommEentLogReqElement);
            }

            var writeMultipleCoilsReqElement = rootElement.Descendants(NsModbusCommunication + "WriteMultipleCoilsReq").FirstOrDefault();
            if (writeMultipleCoilsReqElement != null)
            {
                result = this.GetWriteMultipleCoilsRequest(writeMultipleCoilsReqElement);
            }

            var writeMultipleRegistersReqElement = rootElement.Descendants(NsModbusCommunication + "WriteMultipleRegistersReq").FirstOrDefault();
            if (writeMultipleRegistersReqElement != null)
            {
                result = this.GetWriteMultipleRegistersRequest(writeMultipleRegistersReqElement);
            }

            var reportSlaveIdReqRequestData = rootElement.Descendants(NsModbusCommunication + "ReportSlaveIDReq").FirstOrDefault();
            if (reportSlaveIdReqRequestData != null)
            {
                result = this.GetReportSlaveIDRequest(reportSlaveIdReqRequestData);
            }

            var readFileRecordReqElement = rootElement.Descendants(NsModbusCommunication + "ReadFileRecordReq").FirstOrDefault();
            if (readFileRecordReqElement != null)
            {
                result = this.GetReadFileRecordRequest(readFileRecordReqElement);
            }

            var writeFileRecordReqElement = rootElement.Descendants(NsModbusCommunication + "WriteFileRecordReq").FirstOrDefault();
            if (writeFileRecordReqElement != null)
            {
                result = this.GetWriteFileRecordRequest(writeFileRecordReqElement);
            }

            var maskWriteRegisterReqElement = rootElement.Descendants(NsModbusCommunication + "MaskWriteRegisterReq").FirstOrDefault();
            if (maskWriteRegisterReqElement != null)
            {
                result = this.GetMaskWriteRegistersRequest(maskWriteRegisterReqElement);
            }

            var readWriteRegistersReqElement = rootElement.Descendants(NsModbusCommunication + "ReadWriteRegistersReq").FirstOrDefault();
            if (readWriteRegistersReqElement != null)
            {
                result = this.GetReadWriteRegistersRequest(readWriteRegistersReqElement);
            }

            var readFifoQueueReqElement = rootElement.Descendants(NsModbusCommunication + "ReadFifoQueueReq").FirstOrDefault();
            if (readFifoQueueReqElement != null)
            {
                result = this.GetReadFifoQueueRequest(readFifoQueueReqElement);
            }

            var encapsulatedInterfTransReqElement = rootElement.Descendants(NsModbusCommunication + "EncapsulatedInterfaceTransportReq").FirstOrDefault();
            if (encapsulatedInterfTransReqElement != null)
            {
                result = this.GetEncapsulatedInterfaceTransportRequest(encapsulatedInterfTransReqElement);
            }

            var readDeviceIdReqElement = rootElement.Descendants(NsModbusCommunication + "ReadDeviceIdentificationReq").FirstOrDefault();
            if (readDeviceIdReqElement != null)
            {
                result = this.GetReadDeviceIdentificationRequest(readDeviceIdReqElement);
            }

            var privateModbusReqElement = rootElement.Descendants(NsModbusCommunication + "PrivateModbusReq").FirstOrDefault();
            if (privateModbusReqElement != null)
            {
                result = this.GetPrivateModbusRequest(privateModbusReqElement);
            }

            // PrivateModbusReq and UnconfirmedPrivateModbusReq are distinct names, so an
            // unconfirmed request never matches the confirmed test above it, and the reverse also
            // holds.
            var unconfirmedPrivateModbusReqElement = rootElement.Descendants(NsModbusCommunication + "UnconfirmedPrivateModbusReq").FirstOrDefault();
            if (unconfirmedPrivateModbusReqElement != null)
            {
                result = this.GetUnConfirmedPrivateModbusRequest(unconfirmedPrivateModbusReqElement);
            }

            // Reaching here with null means no known request name was found. A reader that fails
            // on a found element throws its own exception and never reaches this point.
            if (result == null)
            {
                throw new FdtXmlTransformationException(string.Format("The expected element could not be found in the provided xml document."));
            }

            return result;
        }

        /// <inheritdoc />
        public override string CreateTransactionRequestXml(TransactionRequest request, Guid communicationReference)
        {
            // Null, or anything that is not a ModbusTransactionRequest, fails the as cast and is
            // rejected before any type dispatch.
            var specificRequest = request as ModbusTransactionRequest;
            if (specificRequest == null)
            {
                throw new FdtXmlTransformationException("The provided object is not of expected type");
            }

            // Each request type is tested with a separate if, so dispatch does not stop at the
            // first match. Each writer receives the base-typed request together with the caller's
            // communicationReference, which it writes into the XML.
            string xml = null;

            if (specificRequest as ModbusReadCoilsRequest != null)
            {
                xml = this.GetXmlFromReadCoilsRequest(specificRequest, communicationReference);
            }
            if (specificRequest as ModbusReadDiscreteInputsRequest != null)
            {
                xml = this.GetXmlFromReadDiscreteInputsRequest(specificRequest, communicationReference);
            }
            if (specificRequest as ModbusReadHoldingRegistersRequest != null)
            {
                xml = this.GetXmlFromReadHoldingRegistersRequest(specificRequest, communicationReference);
            }
            if (specificRequest as ModbusReadInputRegistersRequest != null)
            {
                xml = this.GetXmlFromReadInputRegistersRequest(specificRequest, communicationReference);
            }
            if (specificRequest as ModbusWriteSingleCoilRequest != null)
            {
                xml = this.GetXmlFromWriteSingleCoilRequest(specificRequest, communicationReference);
            }
            if (specificRequest as ModbusWriteSingleRegisterRequest != null)
            {
                xml = this.GetXmlFromWriteSingleRegisterRequest(specificRequest, communicationReference);
            }
            if (specificRequest as ModbusReadExceptionStatusRequest != null)
            {
                xml = this.GetXmlFromReadExceptionStatusRequest(specificRequest, communicationReference);
            }
            if (specificRequest as ModbusDiagnosticsRequest != null)
            {
                xml = this.GetXmlFromDiagnosticsRequest(specificRequest, communicationReference);
            }
            if (specificRequest as ModbusGetCommEventCounterRequest != null)
            {
                xml = this.GetXmlFromGetCommEventCounterRequest(specificRequest, communicationReference);
            }
            if (specificRequest as ModbusGetCommEventLogRequest != null)
            {
                xml = this.GetXmlFromGetCommEventLogRequest(specificRequest, communicationReference);
            }
            if (specificRequest as ModbusWriteMultipleCoilsRequest != null)
            {
                xml = this.GetXmlFromWriteMultipleCoilsRequest(specificRequest, communicationReference);
            }
            if (specificRequest as ModbusWriteMultipleRegistersRequest != null)
            {
                xml = this.GetXmlFromWriteMultipleRegistersRequest(specificRequest, communicationReference);
            }
            if (specificRequest as ModbusReportSlaveIDRequest != null)
            {
                xml = this.GetXmlFromReportSlaveIDRequest(specificRequest, communicationReference);
            }
            if (specificRequest as ModbusReadFileRecordRequest != null)
            {
                xml = GetXmlFromReadFileRecordRequest(specificRequest, communicationReference);
            }
            if (specificRequest as ModbusWriteFileRecordRequest != null)
            {
                xml = GetXmlFromWriteFileRecordRequest(specificRequest, communicationReference);
            }
            if (specificRequest as ModbusMaskWriteRegisterRequest != null)
            {
                xml = GetXmlFromMaskWriteRegisterRequest(specificRequest, communicationReference);
            }
            if (specificRequest as ModbusReadWriteRegistersRequest != null)
            {
                xml = GetXmlFromReadWriteRegisterRequest(specificRequest, communicationReference);
            }
            if (specificRequest as ModbusReadFiFoQueueRequest != null)
            {
                xml = GetXmlFromReadFifoQueueRequest(specificRequest, communicationReference);
            }
            if (specificRequest as ModbusEncapsulatedInterfaceTransportRequest != null)
            {
                xml = GetXmlFromEncapsulatedInterfaceTransportRequest(specificRequest, communicationReference);
            }
            if (specificRequest as ModbusReadDeviceIdentificationRequest != null)
            {
                xml = GetXmlFromReadDeviceIdentificationRequest(specificRequest, communicationReference);
            }
            if (specificRequest as ModbusPrivateRequest != null)
            {
                xml = GetXmlFromPrivateModbusRequest(specificRequest, communicationReference);
            }
            if (specificRequest as ModbusUnconfirmedPrivateRequest != null)
            {
                xml = GetXmlFromUnConfirmedPrivateModbusRequest(specificRequest, communicationReference);
            }

            // A ModbusTransactionRequest subtype with no writer here leaves xml null and is
            // rejected with the same message as a wrong base type.
            if(xml == null)
            {
                throw new FdtXmlTransformationException("The provided object is not of expected type");
            }

            return xml;
        }

        /// <inheritdoc />
        public override TransactionResponse CreateTransactionResponseFromXml(string xmlDocument)
        {
            // The same scan as CreateTransactionRequestFromXml, run over the response names, with
            // ModbusExceptionRsp added. A later match in this sequence again overrides an earlier
            // one.
            var rootElement = CreateXElementWithCheck(xmlDocument);

            TransactionResponse result = null;

            var readCoilsResponseData = rootElement.Descendants(NsModbusCommunication + "ReadCoilsRsp").FirstOrDefault();
            if (readCoilsResponseData != null)
            {
                result = this.GetReadCoilsResponse(readCoilsResponseData);
            }

            var readDiscreteInputsRspElement = rootElement.Descendants(NsModbusCommunication + "ReadDiscreteInputsRsp").FirstOrDefault();
            if (readDiscreteInputsRspElement != null)
            {
                result = this.GetReadDiscreteInputsResponse(readDiscreteInputsRspElement);
            }

            var readHoldingRegistersRspElement = rootElement.Descendants(NsModbusCommunication + "ReadHoldingRegistersRsp").FirstOrDefault();
            if (readHoldingRegistersRspElement != null)
            {
                result = this.GetReadHoldingRegistersRsp(readHoldingRegistersRspElement);
            }

            var readInputRegistersRspElement = rootElement.Descendants(NsModbusCommunication + "ReadInputRegistersRsp").FirstOrDefault();
            if (readInputRegistersRspElement != null)
            {
                result = this.GetReadInputRegistersResponse(readInputRegistersRspElement);
            }

            var writeSingleCoilRspElement = rootElement.Descendants(NsModbusCommunication + "WriteSingleCoilRsp").FirstOrDefault();
            if (writeSingleCoilRspElement != null)
            {
                result = this.GetWriteSingleCoilResponse(writeSingleCoilRspElement);
            }

            var writeSingleRegisterRspElement = rootElement.Descendants(NsModbusCommunication + "WriteSingleRegisterRsp").FirstOrDefault();
            if (writeSingleRegisterRspElement != null)
            {
                result = this.GetWriteSingleRegisterResponse(writeSingleRegisterRspElement);
            }

            var readExceptionStatusRspElement = rootElement.Descendants(NsModbusCommunication + "ReadExceptionStatusRsp").FirstOrDefault();
            if (readExceptionStatusRspElement != null)
            {
                result = this.GetReadExceptionStatusResponse(readExceptionStatusRspElement);
            }

            var diagnosticsRspElement = rootElement.Descendants(NsModbusCommunication + "DiagnosticsRsp").FirstOrDefault();
            if (diagnosticsRspElement != null)
            {
                result = this.GetDiagnsoticsResponse(diagnosticsRspElement);
            }

            var getCommEventCounterRspElement = rootElement.Descendants(NsModbusCommunication + "GetCommEventCounterRsp").FirstOrDefault();
            if (getCommEventCounterRspElement != null)
            {
                result = this.GetCommEventCounterResponse(getCommEventCounterRspElement);
            }

            var getCommEventLogRspElement = rootElement.Descendants(NsModbusCommunication + "GetCommEventLogRsp").FirstOrDefault();
            if (getCommEventLogRspElement != null)
            {
                result = this.GetCommEventLogResponse(getCommEventLogRspElement);
            }

            var writeMultipleCoilsRspElement = rootElement.Descendants(NsModbusCommunication + "WriteMultipleCoilsRsp").FirstOrDefault();
            if (writeMultipleCoilsRspElement != null)
            {
                result = this.GetWriteMultipleCoilsResponse(writeMultipleCoilsRspElement);
            }

            var writeMultipleRegistersRspElement = rootElement.Descendants(NsModbusCommunication + "WriteMultipleRegistersRsp").FirstOrDefault();
            if (writeMultipleRegistersRspElement != null)
            {
                result = this.GetWriteMultiplerRegistersResponse(writeMultipleRegistersRspElement);
            }

            var reportSlaveIdRspElement = rootElement.Descendants(NsModbusCommunication + "ReportSlaveIDRsp").FirstOrDefault();
            if (reportSlaveIdRspElement != null)
            {
                result = this.GetReportSlaveIDResponse(reportSlaveIdRspElement);
            }

            var readFileRecordRspElement = rootElement.Descendants(NsModbusCommunication + "ReadFileRecordRsp").FirstOrDefault();
            if (readFileRecordRspElement != null)
            {
                result = this.GetReadFileRecordResponse(readFileRecordRspElement);
            }

            var writeFileRecordRspElement = rootElement.Descendants(NsModbusCommunication + "WriteFileRecordRsp").FirstOrDefault();
            if (writeFileRecordRspElement != null)
            {
                result = this.GetWriteFileRecordResponse(writeFileRecordRspElement);
            }

            var maskWriteRegistersRspElement = rootElement.Descendants(NsModbusCommunication + "MaskWriteRegisterRsp").FirstOrDefault();
            if (maskWriteRegistersRspElement != null)
            {
                result = this.GetMaskWriteRegisterResponse(maskWriteRegistersRspElement);
            }

            var readWriteRegisterRspElement = rootElement.Descendants(NsModbusCommunication + "ReadWriteRegistersRsp").FirstOrDefault();
            if (readWriteRegisterRspElement != null)
            {
                result = this.GetReadWriteRegisterResponse(readWriteRegisterRspElement);
            }

            var readFifoQueueRspElement = rootElement.Descendants(NsModbusCommunication + "ReadFifoQueueRsp").FirstOrDefault();
            if (readFifoQueueRspElement != null)
            {
                result = this.GetReadFifoQueueResponse(readFifoQueueRspElement);
            }

            var encapsulatedInterfTransRspElement = rootElement.Descendants(NsModbusCommunication + "EncapsulatedInterfaceTransportRsp").FirstOrDefault();
            if (encapsulatedInterfTransRspElement != null)
            {
                result = this.GetEncapsulatedInterfaceTransportResponse(encapsulatedInterfTransRspElement);
            }

            var readDeviceIdRspElement = rootElement.Descendants(NsModbusCommunication + "ReadDeviceIdentificationRsp").FirstOrDefault();
            if (readDeviceIdRspElement != null)
            {
                result = this.GetReadDeviceIdentificationRsp(readDeviceIdRspElement);
            }

            // ModbusExceptionRsp is the one response name here with no matching request name in
            // CreateTransactionRequestFromXml.
            var modbusExceptionRspElement = rootElement.Descendants(NsModbusCommunication + "ModbusExceptionRsp").FirstOrDefault();
            if (modbusExceptionRspElement != null)
            {
                result = this.GetModbusExceptionRsp(modbusExceptionRspElement);
            }

            var privateModbusRspElement = rootElement.Descendants(NsModbusCommunication + "PrivateModbusRsp").FirstOrDefault();
            if (privateModbusRspElement != null)
            {
                result = this.GetPrivateModbusResponse(privateModbusRspElement);
            }

            var unconfirmedPrivateModbusRspElement = rootElement.Descendants(NsModbusCommunication + "UnconfirmedPrivateModbusRsp").FirstOrDefault();
            if (unconfirmedPrivateModbusRspElement != null)
            {
                result = this.GetUnConfirmedPrivateModbusResponse(unconfirmedPrivateModbusRspElement);
            }


            // A document carrying none of these names ends here. This method does not look for
            // error information, so a CommunicationError document also ends here.
            if (result == null)
            {
                throw new FdtXmlTransformationException(
                    string.Format("The expected element could not be found in the provided xml document."));
            }

            return result;
        }

        /// <inheritdoc />
        public override string CreateTransactionResponseXml(TransactionResponse response)
        {
            // Null or non-Modbus responses fail the cast. Each writer takes the reference from the
            // response's own CommunicationReference, so no reference parameter is needed here.
            var specificResponse = response as ModbusTransactionResponse;
            if (specificResponse == null)
            {
                throw new FdtXmlTransformationException("The provided object is not of expected type");
            }

            // As with requests, each response type is tested with its own if, and the last writer
            // that matches supplies the returned XML.
            string xml = null;

            if (specificResponse as ModbusReadCoilsResponse != null)
            {
                xml = this.GetXmlFromReadCoilsResponse(specificResponse);
            }
            if (specificResponse as ModbusReadDiscreteInputsResponse != null)
            {
                xml = this.GetXmlFromReadDiscreteInputsResponse(specificResponse);
            }
            if (specificResponse as ModbusReadHoldingRegistersResponse != null)
            {
                xml = this.GetXmlFromReadHoldingRegistersResponse(specificResponse);
            }
            if (specificResponse as ModbusReadInputRegistersResponse != null)
            {
                xml = this.GetXmlFromReadInputRegistersResponse(specificResponse);
            }
            if (specificResponse as ModbusWriteSingleCoilResponse != null)
            {
                xml = this.GetXmlFromWriteSingleCoilResponse(specificResponse);
            }
            if (specificResponse as ModbusWriteSingleRegisterResponse != null)
            {
                xml = this.GetXmlFromWriteSingleRegisterResponse(specificResponse);
            }
            if (specificResponse as ModbusReadExceptionStatusResponse != null)
            {
                xml = this.GetXmlFromReadExceptionStatusResponse(specificResponse);
            }
            if (specificResponse as ModbusDiagnosticsResponse != null)
            {
                xml = this.GetXmlFromDiagnosticsResponse(specificResponse);
            }
            if (specificResponse as ModbusGetCommEventCounterResponse != null)
            {
                xml = this.GetXmlFromGetCommEventCounterResponse(specificResponse);
            }
            if (specificResponse as ModbusGetCommEventLogResponse != null)
            {
                xml = this.GetXmlFromGetCommEventLogResponse(specificResponse);
            }
            if (specificResponse as ModbusWriteMultipleCoilsResponse != null)
            {
                xml = this.GetXmlFromWriteMultipleCoilsResponse(specificResponse);
            }
            if (specificResponse as ModbusWriteMultipleRegistersResponse != null)
            {
                xml = this.GetXmlFromWriteMultipleRegistersResponse(specificResponse);
            }
            if (specificResponse as ModbusReportSlaveIDResponse != null)
            {
                xml = this.GetXmlFromReportSlaveIDResponse(specificResponse);
            }
            if (specificResponse as ModbusReadFileRecordResponse != null)
            {
                xml = GetXmlFromReadFileRecordResponse(specificResponse);
            }
            if (specificResponse as ModbusWriteFileRecordResponse != null)
            {
                xml = GetXmlFromWriteFileRecordResponse(specificResponse);
            }
            if (specificResponse as ModbusMaskWriteRegisterResponse != null)
            {
                xml = GetXmlFromMaskWriteRegisterResponse(specificResponse);
            }
            if (specificResponse as ModbusReadWriteRegistersResponse != null)
            {
                xml = GetXmlFromReadWriteRegisterResponse(specificResponse);
            }
            if (specificResponse as ModbusReadFiFoQueueResponse != null)
            {
                xml = GetXmlFromReadFifoQueueResponse(specificResponse);
            }
            if (specificResponse as ModbusEncapsulatedInterfaceTransportResponse != null)
            {
                xml = GetXmlFromEncapsulatedInterfaceTransportResponse(specificResponse);
            }
            if (specificResponse as ModbusReadDeviceIdentificationResponse != null)
            {
                xml = GetXmlFromReadDeviceIdentificationResponse(specificResponse);
            }
            // ModbusExceptionResponse has its own writer, which records the service name and the
            // exception code.
            if (specificResponse as ModbusExceptionResponse != null)
            {
                xml = GetXmlFromModbusExceptionResponse(specificResponse);
            }
            if (specificResponse as ModbusPrivateResponse != null)
            {
                xml = GetXmlFromModbusPrivateResponse(specificResponse);
            }
            if (specificResponse as ModbusUnconfirmedPrivateResponse != null)
            {
                xml = GetXmlFromUnConfirmedModbusPrivateResponse(specificResponse);
            }

            // A response subtype with no writer in the chain above leaves xml null and gets the
            // same message as a wrong base type.
            if (xml == null)
            {
                throw new FdtXmlTransformationException("The provided object is not of expected type");
            }

            return xml;
        }

        /// <inheritdoc />
        public override TypeOfTransactionRequest GetTypeOfTransactionRequest(string xmlDocument)
        {
            // Every path that returns gives Read. A document with error information returns Read
            // at once, and each known request name, including the write requests, also returns
            // Read. Only a document with neither ends in the throw at the bottom.
            var rootElement = CreateXElementWithCheck(xmlDocument);

            // GetErrorInformationFromXmlWithoutCheck runs first, and a non-null result skips all
            // the name tests.
            var getErrorInfoFromXml = GetErrorInformationFromXmlWithoutCheck(rootElement);
            if (getErrorInfoFromXml == null)
            {
                var writeCoils = rootElement.Descendants(NsModbusCommunication + "ReadCoilsReq").FirstOrDefault();
                if (writeCoils != null)
                {
                    return TypeOfTransactionRequest.Read;
                }

                var readDiscreateInputs = rootElement.Descendants(NsModbusCommunication + "ReadDiscreteInputsReq").FirstOrDefault();
                if (readDiscreateInputs != null)
                {
                    return TypeOfTransactionRequest.Read;
                }

                var readHoldingRegisters = rootElement.Descendants(NsModbusCommunication + "ReadHoldingRegistersReq").FirstOrDefault();
                if (readHoldingRegisters != null)
                {
                    return TypeOfTransactionRequest.Read;
                }

                var readInputRegisters = rootElement.Descendants(NsModbusCommunication + "ReadInputRegistersReq").FirstOrDefault();
                if (readInputRegisters != null)
                {
                    return TypeOfTransactionRequest.Read;
                }

                var writeSingleCoil = rootElement.Descendants(NsModbusCommunication + "WriteSingleCoilReq").FirstOrDefault();
                if (writeSingleCoil != null)
                {
                    return TypeOfTransactionRequest.Read;
                }

                var writeSingleRegister = rootElement.Descendants(NsModbusCommunication + "WriteSingleRegisterReq").FirstOrDefault();
                if (writeSingleRegister != null)
                {
                    return TypeOfTransactionRequest.Read;
                }

                var readExceptioStatus = rootElement.Descendants(NsModbusCommunication + "ReadExceptionStatusReq").FirstOrDefault();
                if (readExceptioStatus != null)
                {
                    return TypeOfTransactionRequest.Read;
                }

                var diagnostics = rootElement.Descendants(NsModbusCommunication + "DiagnosticsReq").FirstOrDefault();
                if (diagnostics != null)
                {
                    return TypeOfTransactionRequest.Read;
                }

                var getCommEventCounter = rootElement.Descendants(NsModbusCommunication + "GetCommEventCounterReq").FirstOrDefault();
                if (getCommEventCounter != null)
                {
                    return TypeOfTransactionRequest.Read;
                }

                var getCommEventLog = rootElement.Descendants(NsModbusCommunication + "GetCommEventLogReq").FirstOrDefault();
                if (getCommEventLog != null)
                {
                    return TypeOfTransactionRequest.Read;
                }

                var writeMultipleCoils = rootElement.Descendants(NsModbusCommunication + "WriteMultipleCoilsReq").FirstOrDefault();
                if (writeMultipleCoils != null)
                {
                    return TypeOfTransactionRequest.Read;
                }

                var writeMultipleRegisters = rootElement.Descendants(NsModbusCommunication + "WriteMultipleRegistersReq").FirstOrDefault();
                if (writeMultipleRegisters != null)
                {
                    return TypeOfTransactionRequest.Read;
                }

                var reportSlaveId = rootElement.Descendants(NsModbusCommunication + "ReportSlaveIDReq").FirstOrDefault();
                if (reportSlaveId != null)
                {
                    return TypeOfTransactionRequest.Read;
                }

                var readFileRecordReq = rootElement.Descendants(NsModbusCommunication + "ReadFileRecordReq").FirstOrDefault();
                if (readFileRecordReq != null)
                {
                    return TypeOfTransactionRequest.Read;
                }

                var writeFileRecordReq = rootElement.Descendants(NsModbusCommunication + "WriteFileRecordReq").FirstOrDefault();
                if (writeFileRecordReq != null)
                {
                    return TypeOfTransactionRequest.Read;
                }

                var maskWriteRegister = rootElement.Descendants(NsModbusCommunication + "MaskWriteRegisterReq").FirstOrDefault();
                if (maskWriteRegister != null)
                {
                    return TypeOfTransactionRequest.Read;
                }

                var readWriteRegister = rootElement.Descendants(NsModbusCommunication + "ReadWriteRegistersReq").FirstOrDefault();
                if (readWriteRegister != null)
                {
                    return TypeOfTransactionRequest.Read;
                }

                var readFifoQueue = rootElement.Descendants(NsModbusCommunication + "ReadFifoQueueReq").FirstOrDefault();
                if (readFifoQueue != null)
                {
                    return TypeOfTransactionRequest.Read;
                }

                var encapsulatedInterfTrans = rootElement.Descendants(NsModbusCommunication + "EncapsulatedInterfaceTransportReq").FirstOrDefault();
                if (encapsulatedInterfTrans != null)
                {
                    return TypeOfTransactionRequest.Read;
                }

                var readDeviceIdReq = rootElement.Descendants(NsModbusCommunication + "ReadDeviceIdentificationReq").FirstOrDefault();
                if (readDeviceIdReq != null)
                {
                    return TypeOfTransactionRequest.Read;
                }

                var privateModbusReq = rootElement.Descendants(NsModbusCommunication + "PrivateModbusReq").FirstOrDefault();
                if (privateModbusReq != null)
                {
                    return TypeOfTransactionRequest.Read;
                }

                var unconfirmedPrivateModbusReq = rootElement.Descendants(NsModbusCommunication + "UnconfirmedPrivateModbusReq").FirstOrDefault();
                if (unconfirmedPrivateModbusReq != null)
                {
                    return TypeOfTransactionRequest.Read;
                }
            }
            else
            {
                return TypeOfTransactionRequest.Read;
            }

            // Reached only when there is no error information and none of the request names appear
            // below the root.
            throw new FdtXmlTransformationException("The document is not supported by this transformer.");
        }

        /// <inheritdoc />
        public override TypeOfTransactionResponse GetTypeOfTransactionResponse(string xmlDocument)
        {
            // An error document gives Error. Any known response name, ModbusExceptionRsp included,
            // gives Normal, and a document with neither throws.
            var rootElement = CreateXElementWithCheck(xmlDocument);

            var getErrorInfoFromXml = GetErrorInformationFromXmlWithoutCheck(rootElement);
            if (getErrorInfoFromXml != null)
            {
                return TypeOfTransactionResponse.Error;
            }

            // When ReadCoilsRsp is found, control goes to the else branch at the end and returns
            // Normal. Only when it is absent are the remaining names tested one by one.
            var readCoilsResponse = rootElement.Descendants(NsModbusCommunication + "ReadCoilsRsp").FirstOrDefault();
            if (readCoilsResponse == null)
            {
                var readDiscreateInputsResponse = rootElement.Descendants(NsModbusCommunication + "ReadDiscreteInputsRsp").FirstOrDefault();
                if (readDiscreateInputsResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }

                var readHoldingRegistersResponse = rootElement.Descendants(NsModbusCommunication + "ReadHoldingRegistersRsp").FirstOrDefault();
                if (readHoldingRegistersResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }

                var readInputRegistersResponse = rootElement.Descendants(NsModbusCommunication + "ReadInputRegistersRsp").FirstOrDefault();
                if (readInputRegistersResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }

                var writeSingleCoilResponse = rootElement.Descendants(NsModbusCommunication + "WriteSingleCoilRsp").FirstOrDefault();
                if (writeSingleCoilResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }

                var writeSingleRegisterResponse = rootElement.Descendants(NsModbusCommunication + "WriteSingleRegisterRsp").FirstOrDefault();
                if (writeSingleRegisterResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }

                var readExceptionsStatusResponse = rootElement.Descendants(NsModbusCommunication + "ReadExceptionStatusRsp").FirstOrDefault();
                if (readExceptionsStatusResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }

                var diagnosticsResponse = rootElement.Descendants(NsModbusCommunication + "DiagnosticsRsp").FirstOrDefault();
                if (diagnosticsResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }

                var getCommEventCounterResponse = rootElement.Descendants(NsModbusCommunication + "GetCommEventCounterRsp").FirstOrDefault();
                if (getCommEventCounterResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }

                var getCommEventLoggResponse = rootElement.Descendants(NsModbusCommunication + "GetCommEventLogRsp").FirstOrDefault();
                if (getCommEventLoggResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }

                var writeMultipleCoilsResponse = rootElement.Descendants(NsModbusCommunication + "WriteMultipleCoilsRsp").FirstOrDefault();
                if (writeMultipleCoilsResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }

                var writeMultipleRegistersResponse = rootElement.Descendants(NsModbusCommunication + "WriteMultipleRegistersRsp").FirstOrDefault();
                if (writeMultipleRegistersResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }

                var reportSlaveIdResponse = rootElement.Descendants(NsModbusCommunication + "ReportSlaveIDRsp").FirstOrDefault();
                if (reportSlaveIdResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }

                var readFileRecordResponse = rootElement.Descendants(NsModbusCommunication + "ReadFileRecordRsp").FirstOrDefault();
                if (readFileRecordResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }

                var writeFileRecordResponse = rootElement.Descendants(NsModbusCommunication + "WriteFileRecordRsp").FirstOrDefault();
                if (writeFileRecordResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }

                var maskWriteRegisterResponse = rootElement.Descendants(NsModbusCommunication + "MaskWriteRegisterRsp").FirstOrDefault();
                if (maskWriteRegisterResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }

                var readWriteRegisterResponse = rootElement.Descendants(NsModbusCommunication + "ReadWriteRegistersRsp").FirstOrDefault();
                if (readWriteRegisterResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }

                var readFifoQueueResponse = rootElement.Descendants(NsModbusCommunication + "ReadFifoQueueRsp").FirstOrDefault();
                if (readFifoQueueResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }

                var encapsulatedInterfTransResponse = rootElement.Descendants(NsModbusCommunication + "EncapsulatedInterfaceTransportRsp").FirstOrDefault();
                if (encapsulatedInterfTransResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }

                var readDeviceIdResponse = rootElement.Descendants(NsModbusCommunication + "ReadDeviceIdentificationRsp").FirstOrDefault();
                if (readDeviceIdResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }

                // A Modbus exception reply counts as Normal here. Error is returned only for
                // documents that carry error information.
                var modbusExceptionResponse = rootElement.Descendants(NsModbusCommunication + "ModbusExceptionRsp").FirstOrDefault();
                if (modbusExceptionResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }

                var privateModbusResponse = rootElement.Descendants(NsModbusCommunication + "PrivateModbusRsp").FirstOrDefault();
                if (privateModbusResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }

                var unconfirmedPrivateModbusResponse = rootElement.Descendants(NsModbusCommunication + "UnconfirmedPrivateModbusRsp").FirstOrDefault();
                if (unconfirmedPrivateModbusResponse != null)
                {
                    return TypeOfTransactionResponse.Normal;
                }
            }
            else
            {
                return TypeOfTransactionResponse.Normal;
            }

            // Reached when no error information and none of the response names are found below the
            // root.
            throw new FdtXmlTransformationException("The document is not supported by this transformer.");
        }

        /// <summary>
        /// Creates the x element with check.
        /// </summary>
        /// <param name="xmlDocument">The XML document.</param>
        /// <returns>New xml element</returns>
        /// <exception cref="FdtXmlTransformationException" >
        /// One of the arguments is invalid.
        /// </exception>
        private XElement CreateXElementWithCheck(string xmlDocument)
        {
            // Null and empty input are refused before parsing. Whitespace-only input passes this
            // test and then fails inside the parser, which the catch below rewraps.
            if (string.IsNullOrEmpty(xmlDocument))
            {
                throw new FdtXmlTransformationException( "XmlDocument is invalid.");
            }

            XElement result;
            try
            {
                // The whole raw document is traced at Verbose level before parsing, so it appears
                // in the trace even when parsing then fails.
                this.TraceEvent(TraceEventType.Verbose, xmlDocument);
                // DtdProcessing.Ignore skips any DOCTYPE without processing it. A null XmlResolver
                // means no external entity or schema is resolved. IgnoreWhitespace drops
                // whitespace-only text nodes between elements.
                var settings = new XmlReaderSettings
                {
                    DtdProcessing = DtdProcessing.Ignore,
                    XmlResolver = null,
                    IgnoreWhitespace = true
                };
                using (var reader = XmlReader.Create(new StringReader(xmlDocument), settings))
                {
                    // Only the root element is kept; the declaration and any nodes outside the
                    // root are dropped. Callers then search below this root with Descendants.
                    result = XDocument.Load(reader).Root;
                }
            }
            catch (Exception ex)
            {
                // Every failure, including an XmlException for bad markup, is rewrapped, so
                // callers only see FdtXmlTransformationException from this step, with the cause as
                // inner exception.
                throw new FdtXmlTransformationException("The provided xml document could not be parsed.", ex);
            }

            return result;
        }

        /// <summary>
        /// From get comm event counter request.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// ModbusGetCommEventCounterRequest object
        /// </returns>
        public TransactionRequest GetCommEventCounterRequest(XElement element)
        {
            // The request has no fields, so none of the element's attributes are read, not even
            // its communicationReference.
            return new ModbusGetCommEventCounterRequest();
        }

        /// <summary>
        /// Creates the modbus get comm event counter response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusGetCommEventCounterResponse object
        /// </returns>
        public TransactionResponse GetCommEventCounterResponse(XElement element)
        {
            // commStatus and eventCount are parsed as hex to match the writer's x4 format: ffff
            // gives 65535, and 0010 gives 16, not ten.
            var commReference = GetCommunicationReferenceWithCheck(element);

            var commStatus = GetAttributeWithCheck(element, "commStatus");

            var eventCount = GetAttributeWithCheck(element, "eventCount");

            return new ModbusGetCommEventCounterResponse(
                commReference,
                ushort.Parse(commStatus.Value, NumberStyles.HexNumber),
                ushort.Parse(eventCount.Value, NumberStyles.HexNumber)
                );
        }

        /// <summary>
        /// Creates the modbus get comm event log request from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusGetCommEventLogRequest object
        /// </returns>
        public TransactionRequest GetCommEventLogRequest(XElement element)
        {
            // As with the counter request, none of the element's attributes are read, because the
            // request carries no data.
            return new ModbusGetCommEventLogRequest();
        }

        /// <summary>
        /// Creates the modbus get comm event log response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusGetCommEventLogResponse object
        /// </returns>
        public TransactionResponse GetCommEventLogResponse(XElement element)
        {
            // The three counters are hex, as written with x4; for example, a messageCount of 012c
            // is 300. A value wider than four hex digits overflows ushort.Parse.
            var commReference = GetCommunicationReferenceWithCheck(element);

            var commStatus = GetAttributeWithCheck(element, "commStatus");

            var eventCount = GetAttributeWithCheck(element, "eventCount");

            var messageCount = GetAttributeWithCheck(element, "messageCount");

            // events is optional here. When the returned attribute object is null, the response
            // gets null events, and GetXmlFromGetCommEventLogResponse omits the attribute again
            // for null.
            var events = GetAttributeWithCheck(element, "events");

            return new ModbusGetCommEventLogResponse(
                commReference,
                ushort.Parse(commStatus.Value, NumberStyles.HexNumber),
                ushort.Parse(eventCount.Value, NumberStyles.HexNumber),
                ushort.Parse(messageCount.Value, NumberStyles.HexNumber),
                events != null ? ConvertBinhexStringToArrayOfBytes(events.Value) : null
                );
        }

        /// <summary>
        /// Creates the modbus diagnostics request from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// The ModbusDiagnosticsRequest object
        /// </returns>
        public TransactionRequest GetDiagnosticsRequest(XElement element)
        {
            // diagnosticsSubFct is one hex ushort, so 000a gives 10. diagnosticsData is a run of
            // four-digit hex groups turned into an array, so 0001ff00 gives [1, 65280]. Both
            // attributes are required, and the data run may not be empty.
            var diagSubFct = GetAttributeWithCheck(element, "diagnosticsSubFct");
            var diagData = GetAttributeWithCheck(element, "diagnosticsData");

            return new ModbusDiagnosticsRequest(
                ushort.Parse(diagSubFct.Value, NumberStyles.HexNumber),
                (ConvertBinhexStringToArrayOfUnsignedShort(diagData.Value)));
        }

        /// <summary>
        /// Creates the modbus diagnostics response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// The ModbusDiagnosticsResponse object
        /// </returns>
        public TransactionResponse GetDiagnsoticsResponse(XElement element)
        {
            // Unlike the request reader, diagnosticsData is optional here. A null attribute object
            // yields null data, which matches the writer, since it omits the attribute when the
            // data is null.
            Guid communicationReference = GetCommunicationReferenceWithCheck(element);

            var diagSubFct = GetAttributeWithCheck(element, "diagnosticsSubFct");
            var diagData = GetAttributeWithCheck(element, "diagnosticsData");

            return new ModbusDiagnosticsResponse(
                communicationReference,
                ushort.Parse(diagSubFct.Value, NumberStyles.HexNumber),
                (diagData != null ? ConvertBinhexStringToArrayOfUnsignedShort(diagData.Value) : null)
                );
        }

        /// <summary>
        /// Creates the modbus encapsulated interface transport request from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// The ModbusEncapsulatedInterfaceTransportRequest object
        /// </returns>
        public TransactionRequest GetEncapsulatedInterfaceTransportRequest(XElement element)
        {
            // meiType is one hex byte, so 0e gives 14. meiData is handed to
            // ConvertBinhexStringToArrayOfBytes as it stands.
            var meiType = GetAttributeWithCheck(element, "meiType");
            var meiData = GetAttributeWithCheck(element, "meiData");

            return new ModbusEncapsulatedInterfaceTransportRequest(
                byte.Parse(meiType.Value, NumberStyles.HexNumber),
                ConvertBinhexStringToArrayOfBytes(meiData.Value));
        }

        /// <summary>
        /// Creates the modbus encapsulated interface transport response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// The ModbusEncapsulatedInterfaceTransportResponse object
        /// </returns>
        public TransactionResponse GetEncapsulatedInterfaceTransportResponse(XElement element)
        {
            // The same decoding as the request, plus the communication reference. The writer emits
            // meiType with x2, so it always arrives as two hex digits.
            var rspRef = GetCommunicationReferenceWithCheck(element);
            var meiType = GetAttributeWithCheck(element, "meiType");
            var meiData = GetAttributeWithCheck(element, "meiData");

            return new ModbusEncapsulatedInterfaceTransportResponse(
                rspRef,
               byte.Parse(meiType.Value, NumberStyles.HexNumber),
               ConvertBinhexStringToArrayOfBytes(meiData.Value));
        }

        /// <summary>
        /// Creates the modbus mask write register response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// The ModbusMaskWriteRegisterResponse object
        /// </returns>
        public TransactionResponse GetMaskWriteRegisterResponse(XElement element)
        {
            // Transaction response
            Guid communicationReference = GetCommunicationReferenceWithCheck(element);
            // Only the communication reference is read. The writer emits no other attribute for
            // this response.
            return new ModbusMaskWriteRegisterResponse(communicationReference);
        }
        /// <summary>
        /// Creates the modbus mask write registers request from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// The ModbusMaskWriteRegistersRequest object
        /// </returns>
        public TransactionRequest GetMaskWriteRegistersRequest(XElement element)
        {
            // referenceAddress is decimal, while both masks are hex, mirroring the writer. Address
            // 40 with masks 00f2 and 0025 comes back as 40, 242 and 37.
            var refAddr = GetAttributeWithCheck(element, "referenceAddress");
            var andMask = GetAttributeWithCheck(element, "andMask");
            var orMask = GetAttributeWithCheck(element, "orMask");

            return new ModbusMaskWriteRegisterRequest(
                ushort.Parse(refAddr.Value),
                ushort.Parse(andMask.Value, NumberStyles.HexNumber),
                ushort.Parse(orMask.Value, NumberStyles.HexNumber));
        }

        /// <summary>
        /// Creates the modbus exception response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// The ModbusExceptionResponse object
        /// </returns>
        public TransactionResponse GetModbusExceptionRsp(XElement element)
        {
            var rspRef = GetCommunicationReferenceWithCheck(element);

            // modbusService must be present: it names the service the exception answers.
            var modbusService = GetAttributeWithCheck(element, "modbusService");

            // modbusExceptionCode is a decimal byte because the writer uses plain ToString. A code
            // written as 2 parses to 2, while a hex form such as 0a would make byte.Parse throw
            // FormatException.
            var modbusExceptionCode = GetAttributeWithCheck(element, "modbusExceptionCode");

            // Enum.Parse refuses a name that is no member of ModbusServiceEnum.
            var modbusServiceString = Enum.Parse(typeof(ModbusServiceEnum), modbusService.Value);

            // The parse above is case-sensitive, so the text must match the writer's ToString
            // output exactly. A numeric string is also accepted by Enum.Parse and cast as it
            // stands.
            return new ModbusExceptionResponse(
                rspRef,
                (ModbusServiceEnum)modbusServiceString,
                byte.Parse(modbusExceptionCode.Value));
        }

        /// <summary>
        /// Creates the modbus private request from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// The ModbusPrivateRequest object
        /// </returns>
        public TransactionRequest GetPrivateModbusRequest(XElement element)
        {
            // The request body is carried as one binhex attribute and decoded to bytes by
            // ConvertBinhexStringToArrayOfBytes. No communicationReference is read for the
            // request.
            var privateReq = GetAttributeWithCheck(element, "privateRequest");

            return new ModbusPrivateRequest(ConvertBinhexStringToArrayOfBytes(privateReq.Value));
        }

        /// <summary>
        /// Creates the modbus private response from xml
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// The ModbusPrivateResponse object
        /// </returns>
        public TransactionResponse GetPrivateModbusResponse(XElement element)
        {
            // The response keeps its checked reference and the decoded privateResponse bytes. Both
            // attributes must be present for the parse to succeed.
            var rspRef = GetCommunicationReferenceWithCheck(element);
            var privateRsp = GetAttributeWithCheck(element, "privateResponse");

            return new ModbusPrivateResponse(
                rspRef,
                ConvertBinhexStringToArrayOfBytes(privateRsp.Value));
        }

        /// <summary>
        /// Creates the modbus read coils request from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusReadCoilsRequest object
        /// </returns>
        public TransactionRequest GetReadCoilsRequest(XElement element)
        {
            // startAddress and quantity are decimal ushorts, for example 100 and 8. ushort.Parse
            // uses the current culture and throws FormatException for text such as 1e and
            // OverflowException for 70000. Neither exception is caught here or in
            // CreateTransactionRequestFromXml.
            var startAdd = GetAttributeWithCheck(element, "startAddress");
            var quantity = GetAttributeWithCheck(element, "quantity");

            return new ModbusReadCoilsRequest(
                ushort.Parse(startAdd.Value), ushort.Parse(quantity.Value));
        }

        /// <summary>
        /// Creates the modbus read coils response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusReadCoilsResponse object
        /// </returns>
        public TransactionResponse GetReadCoilsResponse(XElement element)
        {
            // Transaction response
            Guid communicationReference = GetCommunicationReferenceWithCheck(element);

            // multipleCoilValues is a string of 1 and 0 whose first character becomes bit 0, so
            // 1011 gives true, false, true, true. The string length sets the number of bits.
            var multipleCoilValue = GetAttributeWithCheck(element, "multipleCoilValues");

            return new ModbusReadCoilsResponse(communicationReference, ConvertBinStringToBitArray(multipleCoilValue.Value));
        }

        /// <summary>
        /// Creates the modbus read device identification request from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusReadDeviceIdentificationRequest object
        /// </returns>
        public TransactionRequest GetReadDeviceIdentificationRequest(XElement element)
        {
            // readDeviceIdCode is decimal and objectId is hex, as the writer emits them. The pair
            // 4 and 0a gives code 4 and object 10.
            var readDeviceIdCode = GetAttributeWithCheck(element, "readDeviceIdCode");
            var objectId = GetAttributeWithCheck(element, "objectId");
            return new ModbusReadDeviceIdentificationRequest(
                byte.Parse(readDeviceIdCode.Value), byte.Parse(objectId.Value, NumberStyles.HexNumber));
        }

        /// <summary>
        /// Creates the modbus read device identification response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusReadDeviceIdentificationResponse object
        /// </returns>
        public TransactionResponse GetReadDeviceIdentificationRsp(XElement element)
        {
            // Transaction response
            var communicationReference = GetAttributeWithCheck(element, "communicationReference");

            // The reference fetched above is later parsed with the Guid constructor directly
            // instead of GetCommunicationReferenceWithCheck. A malformed value therefore surfaces
            // as the constructor's FormatException.
            var readDeviceIdCode = GetAttributeWithCheck(element, "readDeviceIdCode");

            var conformityLevel = GetAttributeWithCheck(element, "conformityLevel");

            var moreFollows = GetAttributeWithCheck(element, "moreFollows");

            var nextObjectId = GetAttributeWithCheck(element, "nextObjectId");

            var numberOfObjects = GetAttributeWithCheck(element, "numberOfObjects");

            // The object list is filled from every IdentificationObject element below the response
            // in document order. Each element has a hex objectId and a binhex objectValue, and
            // with no such elements the list stays empty.
            var listOfObjects = new FdtList<ModbusIdentificationObject>();

            foreach (XElement xElement in element.Descendants(NsModbusCommunication + "IdentificationObject"))
            {
                var objectId = GetAttributeWithCheck(xElement, "objectId");
                var objectValue = GetAttributeWithCheck(xElement, "objectValue");

                ModbusIdentificationObject identificationObject = new ModbusIdentificationObject(
                    byte.Parse(objectId.Value, NumberStyles.HexNumber),
                    ConvertBinhexStringToArrayOfBytes(objectValue.Value));
                listOfObjects.Add(identificationObject);
            }

            // numberOfObjects is read from its own decimal attribute and not compared with the
            // number of objects collected. moreFollows is true only for the exact text 1.
            // conformityLevel and nextObjectId are hex, so 81 gives 129.
            return new ModbusReadDeviceIdentificationResponse(
                new Guid(communicationReference.Value),
                byte.Parse(readDeviceIdCode.Value),
                byte.Parse(conformityLevel.Value, NumberStyles.HexNumber),
                moreFollows.Value == "1",
                byte.Parse(nextObjectId.Value, NumberStyles.HexNumber),
                byte.Parse(numberOfObjects.Value),
                listOfObjects
                );

        }

        /// <summary>
        /// Creates the modbus read discrete inputs request from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusReadDiscreteInputsRequest object
        /// </returns>
        public TransactionRequest GetReadDiscreteInputsRequest(XElement element)
        {
            // Decimal startAddress and quantity, parsed the same way as in the coil request.
            var startAdd = GetAttributeWithCheck(element, "startAddress");
            var quantity = GetAttributeWithCheck(element, "quantity");

            return new ModbusReadDiscreteInputsRequest(ushort.Parse(startAdd.Value),
                ushort.Parse(quantity.Value));
        }

        /// <summary>
        /// Creates the modbus read discrete inputs response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusReadDiscreteInputsResponse object
        /// </returns>
        public TransactionResponse GetReadDiscreteInputsResponse(XElement element)
        {
            // Transaction response
            Guid communicationReference = GetCommunicationReferenceWithCheck(element);

            // discreteInputsStatus uses the same 1 and 0 bit string as coil values, with the first
            // character as bit 0.
            var discreteInputsStatus = GetAttributeWithCheck(element, "discreteInputsStatus");

            return new ModbusReadDiscreteInputsResponse(communicationReference,
                ConvertBinStringToBitArray(discreteInputsStatus.Value));
        }

        /// <summary>
        /// Creates the modbus read exception status request from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusReadExceptionStatusRequest object
        /// </returns>
        public TransactionRequest GetReadExceptionStatusRequest(XElement element)
        {
            // No attribute is read, because the request carries no fields.
            return new ModbusReadExceptionStatusRequest();
        }

        /// <summary>
        /// Creates the modbus read exception status response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusReadExceptionStatusResponse object
        /// </returns>
        public TransactionResponse GetReadExceptionStatusResponse(XElement element)
        {
            // Transaction response
            Guid communicationReference = GetCommunicationReferenceWithCheck(element);

            // exceptionStatus is a single hex byte, as written with x2; 8f gives 143.
            var exceptionStatus = GetAttributeWithCheck(element, "exceptionStatus");

            return new ModbusReadExceptionStatusResponse(communicationReference,
                byte.Parse(exceptionStatus.Value, NumberStyles.HexNumber));
        }

        /// <summary>
        /// Creates the modbus read fifo queue request from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusReadFiFoQueueRequest object
        /// </returns>
        public TransactionRequest GetReadFifoQueueRequest(XElement element)
        {
            // fifoPointerAddress is decimal, matching the writer's plain ToString; for example,
            // 1000 gives 1000.
            var fifoPtAdd = GetAttributeWithCheck(element, "fifoPointerAddress");

            return new ModbusReadFiFoQueueRequest(ushort.Parse(fifoPtAdd.Value));
        }

        /// <summary>
        /// Creates the modbus read fifo queue response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// The ModbusReadFiFoQueueResponse object
        /// </returns>
        public TransactionResponse GetReadFifoQueueResponse(XElement element)
        {
            // Transaction response
            Guid communicationReference = GetCommunicationReferenceWithCheck(element);

            // fifoRegisterValues is a run of four-digit hex groups whose length must be a multiple
            // of four; 00010002 gives [1, 2].
            var regVal = GetAttributeWithCheck(element, "fifoRegisterValues");

            return new ModbusReadFiFoQueueResponse(communicationReference, ConvertBinhexStringToArrayOfUnsignedShort(regVal.Value));
        }

        /// <summary>
        /// Creates the modbus read file record request from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusReadFileRecordRequest object
        /// </returns>
        public TransactionRequest GetReadFileRecordRequest(XElement element)
        {
            // Create list of read sub requests
            var listOfReadSubRequestItems = new FdtList<ModbusReadFileSubRequest>();

            // Each ReadFileSubRequest below the element becomes one sub-request, in document
            // order, and none yields an empty list rather than an error. All four fields are hex,
            // so 06, 0004, 0001 and 0002 give 6, 4, 1 and 2.
            foreach (XElement xElement in element.Descendants(NsModbusCommunication + "ReadFileSubRequest"))
            {
                var refType = GetAttributeWithCheck(xElement, "referenceType");
                var fileNb = GetAttributeWithCheck(xElement, "fileNumber");
                var recordNb = GetAttributeWithCheck(xElement, "recordNumber");
                var quantity = GetAttributeWithCheck(xElement, "quantity");

                var subRequestItem = new ModbusReadFileSubRequest(
                    byte.Parse(refType.Value, NumberStyles.HexNumber),
                    ushort.Parse(fileNb.Value, NumberStyles.HexNumber),
                    ushort.Parse(recordNb.Value, NumberStyles.HexNumber),
                    ushort.Parse(quantity.Value, NumberStyles.HexNumber)
                );

                listOfReadSubRequestItems.Add(subRequestItem);
            }

            return new ModbusReadFileRecordRequest(listOfReadSubRequestItems);
        }

        /// <summary>
        /// Creates the modbus read file record response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusReadFileRecordResponse object
        /// </returns>
        public TransactionResponse GetReadFileRecordResponse(XElement element)
        {
            // Transaction response
            Guid communicationReference = GetCommunicationReferenceWithCheck(element);

            // One sub-response is built per ReadFileSubResponse element, in document order. Each
            // holds its recordData decoded as four-digit hex registers.
            var listOfReadFileSubRsp = new FdtList<ModbusReadFileSubResponse>();

            foreach (XElement xElement in element.Descendants(NsModbusCommunication + "ReadFileSubResponse"))
            {
                var recordData = GetAttributeWithCheck(xElement, "recordData");

                ModbusReadFileSubResponse readFileSubRspItem = new ModbusReadFileSubResponse(
                    ConvertBinhexStringToArrayOfUnsignedShort(recordData.Value));

                listOfReadFileSubRsp.Add(readFileSubRspItem);
            }

            return new ModbusReadFileRecordResponse(communicationReference, listOfReadFileSubRsp);
        }

        /// <summary>
        /// Creates the modbus read holding registers request from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusReadHoldingRegistersRequest object
        /// </returns>
        public TransactionRequest GetReadHoldingRegistersRequest(XElement element)
        {
            // Decimal startAddress and quantity, as in the other read requests; for example, 0 and
            // 10 read ten registers from address 0.
            var startAddress = GetAttributeWithCheck(element, "startAddress");
            var quantity = GetAttributeWithCheck(element, "quantity");

            return new ModbusReadHoldingRegistersRequest(ushort.Parse(startAddress.Value), ushort.Parse(quantity.Value));
        }

        /// <summary>
        /// Creates the modbus read holding registers response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusReadHoldingRegistersResponse object
        /// </returns>
        public TransactionResponse GetReadHoldingRegistersRsp(XElement element)
        {
            // Transaction response
            Guid communicationReference = GetCommunicationReferenceWithCheck(element);

            // registerValues gives one register per four hex digits, so 12340000 gives [4660, 0].
            var registerValues = GetAttributeWithCheck(element, "registerValues");

            return new ModbusReadHoldingRegistersResponse(communicationReference, ConvertBinhexStringToArrayOfUnsignedShort(registerValues.Value));
        }

        /// <summary>
        /// Creates the modbus read input registers request from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusReadInputRegistersRequest object
        /// </returns>
        public TransactionRequest GetReadInputRegistersRequest(XElement element)
        {
            var startAdd = GetAttributeWithCheck(element, "startAddress");
            var quantity = GetAttributeWithCheck(element, "quantity");

            return new ModbusReadInputRegistersRequest(ushort.Parse(startAdd.Value),
                ushort.Parse(quantity.Value));
        }

        /// <summary>
        /// Creates the modbus read input registers response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusReadInputRegistersResponse object
        /// </returns>
        public TransactionResponse GetReadInputRegistersResponse(XElement element)
        {
            // Transaction response
            Guid communicationReference = GetCommunicationReferenceWithCheck(element);

            // The same four-digit hex decoding as the holding-register response.
            var registerValues = GetAttributeWithCheck(element, "registerValues");

            return new ModbusReadInputRegistersResponse(communicationReference, ConvertBinhexStringToArrayOfUnsignedShort(registerValues.Value));

        }


        /// <summary>
        /// Creates the modbus read write register response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusReadWriteRegistersResponse object
        /// </returns>
        public TransactionResponse GetReadWriteRegisterResponse(XElement element)
        {
            // Transaction response
            Guid communicationReference = GetCommunicationReferenceWithCheck(element);

            // Only readRegisterValues comes back in this response, as a four-digit hex run.
            var regVal = GetAttributeWithCheck(element, "readRegisterValues");

            return new ModbusReadWriteRegistersResponse(
                communicationReference, ConvertBinhexStringToArrayOfUnsignedShort(regVal.Value));
        }
        /// <summary>
        /// Creates the modbus read write registers request from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusReadWriteRegistersRequest object
        /// </returns>
        public TransactionRequest GetReadWriteRegistersRequest(XElement element)
        {
            // The read start, read quantity and write start are decimal. The values to write are
            // one hex run, so writeRegisterValues 000a000b gives [10, 11].
            var readStartAdd = GetAttributeWithCheck(element, "readStartAddress");
            var readQuantity = GetAttributeWithCheck(element, "readQuantity");
            var writeStartAdd = GetAttributeWithCheck(element, "writeStartAddress");
            var writeRegisterValues = GetAttributeWithCheck(element, "writeRegisterValues");

            return new ModbusReadWriteRegistersRequest(
                ushort.Parse(readStartAdd.Value),
                ushort.Parse(readQuantity.Value),
                ushort.Parse(writeStartAdd.Value),
                ConvertBinhexStringToArrayOfUnsignedShort(writeRegisterValues.Value));
        }

        /// <summary>
        /// Gets the modbus report slave id request from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusReportSlaveIDRequest object
        /// </returns>
        public TransactionRequest GetReportSlaveIDRequest(XElement element)
        {
            // No attribute is read, because the request has no fields.
            return new ModbusReportSlaveIDRequest();
        }

        /// <summary>
        /// Gets the modbus report slave id response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusReportSlaveIDResponse object
        /// </returns>
        public TransactionResponse GetReportSlaveIDResponse(XElement element)
        {
            // Transaction response
            Guid communicationReference = GetCommunicationReferenceWithCheck(element);

            // data is decoded from binhex into the raw reply bytes; the attribute is required.
            var data = GetAttributeWithCheck(element, "data");

            return new ModbusReportSlaveIDResponse(communicationReference, ConvertBinhexStringToArrayOfBytes(data.Value));
        }

        /// <summary>
        /// Gets the modbus unconfirmed private request from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusUnconfirmedPrivateRequest object
        /// </returns>
        public TransactionRequest GetUnConfirmedPrivateModbusRequest(XElement element)
        {
            // The same decoding as GetPrivateModbusRequest, but the result is the unconfirmed
            // request type.
            var privateReq = GetAttributeWithCheck(element, "privateRequest");

            return new ModbusUnconfirmedPrivateRequest(ConvertBinhexStringToArrayOfBytes(privateReq.Value));
        }

        /// <summary>
        /// Gets the modbus un confirmed private response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusUnconfirmedPrivateResponse object
        /// </returns>
        public TransactionResponse GetUnConfirmedPrivateModbusResponse(XElement element)
        {
            // Transaction response
            Guid communicationReference = GetCommunicationReferenceWithCheck(element);

            // Only the reference is kept, because the unconfirmed response carries no payload.
            return new ModbusUnconfirmedPrivateResponse(
                communicationReference);
        }

        /// <summary>
        /// Creates the modbus write file record request from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusWriteFileRecordRequest object
        /// </returns>
        public TransactionRequest GetWriteFileRecordRequest(XElement element)
        {
            // Create list of write sub requests
            var writeSubRequestItems = new FdtList<ModbusWriteFileSubRequest>();

            // Each WriteFileSubRequest becomes one sub-request, in document order. The three
            // header fields are hex, as in the read variant, and recordData is a run of four-digit
            // hex registers, so 00010002 gives [1, 2].
            foreach (XElement xElement in element.Descendants(NsModbusCommunication + "WriteFileSubRequest"))
            {
                var refType = GetAttributeWithCheck(xElement, "referenceType");
                var fileNb = GetAttributeWithCheck(xElement, "fileNumber");
                var recordNb = GetAttributeWithCheck(xElement, "recordNumber");
                var recordData = GetAttributeWithCheck(xElement, "recordData");

                ModbusWriteFileSubRequest writeFileSubReqItem = new ModbusWriteFileSubRequest(
                    byte.Parse(refType.Value, NumberStyles.HexNumber),
                    ushort.Parse(fileNb.Value, NumberStyles.HexNumber),
                    ushort.Parse(recordNb.Value, NumberStyles.HexNumber),
                    ConvertBinhexStringToArrayOfUnsignedShort(recordData.Value)
                );

                writeSubRequestItems.Add(writeFileSubReqItem);
            }

            return new ModbusWriteFileRecordRequest(writeSubRequestItems);
        }

        /// <summary>
        /// Creates the modbus write file record response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusWriteFileRecordResponse object
        /// </returns>
        public TransactionResponse GetWriteFileRecordResponse(XElement element)
        {
            // Transaction response
            Guid communicationReference = GetCommunicationReferenceWithCheck(element);

            // Only the reference is read, because the writer emits nothing else for this response.
            return new ModbusWriteFileRecordResponse(communicationReference);
        }

        /// <summary>
        /// Creates the modbus write multiple coil request from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusWriteMultipleCoilsRequest object
        /// </returns>
        public TransactionRequest GetWriteMultipleCoilsRequest(XElement element)
        {
            // outputAddress is decimal. multipleCoilValues is a 1 and 0 string whose length sets
            // the number of coils, so 110 gives three coils: true, true, false.
            var outputAdd = GetAttributeWithCheck(element, "outputAddress");

            var multipleCoilValue = GetAttributeWithCheck(element, "multipleCoilValues");

            return new ModbusWriteMultipleCoilsRequest(ushort.Parse(outputAdd.Value),
                ConvertBinStringToBitArray(multipleCoilValue.Value));
        }

        /// <summary>
        /// Gets the modbus write multiple coils response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusWriteMultipleCoilsResponse object
        /// </returns>
        public TransactionResponse GetWriteMultipleCoilsResponse(XElement element)
        {
            // Transaction response
            Guid communicationReference = GetCommunicationReferenceWithCheck(element);

            // The response carries only its communication reference.
            return new ModbusWriteMultipleCoilsResponse(communicationReference);
        }

        /// <summary>
        /// Creates the modbus write multiple registers request from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusWriteMultipleRegistersRequest object
        /// </returns>
        public TransactionRequest GetWriteMultipleRegistersRequest(XElement element)
        {
            // outputAddress is decimal and registerValues is a hex run, so 00ff0100 gives [255,
            // 256].
            var outputAdd = GetAttributeWithCheck(element, "outputAddress");

            var regValues = GetAttributeWithCheck(element, "registerValues");

            return new ModbusWriteMultipleRegistersRequest(
                ushort.Parse(outputAdd.Value),
                ConvertBinhexStringToArrayOfUnsignedShort(regValues.Value));
        }

        /// <summary>
        /// Gets the modbus write multiple registers response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusWriteMultipleRegistersResponse object
        /// </returns>
        public TransactionResponse GetWriteMultiplerRegistersResponse(XElement element)
        {
            // Transaction response
            Guid communicationReference = GetCommunicationReferenceWithCheck(element);

            // Only the reference is read from this response element.
            return new ModbusWriteMultipleRegistersResponse(communicationReference);
        }

        /// <summary>
        /// Creates the modbus write single coil request from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusWriteSingleCoilRequest object
        /// </returns>
        public TransactionRequest GetWriteSingleCoilRequest(XElement element)
        {
            // singleCoilValue is true only for the exact text 1. The text 0, true, or anything
            // else gives false.
            var outputAdd = GetAttributeWithCheck(element, "outputAddress");

            var singleCoil = GetAttributeWithCheck(element, "singleCoilValue");

            return new ModbusWriteSingleCoilRequest(ushort.Parse(outputAdd.Value), singleCoil.Value == "1");
        }

        /// <summary>
        /// Creates the the modbus write single coil response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusWriteSingleCoilResponse object
        /// </returns>
        public TransactionResponse GetWriteSingleCoilResponse(XElement element)
        {
            // Transaction response
            Guid communicationReference = GetCommunicationReferenceWithCheck(element);

            // The write-single-coil response keeps only its reference.
            return new ModbusWriteSingleCoilResponse(
                communicationReference);
        }

        /// <summary>
        /// Creates the modbus write single register request from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusWriteSingleRegisterRequest object
        /// </returns>
        public TransactionRequest GetWriteSingleRegisterRequest(XElement element)
        {
            // outputAddress is decimal, while singleRegister is hex, so 07d0 gives 2000.
            var outputAdd = GetAttributeWithCheck(element, "outputAddress");

            var singleRegister = GetAttributeWithCheck(element, "singleRegister");

            return new ModbusWriteSingleRegisterRequest(ushort.Parse(outputAdd.Value), ushort.Parse(singleRegister.Value, NumberStyles.HexNumber));
        }

        /// <summary>
        /// Gets the modbus write single register response from xml.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// the ModbusWriteSingleRegisterResponse object
        /// </returns>
        public TransactionResponse GetWriteSingleRegisterResponse(XElement element)
        {
            // Transaction response
            Guid communicationReference = GetCommunicationReferenceWithCheck(element);

            // Only the reference is read; no echoed value is kept.
            return new ModbusWriteSingleRegisterResponse(
                communicationReference);
        }

        /// <summary>
        /// Gets the XML from diagnostics request.
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromDiagnosticsRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        {
            // CreateTransactionRequestXml calls this only after matching the runtime type, so the
            // casts below hold on that path. A direct call with another type throws
            // InvalidCastException. The fdt and mb prefixes are declared on the root, though no
            // name in those namespaces is added.
            XElement docElement = new XElement(
                NsModbusCommunication + "FDT",
                new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "DiagnosticsReq");

            var attrSubReqId =
                        new XAttribute("communicationReference", communicationReference.ToString());
            // diagnosticsSubFct is written as four lowercase hex digits, so 10 becomes 000a, which
            // GetDiagnosticsRequest parses back as hex.
            var attrDiagSubFct =
                        new XAttribute("diagnosticsSubFct", ((ModbusDiagnosticsRequest)transactionRequest).DiagnosticsSubFct.ToString("x4"));

            // DiagnosticsData is always written for a request. A null array makes
            // ConvertArrayOfuShortToBinHexString throw FdtXmlTransformationException.
            string diagData = ConvertArrayOfuShortToBinHexString(((ModbusDiagnosticsRequest)transactionRequest).DiagnosticsData);

            var attrDiagData =
                new XAttribute("diagnosticsData", diagData);

            element.Add(attrSubReqId);
            element.Add(attrDiagSubFct);
            element.Add(attrDiagData);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from diagnostics response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromDiagnosticsResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement = new XElement(
                NsModbusCommunication + "FDT",
                new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            // The same layout as the request, except that the reference comes from the response
            // itself instead of from a parameter.
            XElement element =
                        new XElement(NsModbusCommunication + "DiagnosticsRsp");

            var attrRspId =
                        new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());
            var attrDiagSubFct =
                        new XAttribute("diagnosticsSubFct", ((ModbusDiagnosticsResponse)transactionResponse).DiagnosticsSubFct.ToString("x4"));

            element.Add(attrRspId);
            element.Add(attrDiagSubFct);

            // diagnosticsData is left out when the data is null, and GetDiagnsoticsResponse reads
            // an absent attribute back as null data.
            if (((ModbusDiagnosticsResponse)transactionResponse).DiagnosticsData != null)
            {
                string diagData = ConvertArrayOfuShortToBinHexString(((ModbusDiagnosticsResponse)transactionResponse).DiagnosticsData);
                var attrDiagData =
                    new XAttribute("diagnosticsData", diagData);

                element.Add(attrDiagData);
            }

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from encapsulated Interface Transport request.
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromEncapsulatedInterfaceTransportRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        {
            // Transaction request
            XElement docElement = new XElement(
                NsModbusCommunication + "FDT",
                new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "EncapsulatedInterfaceTransportReq");

            var attrSubReqId =
                        new XAttribute("communicationReference", communicationReference.ToString());
            // meiType is written as two hex digits, so 14 becomes 0e. meiData goes through
            // ConvertArrayOfBytesToBinHexString, and the caller's reference is the first
            // attribute.
            var attrMeiType =
                        new XAttribute("meiType", ((ModbusEncapsulatedInterfaceTransportRequest)transactionRequest).MeiType.ToString("x2"));
            var attrMeiData =
                        new XAttribute("meiData", ConvertArrayOfBytesToBinHexString(((ModbusEncapsulatedInterfaceTransportRequest)transactionRequest).MeiData));

            element.Add(attrSubReqId);
            element.Add(attrMeiType);
            element.Add(attrMeiData);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from encapsulated Interface Transport response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromEncapsulatedInterfaceTransportResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                                    new XElement(NsModbusCommunication + "EncapsulatedInterfaceTransportRsp");
            var attrRspId =
                        new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());
            // meiType again uses x2 and meiData is binhex, mirroring the request writer, with the
            // response's own reference.
            var attrMeiType =
                        new XAttribute("meiType", ((ModbusEncapsulatedInterfaceTransportResponse)transactionResponse).MeiType.ToString("x2"));
            var attrMeiData =
                        new XAttribute("meiData", ConvertArrayOfBytesToBinHexString(((ModbusEncapsulatedInterfaceTransportResponse)transactionResponse).MeiData));

            element.Add(attrRspId);
            element.Add(attrMeiType);
            element.Add(attrMeiData);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from get comm event counter request.
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromGetCommEventCounterRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        {
            // Transaction request
            XElement docElement = new XElement(
                NsModbusCommunication + "FDT",
                new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "GetCommEventCounterReq");

            // Only the caller's reference is written, because the request has no other fields.
            var attrSubReqId =
                        new XAttribute("communicationReference", communicationReference.ToString());

            element.Add(attrSubReqId);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from get comm event counter response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromGetCommEventCounterResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                                        new XElement(NsModbusCommunication + "GetCommEventCounterRsp");

            var attrRspId =
                        new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());
            // Both counters use x4, so a status of 65535 becomes ffff and a count of 16 becomes
            // 0010.
            var attrCommStatus =
                        new XAttribute("commStatus", ((ModbusGetCommEventCounterResponse)transactionResponse).CommStatus.ToString("x4"));
            var attrEventCount =
                        new XAttribute("eventCount", ((ModbusGetCommEventCounterResponse)transactionResponse).EventCount.ToString("x4"));

            element.Add(attrRspId);
            element.Add(attrCommStatus);
            element.Add(attrEventCount);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from get comm event log request.
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromGetCommEventLogRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        {
            // Transaction request
            XElement docElement = new XElement(
                NsModbusCommunication + "FDT",
                new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "GetCommEventLogReq");

            // Only the caller's reference is written for this field-less request.
            var attrSubReqId =
                        new XAttribute("communicationReference", communicationReference.ToString());

            element.Add(attrSubReqId);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from get comm event log response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromGetCommEventLogResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                new XElement(NsModbusCommunication + "GetCommEventLogRsp");

            var attrRspId =
                new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());
            // All three counters use x4, so a messageCount of 300 becomes 012c.
            var attrCommStatus =
                new XAttribute("commStatus", ((ModbusGetCommEventLogResponse)transactionResponse).CommStatus.ToString("x4"));
            var attrEventCount =
                new XAttribute("eventCount", ((ModbusGetCommEventLogResponse)transactionResponse).EventCount.ToString("x4"));
            var attrMessageCount =
                new XAttribute("messageCount", ((ModbusGetCommEventLogResponse)transactionResponse).MessageCount.ToString("x4"));

            element.Add(attrRspId);
            element.Add(attrCommStatus);
            element.Add(attrEventCount);
            element.Add(attrMessageCount);

            // events is written only when non-null. A null array leaves the attribute out, which
            // the reader maps back to null events.
            if (((ModbusGetCommEventLogResponse)transactionResponse).Events != null)
            {
                var attrEvents =new XAttribute("events", ConvertArrayOfBytesToBinHexString(((ModbusGetCommEventLogResponse)transactionResponse).Events));
                element.Add(attrEvents);
            }

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from mask write register request.
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromMaskWriteRegisterRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        { 
            // Transaction Request
            XElement docElement = new XElement(
                NsModbusCommunication + "FDT",
                new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "MaskWriteRegisterReq");

            var attrSubReqId =
                        new XAttribute("communicationReference", communicationReference.ToString());
            // referenceAddress is plain decimal, while the masks use x4, so 242 becomes 00f2.
            // GetMaskWriteRegistersRequest parses them back in the same mixed way.
            var attrRefAddr =
                        new XAttribute("referenceAddress", ((ModbusMaskWriteRegisterRequest)transactionRequest).ReferenceAddress.ToString());
            var attrAndMask =
                        new XAttribute("andMask", ((ModbusMaskWriteRegisterRequest)transactionRequest).AndMask.ToString("x4"));
            var attrOrMask =
                        new XAttribute("orMask", ((ModbusMaskWriteRegisterRequest)transactionRequest).OrMask.ToString("x4"));

            element.Add(attrSubReqId);
            element.Add(attrRefAddr);
            element.Add(attrAndMask);
            element.Add(attrOrMask);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from mask write register response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromMaskWriteRegisterResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()));

            XElement element =
                                        new XElement(NsModbusCommunication + "MaskWriteRegisterRsp");

            // Only the response's own reference is written.
            var attrRspId =
                        new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());

            element.Add(attrRspId);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from modbus exception response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromModbusExceptionResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()));

            XElement element =
                                        new XElement(NsModbusCommunication + "ModbusExceptionRsp");

            var attrRspId =
                        new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());
            // modbusService is the enum member name from ToString, and modbusExceptionCode is
            // decimal. These are the forms GetModbusExceptionRsp expects.
            var modbusService =
                        new XAttribute("modbusService", ((ModbusExceptionResponse)transactionResponse).ModbusService.ToString());
            var modbusExceptionCode =
                        new XAttribute("modbusExceptionCode", ((ModbusExceptionResponse)transactionResponse).ModbusExceptionCode.ToString());

            element.Add(attrRspId);
            element.Add(modbusService);
            element.Add(modbusExceptionCode);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from modbus private response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromModbusPrivateResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()));

            XElement element =
                                        new XElement(NsModbusCommunication + "PrivateModbusRsp");

            var attrRspId =
                        new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());
            // The response bytes are encoded into one binhex attribute; a reference attribute sits
            // alongside it.
            var privateRsp = ConvertArrayOfBytesToBinHexString(((ModbusPrivateResponse)transactionResponse).PrivateResponse);
            var privateResponse =
                        new XAttribute("privateResponse", privateRsp);

            element.Add(attrRspId);
            element.Add(privateResponse);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from modbus private request
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromPrivateModbusRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        {
            // Transaction Request
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "PrivateModbusReq");

            var attrSubReqId =
                        new XAttribute("communicationReference", communicationReference.ToString());
            // The caller's reference and the binhex request body are the only two attributes.
            var privateReq = ConvertArrayOfBytesToBinHexString(((ModbusPrivateRequest)transactionRequest).PrivateRequest);
            var attrPrivateReq =
                        new XAttribute("privateRequest", privateReq);

            element.Add(attrSubReqId);
            element.Add(attrPrivateReq);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from read coils request.
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromReadCoilsRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        {
            // Transaction Request
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "ReadCoilsReq");

            var attrSubReqId =
                        new XAttribute("communicationReference", communicationReference.ToString());
            // startAddress and quantity are written in decimal, for example 100 and 8.
            var attrStartAdd =
                        new XAttribute("startAddress", ((ModbusReadCoilsRequest)transactionRequest).StartAddress.ToString());
            var attrQuantity =
                        new XAttribute("quantity", ((ModbusReadCoilsRequest)transactionRequest).Quantity.ToString());

            element.Add(attrSubReqId);
            element.Add(attrStartAdd);
            element.Add(attrQuantity);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from read coils response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromReadCoilsResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()));

            XElement element =
                                        new XElement(NsModbusCommunication + "ReadCoilsRsp");

            var attrRspId =
                        new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());
            // Bits are written index 0 first, so true, false, true, true becomes 1011.
            var attrMultipleCoilsValues =
                        new XAttribute("multipleCoilValues", ConvertBitArrayToBinString(((ModbusReadCoilsResponse)transactionResponse).MultipleCoilValues));

            element.Add(attrRspId);
            element.Add(attrMultipleCoilsValues);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from read device identification request.
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromReadDeviceIdentificationRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        {
            // Transaction Request
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "ReadDeviceIdentificationReq");

            var attrReqId =
                        new XAttribute("communicationReference", communicationReference.ToString());
            // readDeviceIdCode stays decimal, while objectId uses x2, so code 4 with object 10
            // becomes 4 and 0a.
            var attrReadDevIdCode =
                        new XAttribute("readDeviceIdCode", ((ModbusReadDeviceIdentificationRequest)transactionRequest).ReadDeviceIdCode.ToString());
            string objectIdStr =
                        ((ModbusReadDeviceIdentificationRequest)transactionRequest).ObjectId.ToString("x2");
            var attrObjectId =
                new XAttribute("objectId", objectIdStr);

            element.Add(attrReqId);
            element.Add(attrReadDevIdCode);
            element.Add(attrObjectId);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from read device identification response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromReadDeviceIdentificationResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()));

            XElement element =
                                        new XElement(NsModbusCommunication + "ReadDeviceIdentificationRsp");

            var attrRspId =
                        new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());
            var attrReadDeviceIdCode =
                        new XAttribute("readDeviceIdCode", ((ModbusReadDeviceIdentificationResponse)transactionResponse).ReadDeviceIdCode.ToString());
            // conformityLevel and nextObjectId use x2, moreFollows becomes 1 or 0, and
            // readDeviceIdCode and numberOfObjects stay decimal. These are the forms
            // GetReadDeviceIdentificationRsp reads.
            var attrConformityLevel =
                        new XAttribute("conformityLevel", ((ModbusReadDeviceIdentificationResponse)transactionResponse).ConformityLevel.ToString("x2"));
            var attrMoreFollows =
                        new XAttribute("moreFollows", (((ModbusReadDeviceIdentificationResponse)transactionResponse).MoreFollows == true ? "1" : "0"));
            var attrNextObjectId =
                        new XAttribute("nextObjectId", ((ModbusReadDeviceIdentificationResponse)transactionResponse).NextObjectId.ToString("x2"));
            var attrNumerOfObjects =
                        new XAttribute("numberOfObjects", ((ModbusReadDeviceIdentificationResponse)transactionResponse).NumberOfObjects.ToString());

            element.Add(attrRspId);
            element.Add(attrReadDeviceIdCode);
            element.Add(attrConformityLevel);
            element.Add(attrMoreFollows);
            element.Add(attrNextObjectId);
            element.Add(attrNumerOfObjects);

            // One IdentificationObject child is written per list entry, in list order, each with
            // an x2 objectId and a binhex value. The numberOfObjects attribute above comes from
            // the property, not from this list's length.
            foreach (ModbusIdentificationObject identificationObj in ((ModbusReadDeviceIdentificationResponse)transactionResponse).ModbusIdentificationObjects)
            {
                XElement identificationObjectItemElement = new XElement(
                            NsModbusCommunication + "IdentificationObject");

                var attrObjectId =
                    new XAttribute("objectId", identificationObj.ObjectId.ToString("x2"));

                var attrObjectValue =
                    new XAttribute("objectValue", ConvertArrayOfBytesToBinHexString(identificationObj.ObjectValue));

                identificationObjectItemElement.Add(attrObjectId);
                identificationObjectItemElement.Add(attrObjectValue);

                element.Add(identificationObjectItemElement);
            }

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from read discret inputs request.
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromReadDiscreteInputsRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        {
            // Transaction Request
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "ReadDiscreteInputsReq");

            var attrSubReqId =
                        new XAttribute("communicationReference", communicationReference.ToString());
            // startAddress and quantity are decimal, as in the coil request writer.
            var attrStartAdd =
                        new XAttribute("startAddress", ((ModbusReadDiscreteInputsRequest)transactionRequest).StartAddress.ToString());
            var attrQuantity =
                        new XAttribute("quantity", ((ModbusReadDiscreteInputsRequest)transactionRequest).Quantity.ToString());

            element.Add(attrSubReqId);
            element.Add(attrStartAdd);
            element.Add(attrQuantity);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from read discret inputs response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>
        /// an xml string
        /// </returns>
        public string GetXmlFromReadDiscreteInputsResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()));

            XElement element =
                                        new XElement(NsModbusCommunication + "ReadDiscreteInputsRsp");

            var attrRspId =
                        new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());
            // The input states are written as a 1 and 0 string, index 0 first.
            var attrDiscInputStatus =
                        new XAttribute("discreteInputsStatus", ConvertBitArrayToBinString(((ModbusReadDiscreteInputsResponse)transactionResponse).DiscreteInputsStatus));

            element.Add(attrRspId);
            element.Add(attrDiscInputStatus);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from read exception status request.
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>
        /// an xml string
        /// </returns>
        public string GetXmlFromReadExceptionStatusRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        {
            // Transaction Request
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "ReadExceptionStatusReq");

            // Only the caller's reference is written.
            var attrSubReqId =
                        new XAttribute("communicationReference", communicationReference.ToString());

            element.Add(attrSubReqId);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from read exceptions status response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromReadExceptionStatusResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()));

            XElement element =
                                        new XElement(NsModbusCommunication + "ReadExceptionStatusRsp");

            var attrRspId =
                        new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());
            // exceptionStatus uses x2, so 143 becomes 8f.
            var attrMultipleExcepStatus =
                        new XAttribute("exceptionStatus", ((ModbusReadExceptionStatusResponse)transactionResponse).ExceptionStatus.ToString("x2"));

            element.Add(attrRspId);
            element.Add(attrMultipleExcepStatus);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from read fifo queue request.
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>
        /// an xml string
        /// </returns>
        public string GetXmlFromReadFifoQueueRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        {
            // Transaction Request
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "ReadFifoQueueReq");

            var attrSubReqId =
                        new XAttribute("communicationReference", communicationReference.ToString());
            // fifoPointerAddress is written in plain decimal.
            var attrFifoPointerAddress =
                        new XAttribute("fifoPointerAddress", ((ModbusReadFiFoQueueRequest)transactionRequest).FifoPointerAddress.ToString());

            element.Add(attrSubReqId);
            element.Add(attrFifoPointerAddress);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from read fifo queue response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromReadFifoQueueResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                                        new XElement(NsModbusCommunication + "ReadFifoQueueRsp");

            var attrRspId =
                        new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());

            // Each register adds four hex digits, so [1, 2] becomes 00010002.
            string regVal =
                            ConvertArrayOfuShortToBinHexString(((ModbusReadFiFoQueueResponse)transactionResponse).FifoRegisterValues);

            var attrFifoRegisterValues =
                        new XAttribute("fifoRegisterValues", regVal);

            element.Add(attrRspId);
            element.Add(attrFifoRegisterValues);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from read file record request.
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromReadFileRecordRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        {
            // Transaction Request
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "ReadFileRecordReq");

            var attrReqId =
                        new XAttribute("communicationReference", communicationReference.ToString());

            element.Add(attrReqId);

            // One ReadFileSubRequest child is written per sub-request, in list order.
            // referenceType uses x2 and the other three fields use x4, so 6, 4, 1 and 2 become 06,
            // 0004, 0001 and 0002.
            foreach (ModbusReadFileSubRequest readFileSubRequest in
                                ((ModbusReadFileRecordRequest)transactionRequest).ReadFileSubRequests)
            {
                XElement readFileSubReqItemElement = new XElement(
                            NsModbusCommunication + "ReadFileSubRequest");

                var attrRefType =
                    new XAttribute("referenceType", readFileSubRequest.ReferenceType.ToString("x2"));

                var attrFileNb =
                    new XAttribute("fileNumber", readFileSubRequest.FileNumber.ToString("x4"));

                var attrRecNb =
                    new XAttribute("recordNumber", readFileSubRequest.RecordNumber.ToString("x4"));

                var attrQuant =
                    new XAttribute("quantity", readFileSubRequest.Quantity.ToString("x4"));

                readFileSubReqItemElement.Add(attrRefType);
                readFileSubReqItemElement.Add(attrFileNb);
                readFileSubReqItemElement.Add(attrRecNb);
                readFileSubReqItemElement.Add(attrQuant);

                element.Add(readFileSubReqItemElement);
            }

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from read file record response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromReadFileRecordResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                                        new XElement(NsModbusCommunication + "ReadFileRecordRsp");

            var attrRspId =
                        new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());

            element.Add(attrRspId);

            // One ReadFileSubResponse child is written per sub-response, in list order, each
            // holding only its record data as a hex run.
            foreach (ModbusReadFileSubResponse readFileSubResponse
                            in ((ModbusReadFileRecordResponse)transactionResponse).ReadFileSubResponses)
            {
                XElement readFileSubRspItemElement = new XElement(
                                NsModbusCommunication + "ReadFileSubResponse");

                var recordDataStr = ConvertArrayOfuShortToBinHexString(readFileSubResponse.RecordData);
                var attrRecordData =
                    new XAttribute("recordData", recordDataStr);

                readFileSubRspItemElement.Add(attrRecordData);

                element.Add(readFileSubRspItemElement);
            }

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from read holding register request.
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromReadHoldingRegistersRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        {
            // Transaction Request
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "ReadHoldingRegistersReq");

            var attrSubReqId =
                        new XAttribute("communicationReference", communicationReference.ToString());
            // startAddress and quantity are written in decimal.
            var attrStartAdd =
                        new XAttribute("startAddress", ((ModbusReadHoldingRegistersRequest)transactionRequest).StartAddress.ToString());
            var attrQuantity =
                        new XAttribute("quantity", ((ModbusReadHoldingRegistersRequest)transactionRequest).Quantity.ToString());

            element.Add(attrSubReqId);
            element.Add(attrStartAdd);
            element.Add(attrQuantity);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from read holding registers response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromReadHoldingRegistersResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                                        new XElement(NsModbusCommunication + "ReadHoldingRegistersRsp");

            var attrRspId =
                        new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());

            // Registers become a four-digit hex run, so [4660, 0] becomes 12340000.
            string regVal =
                            ConvertArrayOfuShortToBinHexString(((ModbusReadHoldingRegistersResponse)transactionResponse).RegisterValues);

            var attrRegisterValues =
                        new XAttribute("registerValues", regVal);

            element.Add(attrRspId);
            element.Add(attrRegisterValues);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from read input register request.
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromReadInputRegistersRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        {
            // Transaction Request
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "ReadInputRegistersReq");

            var attrSubReqId =
                        new XAttribute("communicationReference", communicationReference.ToString());
            // startAddress and quantity are decimal, as for holding registers.
            var attrStartAdd =
                        new XAttribute("startAddress", ((ModbusReadInputRegistersRequest)transactionRequest).StartAddress.ToString());
            var attrQuantity =
                        new XAttribute("quantity", ((ModbusReadInputRegistersRequest)transactionRequest).Quantity.ToString());

            element.Add(attrSubReqId);
            element.Add(attrStartAdd);
            element.Add(attrQuantity);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from read input registers response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromReadInputRegistersResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()));

            XElement element =
                                        new XElement(NsModbusCommunication + "ReadInputRegistersRsp");

            var attrRspId =
                        new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());

            // The input registers use the same four-digit hex run as holding registers.
            string regVal =
                ConvertArrayOfuShortToBinHexString(((ModbusReadInputRegistersResponse)transactionResponse).RegisterValues);

            var attrRegisterValues =
                    new XAttribute("registerValues", regVal);

            element.Add(attrRspId);
            element.Add(attrRegisterValues);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from read write registers request.
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromReadWriteRegisterRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        {
            // Transaction Request
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "ReadWriteRegistersReq");

            var attrSubReqId =
                        new XAttribute("communicationReference", communicationReference.ToString());
            // The read start, read quantity and write start are written in decimal. The values to
            // write form one hex run, so [10, 11] becomes 000a000b.
            var attrReadStartAdd =
                        new XAttribute("readStartAddress", ((ModbusReadWriteRegistersRequest)transactionRequest).ReadStartAddress.ToString());
            var attrReadQuantitiy =
                        new XAttribute("readQuantity", ((ModbusReadWriteRegistersRequest)transactionRequest).ReadQuantity.ToString());
            var attrWriteStartAdd =
                        new XAttribute("writeStartAddress", ((ModbusReadWriteRegistersRequest)transactionRequest).WriteStartAddress.ToString());

            string regVal =
                            ConvertArrayOfuShortToBinHexString(((ModbusReadWriteRegistersRequest)transactionRequest).WriteRegisterValues);
            var attrWriteRegVal =
                        new XAttribute("writeRegisterValues", regVal);

            element.Add(attrSubReqId);
            element.Add(attrReadStartAdd);
            element.Add(attrReadQuantitiy);
            element.Add(attrWriteStartAdd);
            element.Add(attrWriteRegVal);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from read write registers response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromReadWriteRegisterResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()));

            XElement element =
                                        new XElement(NsModbusCommunication + "ReadWriteRegistersRsp");

            var attrRspId =
                        new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());

            // The read values are written as a four-digit hex run.
            string regVal =
                            ConvertArrayOfuShortToBinHexString(((ModbusReadWriteRegistersResponse)transactionResponse).ReadRegisterValues);

            var attrReadRegVal =
                        new XAttribute("readRegisterValues", regVal);

            element.Add(attrRspId);
            element.Add(attrReadRegVal);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from report slave id request.
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromReportSlaveIDRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        {
            // Transaction Request
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "ReportSlaveIDReq");

            // Only the caller's reference is written.
            var attrSubReqId =
                        new XAttribute("communicationReference", communicationReference.ToString());

            element.Add(attrSubReqId);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from report slave id response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromReportSlaveIDResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                new XElement(NsModbusCommunication + "ReportSlaveIDRsp");

            var attrRspId =
                new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());
            // The reply bytes are written as one binhex attribute named data.
            var dataStr = ConvertArrayOfBytesToBinHexString(((ModbusReportSlaveIDResponse)transactionResponse).Data);
            var attrData =
                new XAttribute("data", dataStr);

            element.Add(attrRspId);
            element.Add(attrData);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from unconfirmed private response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromUnConfirmedModbusPrivateResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()));

            XElement element =
                                        new XElement(NsModbusCommunication + "UnconfirmedPrivateModbusRsp");

            // Only the response's own reference is written.
            var attrRspId =
                        new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());

            element.Add(attrRspId);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from unconfirmed private request
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromUnConfirmedPrivateModbusRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        {
            // Transaction Request
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "UnconfirmedPrivateModbusReq");

            var attrSubReqId =
                        new XAttribute("communicationReference", communicationReference.ToString());
            // The unconfirmed request body is binhex-encoded, like the confirmed private request.
            var privateReq = ConvertArrayOfBytesToBinHexString(((ModbusUnconfirmedPrivateRequest)transactionRequest).PrivateRequest);
            var attrPrivateReq =
                        new XAttribute("privateRequest", privateReq);

            element.Add(attrSubReqId);
            element.Add(attrPrivateReq);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from write file record request.
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromWriteFileRecordRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        {
            // Transaction Request
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "WriteFileRecordReq");

            var attrReqId =
                        new XAttribute("communicationReference", communicationReference.ToString());

            element.Add(attrReqId);

            // One WriteFileSubRequest child is written per sub-request. The header fields are hex,
            // as in the read variant, and recordData is a four-digit hex run.
            foreach (ModbusWriteFileSubRequest writeFileSubRequest in
                                ((ModbusWriteFileRecordRequest)transactionRequest).WriteFileSubRequests)
            {
                XElement writeFileSubReqItemElement = new XElement(
                            NsModbusCommunication + "WriteFileSubRequest");

                var attrRefType =
                    new XAttribute("referenceType", writeFileSubRequest.ReferenceType.ToString("x2"));

                var attrFileNb =
                    new XAttribute("fileNumber", writeFileSubRequest.FileNumber.ToString("x4"));

                var attrRecNb =
                    new XAttribute("recordNumber", writeFileSubRequest.RecordNumber.ToString("x4"));

                var attrRecData =
                    new XAttribute("recordData", ConvertArrayOfuShortToBinHexString(writeFileSubRequest.RecordData));

                writeFileSubReqItemElement.Add(attrRefType);
                writeFileSubReqItemElement.Add(attrFileNb);
                writeFileSubReqItemElement.Add(attrRecNb);
                writeFileSubReqItemElement.Add(attrRecData);

                element.Add(writeFileSubReqItemElement);
            }

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from write file record response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromWriteFileRecordResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()));

            XElement element =
                                        new XElement(NsModbusCommunication + "WriteFileRecordRsp");

            // Only the response's own reference is written.
            var attrRspId =
                        new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());

            element.Add(attrRspId);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from write multiple coils request.
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromWriteMultipleCoilsRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        {
            // Transaction Request
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "WriteMultipleCoilsReq");

            var attrSubReqId =
                        new XAttribute("communicationReference", communicationReference.ToString());
            // outputAddress is decimal. The coil values become a 1 and 0 string whose length is
            // the coil count.
            var attrOutputAdd =
                        new XAttribute("outputAddress", ((ModbusWriteMultipleCoilsRequest)transactionRequest).OutputAddress.ToString());

            string multipleCoilValues =
                ConvertBitArrayToBinString(((ModbusWriteMultipleCoilsRequest)transactionRequest).MultipleCoilValues);

            var attrMultipleCoilsVal =
                        new XAttribute("multipleCoilValues", multipleCoilValues);

            element.Add(attrSubReqId);
            element.Add(attrOutputAdd);
            element.Add(attrMultipleCoilsVal);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from write multiple coils response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>
        /// an xml string
        /// </returns>
        public string GetXmlFromWriteMultipleCoilsResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()));

            XElement element =
                                        new XElement(NsModbusCommunication + "WriteMultipleCoilsRsp");

            // Only the response's own reference is written.
            var attrRspId =
                        new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());

            element.Add(attrRspId);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from write multiple registers request.
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>
        /// an xml string
        /// </returns>
        public string GetXmlFromWriteMultipleRegistersRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        {
            // Transaction Request
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "WriteMultipleRegistersReq");

            var attrSubReqId =
                    new XAttribute("communicationReference", communicationReference.ToString());
            // outputAddress is decimal and the registers form a hex run, so [255, 256] becomes
            // 00ff0100.
            var attrOutputAdd =
                    new XAttribute("outputAddress", ((ModbusWriteMultipleRegistersRequest)transactionRequest).OutputAddress.ToString());

            string regVal =
                ConvertArrayOfuShortToBinHexString(((ModbusWriteMultipleRegistersRequest)transactionRequest).RegisterValues);

            var attrRegisterValues =
                        new XAttribute("registerValues", regVal);

            element.Add(attrSubReqId);
            element.Add(attrOutputAdd);
            element.Add(attrRegisterValues);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from write multiple registers response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>
        /// an xml string
        /// </returns>
        public string GetXmlFromWriteMultipleRegistersResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()));

            XElement element =
                                        new XElement(NsModbusCommunication + "WriteMultipleRegistersRsp");

            // Only the response's own reference is written.
            var attrRspId =
                        new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());

            element.Add(attrRspId);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from write single coil request.
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromWriteSingleCoilRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        {
            // Transaction Request
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "WriteSingleCoilReq");

            var attrSubReqId =
                    new XAttribute("communicationReference", communicationReference.ToString());
            // SingleCoilValue becomes 1 or 0, the only texts GetWriteSingleCoilRequest tells
            // apart.
            var attrOutputAdd =
                        new XAttribute("outputAddress", ((ModbusWriteSingleCoilRequest)transactionRequest).OutputAddress.ToString());
            var attrSingleCoilVal =
                        new XAttribute("singleCoilValue", ((ModbusWriteSingleCoilRequest)transactionRequest).SingleCoilValue == true ? "1" : "0");

            element.Add(attrSubReqId);
            element.Add(attrOutputAdd);
            element.Add(attrSingleCoilVal);

            docElement.Add(element);

            return docElement.ToString();
        }
        /// <summary>
        /// Gets the XML from write single coil response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromWriteSingleCoilResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()));

            XElement element =
                                        new XElement(NsModbusCommunication + "WriteSingleCoilRsp");

            // Only the response's own reference is written.
            var attrRspId =
                        new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());

            element.Add(attrRspId);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Gets the XML from write single register request.
        /// </summary>
        /// <param name="transactionRequest">The transaction request.</param>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromWriteSingleRegisterRequest(ModbusTransactionRequest transactionRequest, Guid communicationReference)
        {
            // Transaction Request
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()),
                    new XAttribute(XNamespace.Xmlns + "mb", NsModbusAddress.ToString()));

            XElement element =
                        new XElement(NsModbusCommunication + "WriteSingleRegisterReq");

            var attrSubReqId =
                            new XAttribute("communicationReference", communicationReference.ToString());
            // outputAddress is decimal, while singleRegister uses x4, so 2000 becomes 07d0.
            var attrOutputAdd =
                        new XAttribute("outputAddress", ((ModbusWriteSingleRegisterRequest)transactionRequest).OutputAddress.ToString());
            var attrSingleReg =
                        new XAttribute("singleRegister", ((ModbusWriteSingleRegisterRequest)transactionRequest).SingleRegister.ToString("x4"));

            element.Add(attrSubReqId);
            element.Add(attrOutputAdd);
            element.Add(attrSingleReg);

            docElement.Add(element);

            return docElement.ToString();
        }
        /// <summary>
        /// Gets the XML from write single register response.
        /// </summary>
        /// <param name="transactionResponse">The transaction response.</param>
        /// <returns>an xml string</returns>
        public string GetXmlFromWriteSingleRegisterResponse(ModbusTransactionResponse transactionResponse)
        {
            // Transaction response
            XElement docElement =
                new XElement(
                    NsModbusCommunication + "FDT",
                    new XAttribute(XNamespace.Xmlns + "fdt", NsFdtDataType.ToString()));

            XElement element =
                                        new XElement(NsModbusCommunication + "WriteSingleRegisterRsp");

            // Only the response's own reference is written.
            var attrRspId =
                        new XAttribute("communicationReference", transactionResponse.CommunicationReference.ToString());

            element.Add(attrRspId);

            docElement.Add(element);

            return docElement.ToString();
        }

        /// <summary>
        /// Converts given bytes to bin hex string (ushort bytes).
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>a string</returns>
        private static string ConvertArrayOfuShortToBinHexString(IEnumerable<ushort> data)
        {
            // A null sequence is refused. An empty sequence passes and yields the empty string.
            if (data == null)
            {
                throw new FdtXmlTransformationException("Provided bytes are null");
            }

            // Each value adds exactly four lowercase hex digits with leading zeros, so [0x1234,
            // 0xab] gives 123400ab. This fixed width is what lets
            // ConvertBinhexStringToArrayOfUnsignedShort split the string every four characters.
            return data.Aggregate(
                "",
                (current, ushortBytes) =>
                current + ushortBytes.ToString("x4"));
        }

        /// <summary>
        /// Converts given string to ushort bytes.
        /// </summary>
        /// <param name="binHexString">The bin hex string.</param>
        /// <returns>an array of ushort</returns>
        /// <exception cref="FdtXmlTransformationException">
        /// if provided string is invalid
        /// </exception>
        private static ushort[] ConvertBinhexStringToArrayOfUnsignedShort(string binHexString)
        {
            // Null and empty strings are refused outright, so an empty attribute value never
            // decodes to a zero-length array.
            if (string.IsNullOrEmpty(binHexString))
            {
                throw new FdtXmlTransformationException("Provided string is invalid. Empty string or null can't be converted.");
            }

            int size = binHexString.Length;

            // The length must be a multiple of four. 123400ab gives two values, while 12345 is
            // rejected before any digit is parsed.
            if (size % 4 != 0)
            {
                throw new FdtXmlTransformationException("Provided string is invalid. The number of chars has to be dividable by 4.");
            }

            ushort[] result = new ushort[size / 4];

            for (int i = 0; i < size; i += 4)
            {
                try
                {
                    // Each four-character slice is read as base 16, so 00ab gives 171. A slice
                    // such as 00g1 makes Convert.ToUInt16 throw FormatException, which the catches
                    // below rewrap with the original as inner exception.
                    result[i / 4] = Convert.ToUInt16(binHexString.Substring(i, 4), 16);
                }
                catch (ArgumentException ex)
                {
                    throw new FdtXmlTransformationException("Provided string is invalid. See inner exception for details.", ex);
                }
                catch (FormatException ex)
                {
                    throw new FdtXmlTransformationException("Provided string is invalid. See inner exception for details.", ex);
                }
                catch (OverflowException ex)
                {
                    throw new FdtXmlTransformationException("Provided string is invalid. See inner exception for details.", ex);
                }
            }

            return result;
        }

        /// <summary>
        /// Converts given string to BitArray
        /// </summary>
        /// <param name="binString">The bin string.</param>
        /// <returns>
        /// a BitArray
        /// </returns>
        /// <exception cref="FdtXmlTransformationException">
        /// if a error occurred while reading bits
        /// </exception>
        private static BitArray ConvertBinStringToBitArray(string binString)
        {
            // Null and empty strings are refused, so a bit string always has at least one
            // character.
            if (string.IsNullOrEmpty(binString))
            {
                throw new FdtXmlTransformationException("Provided string is invalid. Empty string or null can't be converted.");
            }

            // One bool is created per character, with the first character at index 0. Only the
            // character 1 counts as set, so any other character gives false: 1x0 gives true,
            // false, false.
            bool[] bitArray = new bool[binString.Length];

            var i = 0;
            try
            {
                foreach (char c in binString)
                {
                    bitArray[i++] = (c == '1') ? true : false;
                }
            }
            catch (ArgumentException ex)
            {
                throw new FdtXmlTransformationException("Provided string is invalid. See inner exception for details.", ex);
            }
            catch (FormatException ex)
            {
                throw new FdtXmlTransformationException("Provided string is invalid. See inner exception for details.", ex);
            }
            catch (OverflowException ex)
            {
                throw new FdtXmlTransformationException("Provided string is invalid. See inner exception for details.", ex);
            }

            // The BitArray is built from the bool array, so its Length equals the string length.
            return new BitArray(bitArray);
        }

        /// <summary>
        /// Converts given BitArray to binary string
        /// </summary>
        /// <param name="bitArray">The bit array.</param>
        /// <returns>
        /// a binary string
        /// </returns>
        /// <exception cref="FdtXmlTransformationException">
        /// Provided bitArray is null
        /// </exception>
        private static string ConvertBitArrayToBinString(BitArray bitArray)
        {
            // A null BitArray is refused. An empty one passes and yields the empty string.
            if (bitArray == null)
            {
                throw new FdtXmlTransformationException("Provided bitArray is null");
            }

            string result = "";
            // Index 0 is written first, the same order ConvertBinStringToBitArray reads, so 1011
            // maps back to the same four bits.
            for (int i = 0; i < bitArray.Length; i++)
            {
                result += bitArray[i] ? "1" : "0";
            }

            return result;
        }

        /// <summary>
        /// Gets the communication reference with check.
        /// </summary>
        /// <exception cref="FdtXmlTransformationException">
        /// If communication reference is null or parse failed.
        /// </exception>
        private static Guid GetCommunicationReferenceWithCheck(XElement element)
        {
            Guid communicationReference;

            // The attribute is looked up unqualified on the given element itself, not on its
            // descendants.
            XAttribute commRefAttr = element.Attribute("communicationReference");
            if (commRefAttr == null)
            {
                throw new FdtXmlTransformationException("No communicationReference found in provided XML element");
            }

            // An absent attribute and an empty one get different messages, and both are reported
            // before the Guid constructor runs.
            if (string.IsNullOrEmpty(commRefAttr.Value))
            {
                throw
                    new FdtXmlTransformationException(
                        "The attribute 'communicationReference' has an empty value. a string representation of System.Guid is expected.");
            }

            try
            {
                // The Guid string constructor accepts the hyphenated 8-4-4-4-12 form the writers
                // produce, as well as its other standard layouts such as 32 bare hex digits or
                // braces.
                communicationReference = new Guid(commRefAttr.Value);
            }
            catch (FormatException ex)
            {
                throw new FdtXmlTransformationException("The attribute 'communicationReference' has an invalid value (invalid format).", ex);
            }
            catch (OverflowException ex)
            {
                throw new FdtXmlTransformationException("The attribute 'communicationReference' has an invalid value (overflow).", ex);
            }

            return communicationReference;
        }

        /// <summary>
        /// Gets the disconnect request or abort from XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="isAbort">if set to <c>true</c> [is abort].</param>
        /// <returns>
        /// the disconnect request element as <seealso cref="XElement"/>
        /// </returns>
        /// <exception cref="FdtXmlTransformationException">If neither the disconnect request nor the abort element is found</exception> 
        private static XElement GetDisconnectRequestOrAbortFromXml(XElement xml, out bool isAbort)
        {
            // isAbort starts false and becomes true only when the Abort fallback is taken. It
            // stays true even when that fallback also finds nothing and the method throws.
            isAbort = false;
            // DisconnectRequest in the communication namespace is preferred. Abort is only
            // searched for when no such element exists below the root.
            var root = xml.Descendants(NsModbusCommunication + "DisconnectRequest").FirstOrDefault();


            if (root == null)
            {
                root = xml.Descendants("Abort").FirstOrDefault();
                isAbort = true;

                if (root == null)
                {
                    throw new FdtXmlTransformationException(string.Format("The expected element '{0}' or 'Abort' could not be found in the provided xml document.", "DisconnectRequest"));
                }
            }
            
            return root;
        }

        /// <summary>
        /// Gets the communication reference from an abort xml element.
        /// </summary>
        /// <param name="xml">The xml.</param>
        /// <returns>the communication reference</returns>
        private static Guid GetCommunicationReferenceFromAbortXml(XElement xml)
        {
            // Each descendant is tested in document order. The first one whose expanded name
            // contains Abort has its attributes scanned, and the first attribute whose name
            // contains communicationReference decides the result. XName.ToString puts the
            // namespace in braces before the local name, so the substring test runs on that full
            // text.
            foreach (var element in xml.Descendants().Select(element => element))
            {
                // The element this method is called on is not tested itself, so Abort must sit
                // below it, as CreateAbortXml places it under FDT.
                if (element.Name.ToString().Contains("Abort"))
                {
                    foreach(var attr in element.Attributes())
                    {
                        // Because only contained text counts, a namespaced attribute whose local
                        // name is communicationReference also matches.
                        if (attr.Name.ToString().Contains("communicationReference"))
                        {
                            // Returning here ends the scan. An Abort-named element without such an
                            // attribute lets the scan move on to the next matching element.
                            return CreateGuidWithCheck(attr.Value);
                        }
                    }
                }
            }

            // Reached when no Abort-named element carries the attribute. CreateAbortFromXml
            // catches this exception and rethrows it with its own message.
            throw new FdtXmlTransformationException("No communicationReference attribute found in provided XML element!");
        }
    }
}
