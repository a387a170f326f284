/*
 * Holds the identification and serial-link settings read for one device entry of the
 * identification XML. It also holds a list of the variants declared as child elements of that
 * entry. DeviceIdentificationInformationDetails creates one instance per device element, fills the
 * properties from attributes, and adds variants through AddDeviceVariantList. The lookup there
 * reads DeviceVersionInfo only when the variant list is empty; otherwise it compares the variants'
 * own version info.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Telsarel.CBX200.Dtm;

namespace Telsarel.CBX200.Dtm
{
    public class DeviceIdentificationInformation
    {
        private string m_deviceName;
        private string m_RequestBytes;
        private string m_ResponseBytes;
        private int m_SerialBaudRate;
        private bool m_flowControlRts;
        private bool m_flowControlDtr;
        private string m_SerialNumberRequestBytes;
        private bool m_performDeviceIdentificationCheck;
        private string m_deviceVersionInfo;
        private string m_softwareVersion;
        private string m_hardwareVersion;
        private string m_busProtocolVersion;
        private string m_busProtocolName;
        private uint m_transactionTimeOut;
        private uint m_interCharTimeOut;
        private int m_cbxTransactionAfterWriteWaitTime;
        /// <summary>
        /// Created in the constructor. Nothing here replaces it, so it stays non-null.
        /// </summary>
        private List<DeviceVariantInformation> m_DeviceVariants;
        private uint m_transactionRetryCount;

        public DeviceIdentificationInformation()
        {
            m_DeviceVariants = new List<DeviceVariantInformation>();
        }

        public String DeviceName
        {
            get { return m_deviceName; }
            set { m_deviceName = value; }
        }

        /// <summary>
        /// Kept as the raw attribute text; no conversion to bytes happens in this class.
        /// </summary>
        public String RequestBytes
        {
            get { return m_RequestBytes; }
            set { m_RequestBytes = value; }
        }

        public String ResponseBytes
        {
            get { return m_ResponseBytes; }
            set { m_ResponseBytes = value; }
        }

        public int SerialBaudRate
        {
            get { return m_SerialBaudRate; }
            set { m_SerialBaudRate = value; }
        }

        /// <summary>
        /// The loader sets this to true only when the fcRTS attribute is exactly "1";
        /// FlowControlDtr follows the same rule with fcDTR.
        /// </summary>
        public Boolean FlowControlRts
        {
            get { return m_flowControlRts; }
            set { m_flowControlRts = value; }
        }

        public Boolean FlowControlDtr
        {
            get { return m_flowControlDtr; }
            set { m_flowControlDtr = value; }
        }

        public string SerialNumberRequestBytes
        {
            get { return m_SerialNumberRequestBytes; }
            set { m_SerialNumberRequestBytes = value; }
        }

        public Boolean PerformDeviceIdentificationCheck
        {
            get { return m_performDeviceIdentificationCheck; }
            set { m_performDeviceIdentificationCheck = value; }
        }

        /// <summary>
        /// The loader sets this only for a device element without child nodes; for a device with
        /// variants it stays null.
        /// </summary>
        public String DeviceVersionInfo
        {
            get { return m_deviceVersionInfo; }
            set { m_deviceVersionInfo = value; }
        }

        public String SoftwareVersion
        {
            get { return m_softwareVersion; }
            set { m_softwareVersion = value; }
        }

        public String HardwareVersion
        {
            get { return m_hardwareVersion; }
            set { m_hardwareVersion = value; }
        }

        public String BusProtocolVersion
        {
            get { return m_busProtocolVersion; }
            set { m_busProtocolVersion = value; }
        }

        public String BusProtocolName
        {
            get { return m_busProtocolName; }
            set { m_busProtocolName = value; }
        }

        public uint TransactionTimeOut
        {
            get { return m_transactionTimeOut; }
            set { m_transactionTimeOut = value; }
        }

        public uint InterCharTimeOut
        {
            get { return m_interCharTimeOut; }
            set { m_interCharTimeOut = value; }
        }

        public uint TransactionRetryCount
        {
            get { return m_transactionRetryCount; }
            set { m_transactionRetryCount = value; }
        }

        public int CbxTransactionAfterWriteWaitTime
        {
            get { return m_cbxTransactionAfterWriteWaitTime; }
            set { m_cbxTransactionAfterWriteWaitTime = value; }
        }

        /// <summary>
        /// A null variant is silently ignored instead of being added, so the list never holds null
        /// entries from this path.
        /// </summary>
        public void AddDeviceVariantList(DeviceVariantInformation objDeviceInformation)
        {
            if (m_DeviceVariants != null && objDeviceInformation != null)
            {
                m_DeviceVariants.Add(objDeviceInformation);
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made by a caller show up in later lookups.
        /// </summary>
        public List<DeviceVariantInformation> GetVariantList()
        {
            return m_DeviceVariants;
        }
    }
}
