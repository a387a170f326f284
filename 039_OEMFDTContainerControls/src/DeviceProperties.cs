/*
 * Holds descriptive data about a device and its DTM as a plain mutable record, together with a
 * help list, an icon and a flag. The constructor copies each argument into the matching
 * auto-property without checking it, so null strings, a null icon or a null help array are kept as
 * given. Every property keeps a public setter, so any holder of the object can change the values
 * after construction.
 */
using OEMFDTContainer.Runtime;

namespace OEMFDTContainer.Controls
{
    public class DeviceProperties
    {
        /// <summary>
        /// Parameter order differs from assignment order: deviceInformation comes last in the
        /// signature but is stored with the other device fields.
        /// </summary>
        public DeviceProperties(string deviceDate, string deviceName, string deviceVendor, string deviceVersion,
                                string deviceClassification, HelpInfo[] availableHelpInfos, System.Drawing.Icon deviceIcon,
                                string dtmDate, string dtmName, string dtmVendor, string dtmVersion, string fdtVersion,
                                bool isBtm, string deviceInformation)
        {
            DeviceDate = deviceDate;
            DeviceName = deviceName;
            DeviceVendor = deviceVendor;
            DeviceVersion = deviceVersion;
            DeviceClassification = deviceClassification;
            DeviceInformation = deviceInformation;
            // Only the array reference is stored, so later changes to the caller's array elements
            // show through AvailableHelp.
            AvailableHelp = availableHelpInfos;
            DeviceIcon = deviceIcon;

            DtmDate = dtmDate;
            DtmName = dtmName;
            DtmVendor = dtmVendor;
            DtmVersion = dtmVersion;
            FdtVersion = fdtVersion;

            IsBtm = isBtm;
        }

        public string DeviceDate
        {
            set;
            get;
        }

        public string DeviceName
        {
            set;
            get;
        }

        public string DeviceVendor
        {
            set;
            get;
        }

        public string DeviceVersion
        {
            set;
            get;
        }

        public string DeviceClassification
        {
            set;
            get;
        }

        public string DeviceInformation
        {
            set;
            get;
        }

        public string DtmDate
        {
            set;
            get;
        }

        public string DtmName
        {
            set;
            get;
        }

        public string DtmVendor
        {
            set;
            get;
        }

        public string DtmVersion
        {
            set;
            get;
        }

        public string FdtVersion
        {
            set;
            get;
        }

        public System.Drawing.Icon DeviceIcon
        {
            set;
            get;
        }
        public HelpInfo[] AvailableHelp
        {
            set;
            get;
        }
        public bool IsBtm
        {
            set;
            get;
        }
    }
}
