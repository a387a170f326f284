/*
 * Loads device identification entries from an XML file into one list shared by the whole process
 * and looks entries up by version text. LoadDeviceIdentificationInformation turns each
 * /Identification/device element into a DeviceIdentificationInformation and adds its element
 * children as variants. GetDeviceIdentificationInformationForDevice then searches that list.
 * Because the list is static, every instance sees the same entries, and each load adds to what
 * earlier loads stored.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows;
using Telsarel.CBX200.Dtm;

namespace Telsarel.CBX200.Dtm
{
    public class DeviceIdentificationInformationDetails
    {
        /// <summary>
        /// Static and never cleared, so loading the same file twice stores each device twice. The
        /// lookup then still returns the first copy.
        /// </summary>
        private static List<DeviceIdentificationInformation> m_deviceInformationList = new List<DeviceIdentificationInformation>();

        public List<DeviceIdentificationInformation> GetDeviceInformationList()
        {
            return m_deviceInformationList;
        }

        public void LoadDeviceIdentificationInformation(string xmlUrl)
        {
            XmlDocument xmlfile = new XmlDocument();
            // A null resolver stops XmlDocument from fetching external DTDs or entities while the
            // file loads.
            xmlfile.XmlResolver = null;
            xmlfile.Load(xmlUrl);

            // Only device elements directly under an Identification root are read; devices nested
            // anywhere else are ignored.
            XmlNodeList xList = xmlfile.SelectNodes("/Identification/device");
            foreach (XmlNode node in xList)
            {
                DeviceIdentificationInformation objDeviceInformation = new DeviceIdentificationInformation();
                // GetNamedItem returns null for a missing attribute, so a device missing any
                // attribute read below fails with NullReferenceException before it is added.
                objDeviceInformation.DeviceName = node.Attributes.GetNamedItem("name").Value;
                objDeviceInformation.RequestBytes = node.Attributes.GetNamedItem("request").Value;
                objDeviceInformation.ResponseBytes = node.Attributes.GetNamedItem("response").Value;
                // Convert.ToInt32 throws FormatException for non-numeric text and
                // OverflowException for values outside the int range.
                objDeviceInformation.SerialBaudRate = Convert.ToInt32(node.Attributes.GetNamedItem("serialsettings").Value);
                // Only the exact text "1" counts as true; values such as "true" or "01" give
                // false.
                if (node.Attributes.GetNamedItem("fcRTS").Value == "1")
                {
                    objDeviceInformation.FlowControlRts = true;
                }
                else
                {
                    objDeviceInformation.FlowControlRts = false;
                }
                if (node.Attributes.GetNamedItem("fcDTR").Value == "1")
                {
                    objDeviceInformation.FlowControlDtr = true;
                }
                else
                {
                    objDeviceInformation.FlowControlDtr = false;
                }
                objDeviceInformation.SerialNumberRequestBytes = node.Attributes.GetNamedItem("serialNumberRequest").Value;
                if (node.Attributes.GetNamedItem("performDeviceIdentificationCheck").Value == "1")
                {
                    objDeviceInformation.PerformDeviceIdentificationCheck = true;
                }
                else
                {
                    objDeviceInformation.PerformDeviceIdentificationCheck = false;
                }
                objDeviceInformation.SoftwareVersion = node.Attributes.GetNamedItem("softwareVersion").Value;
                objDeviceInformation.HardwareVersion = node.Attributes.GetNamedItem("hardwareVersion").Value;
                objDeviceInformation.BusProtocolVersion = node.Attributes.GetNamedItem("busProtocolVersion").Value;
                objDeviceInformation.BusProtocolName = node.Attributes.GetNamedItem("protocolName").Value;
                // Convert.ToUInt32 rejects negative text with OverflowException, so these timeouts
                // and the retry count must be written as non-negative integers.
                objDeviceInformation.TransactionTimeOut = Convert.ToUInt32(node.Attributes.GetNamedItem("transactionTimeOut").Value);
                objDeviceInformation.InterCharTimeOut = Convert.ToUInt32(node.Attributes.GetNamedItem("intercharTimeOut").Value);
                objDeviceInformation.CbxTransactionAfterWriteWaitTime = Convert.ToInt32(node.Attributes.GetNamedItem("cbxTransactionAfterWriteWaitTime").Value);
                objDeviceInformation.TransactionRetryCount = Convert.ToUInt32(node.Attributes.GetNamedItem("transactionRetryCount").Value);

                // A comment child also makes HasChildNodes true. A device whose only children are
                // comments therefore adds no variants and never reads versionInformation, so
                // DeviceVersionInfo stays null.
                if (node.HasChildNodes == true)
                {
                    // Every element child node is read as a variant; comments and other non-element
                    // nodes are skipped.
                    foreach (XmlNode deviceVariantNode in node.ChildNodes)
                    {
                        if (deviceVariantNode.NodeType != XmlNodeType.Element)
                        {
                            continue;
                        }
                        DeviceVariantInformation objDeviceVariant = new DeviceVariantInformation();
                        objDeviceVariant.DeviceVariantName = deviceVariantNode.Attributes.GetNamedItem("name").Value;
                        objDeviceVariant.DeviceVersionInfo = deviceVariantNode.Attributes.GetNamedItem("versionInformation").Value;
                        objDeviceVariant.RequestBytes = deviceVariantNode.Attributes.GetNamedItem("request").Value;
                        objDeviceVariant.ResponseBytes = deviceVariantNode.Attributes.GetNamedItem("response").Value;                        
                        objDeviceInformation.AddDeviceVariantList(objDeviceVariant);
                    }
                }
                else
                {
                    // Devices without children carry their version text directly; the lookup
                    // compares it only when the variant list is empty.
                    objDeviceInformation.DeviceVersionInfo = node.Attributes.GetNamedItem("versionInformation").Value; 
                }

                m_deviceInformationList.Add(objDeviceInformation);
            }
        }

        /// <summary>
        /// Returns the first device, in load order, that matches deviceName by exact,
        /// case-sensitive string equality. A device with variants matches if any variant's
        /// DeviceVersionInfo equals the argument. A device without variants is compared on its own
        /// DeviceVersionInfo. If nothing matches, or nothing was loaded, the result is null.
        /// </summary>
        public DeviceIdentificationInformation GetDeviceIdentificationInformationForDevice(string deviceName)
        {
            foreach (DeviceIdentificationInformation deviceInformation in m_deviceInformationList)
            {
                if(deviceInformation.GetVariantList().Count != 0)
                {
                    foreach(DeviceVariantInformation deviceVariantInfo in deviceInformation.GetVariantList())
                    {
                        if(deviceVariantInfo.DeviceVersionInfo == deviceName)
                        {
                            return deviceInformation;
                        }
                    }
                }                
                else if (deviceInformation.DeviceVersionInfo == deviceName)
                {
                    return deviceInformation;
                }
            }
            return null;
        }
    }
}
