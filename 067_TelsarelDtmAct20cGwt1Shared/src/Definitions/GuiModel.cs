using Telsarel.Dtm.Act20cGwt1.Shared.Resources;
using Telsarel.Dtm.Common.Gui.PresentationModel;

namespace Telsarel.Dtm.Act20cGwt1.Shared.Definitions
{
    /// <summary>
    /// This class contains the description of all GUI element on the screen.
    /// </summary>
    /// <remarks>
    /// Every GUI element is described by its associated identifier (e.g. signal group name).
    /// The outcome, its representation is constructed by GUI framework.
    /// </remarks>
    public class GuiModel
    {
        /// <summary>
        /// Holds the Online parameterization view.
        /// </summary>
        public static ScreenDefinition OnlineParameterizeScreen { get; } = CreateOnlineScreenDefinition();

        /// <summary>
        /// Holds the offline parameterization view.
        /// </summary>
        public static ScreenDefinition OfflineParameterizeScreen { get; } = CreateOfflineScreenDefinition();

        /// <summary>
        /// The identification screen group identifier.
        /// </summary>
        private const string IdentificationScreenGroupId = "Identification_ScreenGroup";
        /// <summary>
        /// The network screen group identifier.
        /// </summary>
        private const string NetworkScreenGroupId = "Network_ScreenGroup";
        /// <summary>
        /// The data format screen group identifier.
        /// </summary>
        private const string DataFormatScreenGroupId = "DataFormat_ScreenGroup";
        /// <summary>
        /// The diagnosis setting screen group identifier.
        /// </summary>
        private const string DiagnosisSettingsScreenGroupId = "DiagnosisSettings_ScreenGroup";
        /// <summary>
        /// The diagnosis configuration screen group identifier.
        /// </summary>
        private const string ConfigDiagnosisSettingsScreenGroupId = "ConfigDiagnosisSettings_ScreenGroup";
        /// <summary>
        /// The diagnosis hardware screen group identifier.
        /// </summary>
        private const string HardwareDiagnosisSettingsScreenGroupId =
            "HardwareDiagnosisSettings_ScreenGroup";

        /// <summary>
        /// Create the complete screen definition for online case. This definition contains all information required to
        /// construct and display online GUI representation on the screen.
        /// </summary>
        /// <returns>The instance of the <see cref="ScreenDefinition"/> class.</returns>
        private static ScreenDefinition CreateOnlineScreenDefinition() =>
            new ScreenDefinition(null, null) { Children = new ScreenItem[]
            {
                new ScreenGroup(IdentificationScreenGroupId, GroupHeadings.ParameterizeUI_Identification_GroupHeading) {Children = new ScreenItem[]
                {
                    new ScreenParameter("DeviceTag"),
                    new ScreenParameter("OrderNumber"),
                    new ScreenParameter("SerialNumber"),
                    new ScreenParameter("EthernetMACAddress"),
                    new ScreenParameter("HardwareVersion"),
                    new ScreenParameter("SoftwareVersion"),
                }},
                new ScreenGroup(NetworkScreenGroupId, GroupHeadings.ParameterizeUI_Network_GroupHeading) {Children = new ScreenItem[]
                {
                    new ScreenParameter("IPv4AddressAssignmentMode"),
                    new ScreenParameter("IPv4Address"),
                    new ScreenParameter("IPv4SubnetMask"),
                    new ScreenParameter("IPv4DefaultGateway"),
                    new ScreenParameter("ActiveIPv4Address"),
                    new ScreenParameter("ActiveIPv4SubnetMask"),
                    new ScreenParameter("ActiveIPv4DefaultGateway"),
                    new ScreenParameter("TCPPort"),
                }},
                new ScreenGroup(DiagnosisSettingsScreenGroupId, GroupHeadings.ParameterizeUI_DiagnosisSettings_GroupHeading) {Children = new ScreenItem[]
                {
                    new ScreenGroup(ConfigDiagnosisSettingsScreenGroupId, GroupHeadings.Diagnosis_Configuration_GroupHeading) {Children = new ScreenItem[]
                    {
                        new ScreenParameter("NE107PrimDiagSetup01NewCCDevice"),
                        new ScreenParameter("NE107PrimDiagSetup02MissingCCDevice"),
                        new ScreenParameter("NE107PrimDiagSetup03InvalidCCDevice"),
                        new ScreenParameter("NE107PrimDiagSetup04DuplicateCCDeviceAddress"),
                        new ScreenParameter("NE107PrimDiagSetup06NoLinkAtRemoteBus"),
                        new ScreenParameter("NE107PrimDiagSetup07SyncInProgress"),
                        new ScreenParameter("NE107PrimDiagSetup08LocalBusCommDisturbed"),
                    }},
                    new ScreenGroup(HardwareDiagnosisSettingsScreenGroupId, GroupHeadings.Diagnosis_Hardware_GroupHeading) {Children = new ScreenItem[]
                    {
                        new ScreenParameter("NE107PrimDiagSetup05GatewayFault"),
                    }},
                }},
            }};

        /// <summary>
        /// Create the complete screen definition for offline case. This definition contains all information required to
        /// construct and display offline GUI representation on the screen.
        /// </summary>
        /// <returns>The instance of the <see cref="ScreenDefinition"/> class.</returns>
        private static ScreenDefinition CreateOfflineScreenDefinition() =>
            new ScreenDefinition(null, null) { Children = new ScreenItem[]
            {
                new ScreenGroup(IdentificationScreenGroupId, GroupHeadings.ParameterizeUI_Identification_GroupHeading) {Children = new ScreenItem[]
                {
                    new ScreenParameter("DeviceTag"),
                    new ScreenParameter("OrderNumber"),
                    new ScreenParameter("SerialNumber"),
                    new ScreenParameter("EthernetMACAddress"),
                    new ScreenParameter("HardwareVersion"),
                    new ScreenParameter("SoftwareVersion"),
                }},
                new ScreenGroup(NetworkScreenGroupId, GroupHeadings.ParameterizeUI_Network_GroupHeading) {Children = new ScreenItem[]
                {
                    new ScreenParameter("IPv4AddressAssignmentMode"),
                    new ScreenParameter("IPv4Address"),
                    new ScreenParameter("IPv4SubnetMask"),
                    new ScreenParameter("IPv4DefaultGateway"),
                    new ScreenParameter("TCPPort"),
                }},
                new ScreenGroup(DiagnosisSettingsScreenGroupId, GroupHeadings.ParameterizeUI_DiagnosisSettings_GroupHeading) {Children = new ScreenItem[]
                {
                    new ScreenGroup(ConfigDiagnosisSettingsScreenGroupId, GroupHeadings.Diagnosis_Configuration_GroupHeading) {Children = new ScreenItem[]
                    {
                        new ScreenParameter("NE107PrimDiagSetup01NewCCDevice"),
                        new ScreenParameter("NE107PrimDiagSetup02MissingCCDevice"),
                        new ScreenParameter("NE107PrimDiagSetup03InvalidCCDevice"),
                        new ScreenParameter("NE107PrimDiagSetup04DuplicateCCDeviceAddress"),
                        new ScreenParameter("NE107PrimDiagSetup06NoLinkAtRemoteBus"),
                        new ScreenParameter("NE107PrimDiagSetup07SyncInProgress"),
                        new ScreenParameter("NE107PrimDiagSetup08LocalBusCommDisturbed"),
                    }},
                    new ScreenGroup(HardwareDiagnosisSettingsScreenGroupId, GroupHeadings.Diagnosis_Hardware_GroupHeading) {Children = new ScreenItem[]
                    {
                        new ScreenParameter("NE107PrimDiagSetup05GatewayFault"),
                    }},
                }},
            }};
    }
}
