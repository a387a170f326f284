/*
 * Holds one device variant read from a child element of a device entry: its name, its version
 * text, and the raw request and response strings. GetDeviceIdentificationInformationForDevice
 * compares the argument it receives with DeviceVersionInfo.
 */
using System;
using System.Windows;
using Telsarel.CBX200.Dtm;

namespace Telsarel.CBX200.Dtm
{
    public class DeviceVariantInformation
    {
        private string m_deviceVariantName;
        private string m_deviceVersionInfo;
        private string m_RequestBytes;
        private string m_ResponseBytes;

        public String DeviceVariantName
        {
            get { return m_deviceVariantName; }
            set { m_deviceVariantName = value; }
        }

        public String DeviceVersionInfo
        {
            get { return m_deviceVersionInfo; }
            set { m_deviceVersionInfo = value; }
        }

        /// <summary>
        /// Stored as the attribute text, not as bytes.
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
    }
}
