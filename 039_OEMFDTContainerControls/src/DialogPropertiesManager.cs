/*
 * Builds and shows property dialogs for FDT device types, for DTM list items and for projects.
 * Catalog entries are read directly and their descriptor text comes from their XML. List items
 * take device data from their type-info provider and DTM data from an opened DTM instance: FDT
 * 1.2.x through XML returned by GetInformation, FDT2 through DtmInfo. A project description is
 * kept as a custom attribute on the project. On OK its lines are binary-serialized and written as
 * three decimal digits per byte, and loading reverses that with a binder that accepts only string
 * and string[] types. ProjectProperties carries the lines and ProjectPropertiesDialog edits them.
 */
#region Using-declarations

using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Cynorix.Dtm;
using Jigfdt.Fdt100;

#endregion

namespace OEMFDTContainer.Controls
{
    /// <summary>
    /// Central point for managing the properties handling management of the FDT container.
    /// </summary>
    public class DialogPropertiesManager : IPropertiesManager
    {
        #region Private fields

        /// <summary>
        /// Custom-attribute key that SaveProjectProperties writes and LoadProjectProperties reads;
        /// changing it makes descriptions already stored under the old key unreachable.
        /// </summary>
        private const string AttributeName = "CXProfibus_ProjectProperties";

        #endregion
        #region Internal methods

        #region Properties management

        /// <summary>
        /// Explicit interface implementation, reachable only through IPropertiesManager. The
        /// dialog's result is ignored, so nothing from this view is written back.
        /// </summary>
        void IPropertiesManager.DisplayDeviceProperties(bool readOnly, Runtime.DTMCatalogData.DeviceTypeInfoEntry deviceTypeInfo, IWin32Window owner)
        {
            UtilityManager.CheckForNullParameter(deviceTypeInfo, "deviceTypeInfo");
            
            DeviceProperties deviceProperties = GetDeviceProperties(deviceTypeInfo);

            // A type named "Sensor A" gives "Sensor A " followed by the localized title suffix.
            string formTitle = new StringBuilder(deviceTypeInfo.Name).Append(" ")
                .Append(UtilityManager.LoadString("PropertiesManagement_DeviceTypePropertiesTitle")).ToString();

            // The using block disposes the dialog after ShowDialog returns, because a form shown
            // modally is not disposed when it closes.
            using (DevicePropertiesDialog devicePropertiesDialog = new DevicePropertiesDialog())
            {
                devicePropertiesDialog.ShowDialog(readOnly, deviceProperties, owner, formTitle);
            }
        }

        /// <summary>
        /// The dialog is built with the item itself, and GetDeviceProperties(dtmItem) opens the DTM
        /// instance to read its information before the dialog appears.
        /// </summary>
        void IPropertiesManager.DisplayDeviceProperties(bool readOnly, Runtime.IDTMListItem dtmItem, IWin32Window owner)
        {

            UtilityManager.CheckForNullParameter(dtmItem, "dtmItem");

            DeviceProperties deviceProperties = GetDeviceProperties(dtmItem);

            // The title uses the item's TAG rather than the device type name, so two instances of
            // one type get different titles.
            string formTitle = new StringBuilder(dtmItem.TAG).Append(" ")
                .Append(UtilityManager.LoadString("PropertiesManagement_DtmPropertiesTitle")).ToString();

            using (DevicePropertiesDialog devicePropertiesDialog = new DevicePropertiesDialog(dtmItem))
            {
                devicePropertiesDialog.ShowDialog(readOnly, deviceProperties, owner, formTitle);
            }
        }

        /// <summary>
        /// Loads the stored description, lets the user edit it and persists it only when the dialog
        /// returns OK; Cancel leaves the project attribute untouched.
        /// </summary>
        void IPropertiesManager.DisplayProjectProperties(bool readOnly, Runtime.IFrameProject frameProject, IWin32Window owner)
        {
            UtilityManager.CheckForNullParameter(frameProject, "frameProject");

            // The cast is needed because GetProjectProperties is implemented explicitly and cannot
            // be called on this directly.
            IPropertiesManager iface = (IPropertiesManager) this;

            ProjectProperties projectProperties = iface.GetProjectProperties(frameProject);

            using (ProjectPropertiesDialog projectPropertiesDialog = new ProjectPropertiesDialog())
            {
                // The dialog replaces ProjectDescription in projectProperties with the text box
                // lines only when it returns OK.
                DialogResult dialogResult = projectPropertiesDialog.ShowDialog(readOnly, frameProject, ref projectProperties, owner);
                if (dialogResult == DialogResult.OK)
                    SaveProjectProperties(ref projectProperties, frameProject);
            }
        }

        /// <summary>
        /// Public overload for catalog entries; everything comes from the entry and its DTM entry
        /// without opening a DTM, and the descriptor text is pulled from the entry's FDT XML.
        /// </summary>
        public DeviceProperties GetDeviceProperties(Runtime.DTMCatalogData.DeviceTypeInfoEntry deviceTypeInfo)
        {
            UtilityManager.CheckForNullParameter(deviceTypeInfo, "deviceTypeInfo");

            Runtime.DTMCatalogData.DtmInfoEntry dtmInfo = deviceTypeInfo.DTM;

            Icon deviceIcon = null;
            // Reading the icon may throw; the catch-all leaves the icon null so the rest of the
            // properties are still built.
            try
            {
                deviceIcon = deviceTypeInfo.DeviceIcon;
            }
            catch 
            {
            }

            // Joins the non-empty classification names with ", "; for "Sensor", "" and "Valve" the
            // result is "Sensor, Valve", with no doubled separator for the empty entry.
            StringBuilder classificationBuilder = new StringBuilder();
            foreach (Runtime.DTMCatalogData.DeviceClassificationEntry deviceClassification in deviceTypeInfo.Classifications)
            {
                if (deviceClassification.Classification != null && !string.IsNullOrEmpty(deviceClassification.Classification))
                {
                    // The separator goes in only before the second and later names.
                    if (classificationBuilder.Length > 0)
                        classificationBuilder.Append(", ");

                    classificationBuilder.Append(deviceClassification.Classification);
                }
            }

            // FDTXml must be well-formed XML; otherwise LoadXml throws and the exception reaches
            // the caller.
            string deviceTypeInfoXml = GetDeviceTypeInformation(deviceTypeInfo.FDTXml);

            // Argument order: device date, name, vendor, version, classification, help, icon, then
            // DTM date, name, vendor, version, FDT version, the block-DTM flag and the descriptor
            // text.
            DeviceProperties deviceProperties = new DeviceProperties(
                deviceTypeInfo.Date,
                deviceTypeInfo.Name,
                deviceTypeInfo.Vendor.Name,
                deviceTypeInfo.Version,
                classificationBuilder.ToString(),
                deviceTypeInfo.HelpInfos,
                deviceIcon,
                dtmInfo.Date,
                dtmInfo.Name,
                dtmInfo.Vendor.Name,
                dtmInfo.Version,
                dtmInfo.FdtVersion.ToString(),
                deviceTypeInfo.DTMType == DtmCategory.BlockDtm,
                deviceTypeInfoXml);

            return deviceProperties;
        }

        /// <summary>
        /// Looks first for a deviceTypeInformation attribute on the root fdt:DtmDeviceType element
        /// and returns its value. Failing that, it returns the text of the first
        /// fdt2Info:Descriptor element anywhere in the document, and otherwise an empty string,
        /// never null.
        /// </summary>
        private static string GetDeviceTypeInformation(string xmlDeviceTypeInfo)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // With a null resolver no external DTD or entity is fetched while parsing.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(xmlDeviceTypeInfo);

            XmlNamespaceManager nspaceMgr = new XmlNamespaceManager(xmlDocument.NameTable);
            nspaceMgr.AddNamespace("ns", "x-schema:DTMProtocolsSchema.xml");
            nspaceMgr.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");
            nspaceMgr.AddNamespace("info", "x-schema:DTMInformationSchema.xml");

            // Without a leading "//" the path matches only the document element, so a
            // DtmDeviceType nested deeper is not found.
            XmlNode dtmNode = xmlDocument.SelectSingleNode("fdt:DtmDeviceType", nspaceMgr);

            if (dtmNode != null)
            {
                XmlAttributeCollection attributes = dtmNode.Attributes;
                if (attributes != null)
                {
                    XmlAttribute deviceTypeInformation = attributes["deviceTypeInformation"];
                    if (deviceTypeInformation != null)
                        return deviceTypeInformation.Value;
                }
            }

            // This namespace is registered only after the first lookup fails; the "//" path then
            // searches the whole document.
            nspaceMgr.AddNamespace("fdt2Info", "http://schemas.datacontract.org/2004/07/Fdt.Dtm");

            XmlNode infoNode = xmlDocument.SelectSingleNode("//fdt2Info:Descriptor", nspaceMgr);
            if (infoNode != null)
                return infoNode.InnerText;

            return string.Empty;
        }

        /// <summary>
        /// Starts from all-null properties with the block flag false, then fills the device-type
        /// part and the DTM part. If reading DTM data fails, only the DTM fields are cleared and
        /// the device fields stay set.
        /// </summary>
        public DeviceProperties GetDeviceProperties(Runtime.IDTMListItem dtmItem)
        {
            UtilityManager.CheckForNullParameter(dtmItem, "dtmItem");

            DeviceProperties deviceProperties = new DeviceProperties(null, null, null, null, 
                null, null, null, null, null, null,
                null, null, false, null);

            GetDeviceInfoProperties(ref deviceProperties, dtmItem);

            GetDTMInfoProperties(ref deviceProperties, dtmItem);

            return deviceProperties;
        }

        /// <summary>
        /// When no attribute is stored, the result carries a null ProjectDescription.
        /// </summary>
        ProjectProperties IPropertiesManager.GetProjectProperties(Runtime.IFrameProject frameProject)
        {
            UtilityManager.CheckForNullParameter(frameProject, "frameProject");

            ProjectProperties projectProperties = new ProjectProperties(null);

            LoadProjectProperties(ref projectProperties, frameProject);

            return projectProperties;
        }

        /// <summary>
        /// Overwrites the attribute when the key exists and adds it otherwise, so at most one entry
        /// per project is kept under AttributeName.
        /// </summary>
        private static void SaveProjectProperties(ref ProjectProperties projectProperties, Runtime.IFrameProject frameProject)
        {
            string[] projectDescription = projectProperties.ProjectDescription;

            string data = CompactData(projectDescription);

            Runtime.ICustomAttributes customAttributes = frameProject.CustomAttributes;
            if (customAttributes.Exists(AttributeName))
            {
                customAttributes[AttributeName] = data;
            }
            else
            {
                customAttributes.Add(AttributeName, data, true);
            }
        }
        
        /// <summary>
        /// Serializes the array with BinaryFormatter, then writes each byte as exactly three
        /// decimal digits; bytes 0, 7 and 255 become "000007255". The string is therefore always
        /// three times the byte count long, and InflateData depends on that fixed width.
        /// </summary>
        private static string CompactData(string[] data)
        {
            string result;

            IFormatter formatter = new BinaryFormatter();

            MemoryStream memoryStream = new MemoryStream();
            try
            {
                // Compact the array of strings by serializing and converting to string
                //
                formatter.Serialize(memoryStream, data);

                // Prepare string from serialized stream
                //
                byte[] bytes = memoryStream.ToArray();
                StringBuilder stringBuilder = new StringBuilder();
                foreach (byte b in bytes)
                {
                    stringBuilder.AppendFormat("{0:000}", b);
                }
                result = stringBuilder.ToString();
            }
            finally
            {
                // The stream is closed even when serialization throws, and that exception still
                // propagates.
                memoryStream.Close();
            }
            return result;
        }

        /// <summary>
        /// Device-type fields come from the item's type-info provider. FDT 1.2.x providers give one
        /// classification string, made readable by PrettyPrintFdt12xClassification, and descriptor
        /// XML parsed by GetDeviceTypeInformation. Other providers give classification Ids joined
        /// with ", ". DeviceInformation is set only for FDT 1.2.x and FDT2 providers and stays
        /// unchanged for any other kind.
        /// </summary>
        private static void GetDeviceInfoProperties(ref DeviceProperties deviceProperties, Runtime.IDTMListItem dtmItem)
        {
            Runtime.TypeInfoProvider typeInfoProvider = dtmItem.DTMTypeInfo;
            deviceProperties.DeviceDate = typeInfoProvider.Date;
            deviceProperties.DeviceName = typeInfoProvider.Name;
            deviceProperties.DeviceVendor = typeInfoProvider.Vendor;
            deviceProperties.DeviceVersion = typeInfoProvider.Version;

            if (typeInfoProvider is Runtime.Fdt12xTypeInfoProvider)
            {
                // The classification's string form is the identifier that the next line maps to
                // display text.
                deviceProperties.DeviceClassification = ((Runtime.Fdt12xTypeInfoProvider) typeInfoProvider).Classification.ToString();
                deviceProperties.DeviceClassification = PrettyPrintFdt12xClassification(deviceProperties.DeviceClassification);
            }
            else
            {
                // Each Id is turned into text with ToString and joined with ", "; an empty list
                // gives an empty string.
                deviceProperties.DeviceClassification = string.Join(", ", (from deviceClassification in typeInfoProvider.Classifications
                                                                           select deviceClassification.Id.ToString()).ToArray());
            }

            deviceProperties.AvailableHelp = typeInfoProvider.HelpInfos;
            deviceProperties.DeviceIcon = dtmItem.DeviceIcon;
            // IsBtm is true only for block DTMs.
            deviceProperties.IsBtm = typeInfoProvider.DTMType == DtmCategory.BlockDtm;

            if (typeInfoProvider is Runtime.Fdt12xTypeInfoProvider)
            {
                string deviceTypeInfoXml = ((Runtime.Fdt12xTypeInfoProvider)typeInfoProvider).XmlDeviceTypeInfo;
                // The same helper parses the catalog path's XML, so both paths show descriptor
                // text taken the same way.
                deviceProperties.DeviceInformation = GetDeviceTypeInformation(deviceTypeInfoXml);
            }
            else if (typeInfoProvider is Runtime.Fdt2TypeInfoProvider)
            {
                // FDT2 providers carry the descriptor directly, so no XML is parsed.
                deviceProperties.DeviceInformation = ((Runtime.Fdt2TypeInfoProvider)typeInfoProvider).Fdt2TypeInfo.Descriptor;
            }
        }

        /// <summary>
        /// Maps the listed classification identifiers to display text. Any other non-empty value
        /// only gets its first character upper-cased, and null or empty input gives an empty
        /// string.
        /// </summary>
        private static string PrettyPrintFdt12xClassification(string deviceClassification)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(deviceClassification))
            {
                switch (deviceClassification)
                {
                    case "nc_rc":
                        result = "NC / RC";
                        break;
                    case "speedDrive":
                        result = "Speed Drive";
                        break;
                    case "hmi":
                        result = "HMI";
                        break;
                    case "analogInput":
                        result = "Analog Input";
                        break;
                    case "analogOutput":
                        result = "Analog Output";
                        break;
                    case "digitalInput":
                        result = "Digital Input";
                        break;
                    case "digitalOutput":
                        result = "Digital Output";
                        break;
                    case "electrochemicalAnalyser":
                        result = "Electrochemical Analyser";
                        break;
                    case "dtmSpecific":
                        result = "DTM specific";
                        break;
                    case "notSpecified":
                        result = "not specified";
                        break;
                    case "remoteIO":
                        result = "Remote IO";
                        break;
                    case "analogIO":
                        result = "Analog IO";
                        break;
                    case "digitalIO":
                        result = "Digital IO";
                        break;
                    case "limitSwitch":
                        result = "Limit Switch";
                        break;
                    case "circuitBreaker":
                        result = "Circuit Breaker";
                        break;
                    case "powerMonitoring":
                        result = "Power Monitoring";
                        break;
                    case "distributionPanel":
                        result = "Distribution Panel";
                        break;
                    case "protectionStarter":
                        result = "Protection Starter";
                        break;
                    case "softStarter":
                        result = "Soft Starter";
                        break;
                    case "axisControl":
                        result = "Axis Control";
                        break;
                    case "motorControlCenter":
                        result = "Motor Control Center";
                        break;
                    case "controlValve":
                        result = "Control Valve";
                        break;
                    case "speedOrRotaryFrequency":
                        result = "Speed or Rotary Frequency";
                        break;
                    case "weightMass":
                        result = "Weight / Mass";
                        break;
                    case "distanceOrPositionPresence":
                        result = "Distance or Position Presence";
                        break;
                    case "pushButton":
                        result = "Push button";
                        break;
                    case "pilotLight":
                        result = "Pilot Light";
                        break;
                    case "stackLight":
                        result = "Stack Light";
                        break;
                    case "combinedButtonsAndLights":
                        result = "Combined buttons and lights";
                        break;
                    case "operatorStation":
                        result = "Operator station";
                        break;
                    case "generalInput":
                        result = "General input";
                        break;
                    case "generalOutput":
                        result = "General output";
                        break;
                    case "combinedInputOutput":
                        result = "Combined input / output";
                        break;
                    case "programmableController":
                        result = "Programmable Controller";
                        break;
                    case "analogCombinedIO":
                        result = "Analog Combined IO";
                        break;
                    case "digitalCombinedIO":
                        result = "Digital Combined IO";
                        break;
                    case "communicationAdapter":
                        result = "Communication Adapter";
                        break;
                    default:
                        // An unlisted value such as "sensorX" becomes "SensorX"; the rest of the
                        // string is kept as is.
                        result = String.Concat(Char.ToUpper(deviceClassification[0]),
                                               deviceClassification.Substring(1));
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Sets FdtVersion from the type info, then opens the DTM instance, which the using block
        /// disposes. FDT 1.2.x proxies yield an information XML that ParseXmlForTmInfo reads. FDT2
        /// proxies yield DtmInfo, and FdtVersion is replaced by the proxy's value. Any exception
        /// clears the four DTM fields; FdtVersion keeps whatever was set before the failure.
        /// </summary>
        private static void GetDTMInfoProperties(ref DeviceProperties deviceProperties, Runtime.IDTMListItem dtmItem)
        {
            try
            {
                deviceProperties.FdtVersion = dtmItem.DTMTypeInfo.SupportedFDTVersion.ToString();

                // Get DTM Instance
                //
                using (Runtime.IDTMProxy proxy = dtmItem.OpenDTM())
                {
                    // The block flag picks both the information interface to cast to and the XML
                    // element searched in ParseXmlForTmInfo.
                    bool isBlock = dtmItem.DTMTypeInfo.DTMType == DtmCategory.BlockDtm;
                    
                    if (proxy is Runtime.IFDT12xDTMProxy )
                    {
                        // Dtm implements FDT100 interfaces
                        //
                        Jigfdt.Fdt100.IDtmInformation dtmInfoByVal;
                        // A DTM object that does not implement the interface it is cast to below
                        // throws InvalidCastException, which the catch turns into null DTM fields.
                        Jigfdt.Fdt100.IDtm dtm = ((Runtime.IFDT12xDTMProxy) proxy).FDTDTM;
                        string info;
                        if (isBlock)
                        {
                            // is block dtm
                            Jigfdt.Fdt100.IBtmInformation btmInfoByVal = (Jigfdt.Fdt100.IBtmInformation) dtm;
                            info = btmInfoByVal.GetInformation();
                        }
                        else
                        {
                            // is device dtm
                            dtmInfoByVal = (Jigfdt.Fdt100.IDtmInformation) dtm;
                            info = dtmInfoByVal.GetInformation();
                        }
                        ParseXmlForTmInfo(ref deviceProperties, info, isBlock);
                    }
                    else if (proxy is Runtime.IFDT2DTMProxy)
                    {
                        Cynorix.Dtm.IDtmInformation dtmInfoByVal =  
                            ((Runtime.IFDT2DTMProxy) proxy).FDTDTM.DtmInformation;
                        
                        Cynorix.Dtm.DtmInfo dtmInfo = dtmInfoByVal.GetDtmInfo();
                        // Overwrites the version set from the type info with the version the proxy
                        // reports.
                        deviceProperties.FdtVersion = proxy.FdtVersion.ToString();
                        deviceProperties.DtmName = dtmInfo.Name;
                        deviceProperties.DtmVendor = dtmInfo.Vendor;
                        deviceProperties.DtmVersion = dtmInfo.Version.ToString();
                        // FDT2 DtmInfo supplies no date here, so the date is cleared explicitly.
                        deviceProperties.DtmDate = null;
                    }
                    else
                        throw new NotImplementedException("Creating device properties from other than FDT1.2.x or FDT2 DTMs is not implemented!");
                }
            }
            catch (Exception)
            {
                // Clears all four fields, including any that were set before the failure, so the
                // dialog never shows part of a DTM record.
                deviceProperties.DtmDate = null;
                deviceProperties.DtmName = null;
                deviceProperties.DtmVendor = null;
                deviceProperties.DtmVersion = null;
            }

        }

        private static void GetDtmInfoProgress(Fdt.ProgressInfo progressinfo, object asyncstate)
        {
        }

        /// <summary>
        /// With no attribute, ProjectDescription becomes null. With an attribute whose value is
        /// null, the field is left as passed in. A malformed stored value makes InflateData throw,
        /// and that exception propagates.
        /// </summary>
        private static void LoadProjectProperties(ref ProjectProperties projectProperties, Runtime.IFrameProject frameProject)
        {
            Runtime.ICustomAttributes customAttributes = frameProject.CustomAttributes;
            if (!customAttributes.Exists(AttributeName))
            {
                projectProperties.ProjectDescription = null;
            }
            else
            {
                string projectDescriptionString = customAttributes[AttributeName];
                if (projectDescriptionString != null)
                {
                    string[] projectDescription = InflateData(projectDescriptionString);
                    projectProperties.ProjectDescription = projectDescription;
                }
            }
        }

        /// <summary>
        /// Reverses CompactData by parsing each group of three characters as a byte, so "000007255"
        /// gives 0, 7 and 255. Since length / 3 truncates, one or two trailing characters are
        /// ignored. byte.Parse throws on non-digits and on values above 255.
        /// </summary>
        private static string[] InflateData(string data)
        {
            string[] descriptionData;
            int length = data.Length;
            int bytes = length / 3;
            byte[] inflated = new byte[bytes];
            for (int i = 0; i < bytes; i++)
            {
                string t = data.Substring(i * 3, 3);
                inflated[i] = byte.Parse(t);
            }
            IFormatter formatter = new BinaryFormatter();
            // The binder resolves only string and string[] type names, so a stored stream that
            // names any other type fails with SerializationException.
            formatter.Binder = new StringArrayBinder();
            MemoryStream memoryStream = new MemoryStream(inflated);
            try
            {
                // If the top-level object is a single string, the binder accepts it but this cast
                // throws InvalidCastException.
                descriptionData = (string[])formatter.Deserialize(memoryStream);
            }
            finally
            {
                memoryStream.Close();
            }
            return descriptionData;
        }

        /// <summary>
        /// Reads the XML returned by an FDT 1.2.x GetInformation call. It finds the first BtmInfo
        /// or DtmInfo element anywhere in the document, then that element's fdt:VersionInformation
        /// child, and copies its date, name, vendor and version attributes. If the info element,
        /// the version element or its attributes are missing, it returns and leaves the DTM fields
        /// as they were.
        /// </summary>
        private static void ParseXmlForTmInfo(ref DeviceProperties deviceProperties, string xml, bool isBlock)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(xml);

            XmlNamespaceManager nspaceMgr = new XmlNamespaceManager(xmlDocument.NameTable);
            nspaceMgr.AddNamespace("ns", "x-schema:DTMProtocolsSchema.xml");
            nspaceMgr.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");
            nspaceMgr.AddNamespace("info", "x-schema:DTMInformationSchema.xml");

            XmlNode infoNode;
            if (isBlock)
            {
                // The block-information namespace is registered only for block DTMs, the only case
                // that queries it.
                nspaceMgr.AddNamespace("btminfo", "x-schema:BtmInformationSchema.xml");
                infoNode = xmlDocument.SelectSingleNode("//btminfo:BtmInfo", nspaceMgr);
            }
            else
            {
                infoNode = xmlDocument.SelectSingleNode("//info:DtmInfo", nspaceMgr);
            }
            if (infoNode == null)
                return;

            XmlNode versionNode = infoNode.SelectSingleNode("fdt:VersionInformation", nspaceMgr);
            if (versionNode != null)
            {
                XmlAttributeCollection attributes = versionNode.Attributes;
                if (attributes == null)
                    return;

                XmlAttribute date = attributes["date"];
                XmlAttribute name = attributes["name"];
                XmlAttribute version = attributes["version"];
                XmlAttribute vendor = attributes["vendor"];

                // the attribute date is optional!
                if (date != null)
                    deviceProperties.DtmDate = date.Value;
                deviceProperties.DtmName = name.Value;
                if (vendor != null)
                {
                    deviceProperties.DtmVendor = vendor.Value;
                }
                if (version != null)
                {
                    deviceProperties.DtmVersion = version.Value;
                }
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Restricts deserialization of stored project data to string arrays.
        /// </summary>
        private sealed class StringArrayBinder : SerializationBinder
        {
            /// <summary>
            /// Only the type name is compared and assemblyName is ignored; both accepted names
            /// resolve with Type.GetType.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(string[]).FullName || typeName == typeof(string).FullName)
                    return Type.GetType(typeName);

                // Any other type name stops deserialization at this point, before an object of
                // that type is bound.
                throw new SerializationException("Unexpected type in stored project properties.");
            }
        }
    }

    #region SubScript : ProjectProperties

    /// <summary>
    /// Property Management for the project settings.
    /// </summary>
    public class ProjectProperties
    {
        #region Construction

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="projectDescription">Description of the project</param>
        public ProjectProperties(string[] projectDescription)
        {
            ProjectDescription = projectDescription;
        }

        #endregion
        #region Public properties

        /// <summary>
        /// Description of the project.
        /// </summary>
        public string[] ProjectDescription { get; set; }

        #endregion
    }

    #endregion

    #region SubScript : ProjectPropertiesDialog

    /// <summary>
    /// Dialog zum Anzeigen der Eigenschaften des Projektes.
    /// </summary>
    internal class ProjectPropertiesDialog : Form
    {
        #region Construction

        /// <summary>
        /// Constructor of the <see cref="ProjectPropertiesDialog"/>.
        /// </summary>
        internal ProjectPropertiesDialog()
        {
            // InitializeComponent runs first so that Size already holds the resource-applied
            // dimensions when it is fixed as MinimumSize.
            InitializeComponent();

            // The dialog can be enlarged but not shrunk below its designed size.
            MinimumSize = Size;

            //  Show help button only if help is available.
            btnHelp.Visible = UtilityManager.IsHelpAvailableForControl(this);
        }

        #endregion
        #region Event processing of the help button

        /// <summary>
        /// Wired to the help button in InitializeComponent.
        /// </summary>
        void btnHelp_Click(object sender, EventArgs eventArgs)
        {
            ShowHelp();
        }

        /// <summary>
        /// Show the relevant help page when a request exists.
        /// </summary>
        private void ShowHelp()
        {
            try
            {
                // Name is set to "ProjectPropertiesDialog" in InitializeComponent and serves as
                // the help key.
                UtilityManager.ShowHelp(Name);
            }
            // ReSharper disable CatchAllClause
            catch (Exception exception)
            // ReSharper restore CatchAllClause
            {
                // Error display within a mode-less dialog will trap the application-wait cursor
                // So catch all exceptions first and log errors
                UtilityManager.LogEntryPointError(exception, this);
            }
        }

        /// <summary>
        /// Activates the help page for windows forms.
        /// </summary>
        /// <param name="sender">Sender of the requests.</param>
        /// <param name="args">The <see cref="HelpEventArgs"/>.</param>
        private void OnHelpRequested(object sender, HelpEventArgs args)
        {
            ShowHelp();
            // Setting Handled stops the framework's own help processing for this request.
            args.Handled = true;
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="readOnly">Specifies whether the dialog is read-only or not (<c>true</c> - if the dialog is read-only; 
        /// otherwise <c>false</c>).</param>
        /// <param name="frameProject">Project to display properties for.</param>
        /// <param name="projectProperties">Properties of the project.</param>
        /// <param name="owner">Any object that implements <see cref="IWin32Window" /> (and represents the top-level window to own this dialog).</param>
        /// <returns>The result of the dialog; when equals <see cref="DialogResult.OK"/> return value 
        /// shall be handled by calling routine.</returns>
        internal DialogResult ShowDialog(bool readOnly, Runtime.IFrameProject frameProject, ref ProjectProperties projectProperties, IWin32Window owner)
        {
            // A null description leaves the text box as InitializeComponent set it up.
            if (projectProperties.ProjectDescription != null)
                commentTextBox.Lines = projectProperties.ProjectDescription;

            bool enabled = true;
            // Editing is turned off when the caller asks for read-only or the project is opened
            // read-only. Cancel stays enabled, so the dialog can always be closed.
            if (readOnly || frameProject.DataAccessMode == Runtime.DataAccessModeEnum.dataModeReadOnly)
                enabled = false;

            btnOK.Enabled = enabled;
            commentTextBox.Enabled = enabled;

            DialogResult dialogResult = base.ShowDialog(owner);

            // Lines splits the text at line breaks. They are copied back only on OK, so Cancel
            // leaves the caller's properties unchanged.
            if (dialogResult == DialogResult.OK)
                projectProperties.ProjectDescription = commentTextBox.Lines;

            return dialogResult;
        }

        #endregion
        #region Initialization

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = 
                new System.ComponentModel.ComponentResourceManager(typeof(ProjectPropertiesDialog));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.commentTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnHelp.BackgroundImage = null;
            this.btnHelp.Font = null;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.BackgroundImage = null;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Font = null;
            this.btnOK.Name = "btnOK";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = null;
            this.btnCancel.Name = "btnCancel";
            // 
            // commentTextBox
            // 
            this.commentTextBox.AcceptsReturn = true;
            resources.ApplyResources(this.commentTextBox, "commentTextBox");
            this.commentTextBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.commentTextBox.BackgroundImage = null;
            this.commentTextBox.Font = null;
            this.commentTextBox.Name = "commentTextBox";
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // ProjectPropertiesDialog
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Dialog;
            this.BackgroundImage = null;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.commentTextBox);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnHelp);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProjectPropertiesDialog";
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Implementing IDisposable

        /// <summary>
        /// Releases all resources used by this <see cref="Form"/>.
        /// </summary>
        /// <param name="disposing">Is true when called explicitly from user code, otherwise garbage collector called
        /// the finalization code.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit dispose, and only when the container is
            // non-null.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        #endregion

        private GroupBox groupBox1;
        private Button btnHelp;
        /// <summary>
        /// Carries DialogResult.OK and is the AcceptButton; disabling it in read-only mode prevents
        /// returning OK with a changed description.
        /// </summary>
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// AcceptsReturn lets Enter insert a new line in the description instead of triggering the
        /// AcceptButton.
        /// </summary>
        private TextBox commentTextBox;
        private Label label1;
        private System.ComponentModel.IContainer components;
    }

    #endregion
}
