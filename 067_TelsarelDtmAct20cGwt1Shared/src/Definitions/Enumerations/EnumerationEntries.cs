namespace Telsarel.Dtm.Act20cGwt1.Shared.Definitions.Enumerations
{
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    using SydaRio.DtmManager.Globalization;
    using SydaRio.DtmManager.Gui.Globalization;
    using SydaRio.DtmManager.Parameter.Types.Core;

    using Telsarel.Dtm.Act20cGwt1.Shared.Resources;

    /// <summary>
    /// Provides all available enumeration lists.
    /// </summary>
    [GeneratedCode("T4", "x")]
    public static class EnumerationEntries
    {
        #region Private Methods

        /// <summary>
        /// Creates a resource token for the given text.
        /// </summary>
        private static ResourceToken C(string constantText)
        {
            return new GuiResourceToken(constantText);
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Gets the IPv4AddressAssignmentModes enum values.
        /// </summary>
        public static readonly IEnumerable<EnumerationEntry> IPv4AddressAssignmentModes = new EnumerationEntry[]
                                                                       {
                                                                           new EnumerationEntry(0, C(Enums.IPv4AddressAssignmentModes_Static_Label))
                                                                               { Tag = new EnumerationTag { Tooltip = Enums.IPv4AddressAssignmentModes_Static_Description } },
                                                                           new EnumerationEntry(1, C(Enums.IPv4AddressAssignmentModes_DynamicDHCP_Label))
                                                                               { Tag = new EnumerationTag { Tooltip = Enums.IPv4AddressAssignmentModes_DynamicDHCP_Description } }
                                                                       };

        /// <summary>
        /// Gets the NE107PrimDiagSetup enum values.
        /// </summary>
        public static readonly IEnumerable<EnumerationEntry> NE107PrimDiagSetup = new EnumerationEntry[]
                                                                                  {
                                                                                      new EnumerationEntry(1, C(Enums.NE107PrimDiagSetup_MaintenanceRequired_Label))
                                                                                          { Tag = new EnumerationTag { Tooltip = Enums.NE107PrimDiagSetup_MaintenanceRequired_Description } },
                                                                                      new EnumerationEntry(2, C(Enums.NE107PrimDiagSetup_OutOfSpecification_Label))
                                                                                          { Tag = new EnumerationTag { Tooltip = Enums.NE107PrimDiagSetup_OutOfSpecification_Description } },
                                                                                      new EnumerationEntry(3, C(Enums.NE107PrimDiagSetup_FunctionCheck_Label))
                                                                                          { Tag = new EnumerationTag { Tooltip = Enums.NE107PrimDiagSetup_FunctionCheck_Description } },
                                                                                      new EnumerationEntry(4, C(Enums.NE107PrimDiagSetup_Failure_Label))
                                                                                          { Tag = new EnumerationTag { Tooltip = Enums.NE107PrimDiagSetup_Failure_Description } },
                                                                                      new EnumerationEntry(5, C(Enums.NE107PrimDiagSetup_DiagnosisDisabled_Label))
                                                                                          { Tag = new EnumerationTag { Tooltip = Enums.NE107PrimDiagSetup_DiagnosisDisabled_Description } }
                                                                                  };


        /// <summary>
        /// Gets the NE107Status enum values.
        /// </summary>
        public static readonly IEnumerable<EnumerationEntry> NE107Status = new EnumerationEntry[]
                                                                       {
                                                                           new EnumerationEntry(0, C(Enums.NE107Status_DiagnosisEnabled_Label))
                                                                               { Tag = new EnumerationTag { Tooltip = Enums.NE107Status_DiagnosisEnabled_Description } },
                                                                           new EnumerationEntry(1, C(Enums.NE107Status_MaintenanceRequired_Label))
                                                                               { Tag = new EnumerationTag { Tooltip = Enums.NE107Status_MaintenanceRequired_Description } },
                                                                           new EnumerationEntry(2, C(Enums.NE107Status_OutOfSpecification_Label))
                                                                               { Tag = new EnumerationTag { Tooltip = Enums.NE107Status_OutOfSpecification_Description } },
                                                                           new EnumerationEntry(3, C(Enums.NE107Status_FunctionCheck_Label))
                                                                               { Tag = new EnumerationTag { Tooltip = Enums.NE107Status_FunctionCheck_Description } },
                                                                           new EnumerationEntry(4, C(Enums.NE107Status_Failure_Label))
                                                                               { Tag = new EnumerationTag { Tooltip = Enums.NE107Status_Failure_Description } },
                                                                           new EnumerationEntry(5, C(Enums.NE107Status_DiagnosisDisabled_Label))
                                                                               { Tag = new EnumerationTag { Tooltip = Enums.NE107Status_DiagnosisDisabled_Description } }
                                                                       };

        /// <summary>
        /// Gets the NE107PrimDiagStatus enum values.
        /// </summary>
        public static readonly IEnumerable<EnumerationEntry> NE107PrimDiagStatus = new EnumerationEntry[]
                                                                                   {
                                                                                       new EnumerationEntry(0, C(Enums.NE107PrimDiagStatus_DiagnosisNotAvailable_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107PrimDiagStatus_DiagnosisNotAvailable_Description } },
                                                                                       new EnumerationEntry(1, C(Enums.NE107PrimDiagStatus_MaintenanceRequired_NoSignal_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107PrimDiagStatus_MaintenanceRequired_NoSignal_Description } },
                                                                                       new EnumerationEntry(2, C(Enums.NE107PrimDiagStatus_OutOfSpecification_NoSignal_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107PrimDiagStatus_OutOfSpecification_NoSignal_Description } },
                                                                                       new EnumerationEntry(3, C(Enums.NE107PrimDiagStatus_FunctionCheck_NoSignal_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107PrimDiagStatus_FunctionCheck_NoSignal_Description } },
                                                                                       new EnumerationEntry(4, C(Enums.NE107PrimDiagStatus_Failure_NoSignal_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107PrimDiagStatus_Failure_NoSignal_Description } },
                                                                                       new EnumerationEntry(5, C(Enums.NE107PrimDiagStatus_DiagnosisDisabled_NoSignal_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107PrimDiagStatus_DiagnosisDisabled_NoSignal_Description } },
                                                                                       new EnumerationEntry(9, C(Enums.NE107PrimDiagStatus_MaintenanceRequired_Signal_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107PrimDiagStatus_MaintenanceRequired_Signal_Description } },
                                                                                       new EnumerationEntry(10, C(Enums.NE107PrimDiagStatus_OutOfSpecification_Signal_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107PrimDiagStatus_OutOfSpecification_Signal_Description } },
                                                                                       new EnumerationEntry(11, C(Enums.NE107PrimDiagStatus_FunctionCheck_Signal_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107PrimDiagStatus_FunctionCheck_Signal_Description } },
                                                                                       new EnumerationEntry(12, C(Enums.NE107PrimDiagStatus_Failure_Signal_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107PrimDiagStatus_Failure_Signal_Description } },
                                                                                       new EnumerationEntry(13, C(Enums.NE107PrimDiagStatus_DiagnosisDisabled_Signal_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107PrimDiagStatus_DiagnosisDisabled_Signal_Description } }
                                                                                   };

        /// <summary>
        /// Gets the NE107CCDeviceStatus enum values.
        /// </summary>
        public static readonly IEnumerable<EnumerationEntry> NE107CCDeviceStatus = new EnumerationEntry[]
                                                                                   {
                                                                                       new EnumerationEntry(0, C(Enums.NE107CCDeviceStatus_DiagnosisEnabled_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107CCDeviceStatus_DiagnosisEnabled_Description } },
                                                                                       new EnumerationEntry(1, C(Enums.NE107CCDeviceStatus_MaintenanceRequired_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107CCDeviceStatus_MaintenanceRequired_Description } },
                                                                                       new EnumerationEntry(2, C(Enums.NE107CCDeviceStatus_OutOfSpecification_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107CCDeviceStatus_OutOfSpecification_Description } },
                                                                                       new EnumerationEntry(3, C(Enums.NE107CCDeviceStatus_FunctionCheck_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107CCDeviceStatus_FunctionCheck_Description } },
                                                                                       new EnumerationEntry(4, C(Enums.NE107CCDeviceStatus_Failure_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107CCDeviceStatus_Failure_Description } },
                                                                                       new EnumerationEntry(5, C(Enums.NE107CCDeviceStatus_DiagnosisDisabled_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107CCDeviceStatus_DiagnosisDisabled_Description } },
                                                                                       new EnumerationEntry(6, C(Enums.NE107CCDeviceStatus_AddressSlotUnused_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107CCDeviceStatus_AddressSlotUnused_Description } },
                                                                                       new EnumerationEntry(7, C(Enums.NE107CCDeviceStatus_MissingCCDevice_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107CCDeviceStatus_MissingCCDevice_Description } },
                                                                                       new EnumerationEntry(8, C(Enums.NE107CCDeviceStatus_InvalidCCDevice_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107CCDeviceStatus_InvalidCCDevice_Description } },
                                                                                       new EnumerationEntry(9, C(Enums.NE107CCDeviceStatus_NewCCDevice_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107CCDeviceStatus_NewCCDevice_Description } },
                                                                                       new EnumerationEntry(10, C(Enums.NE107CCDeviceStatus_DuplicateAddress_Label))
                                                                                           { Tag = new EnumerationTag { Tooltip = Enums.NE107CCDeviceStatus_DuplicateAddress_Description } },
                                                                                   };

        /// <summary>
        /// Gets the LEDStatus enum values.
        /// </summary>
        public static readonly IEnumerable<EnumerationEntry> LEDStatus = new EnumerationEntry[]
                                                                         {
                                                                             new EnumerationEntry(0, C(Enums.LEDStatus_Off_Label))
                                                                                { Tag = new EnumerationTag { Tooltip = Enums.LEDStatus_Off_Description } },
                                                                             new EnumerationEntry(1, C(Enums.LEDStatus_PermanentRed_Label))
                                                                                { Tag = new EnumerationTag { Tooltip = Enums.LEDStatus_PermanentRed_Description } },
                                                                             new EnumerationEntry(2, C(Enums.LEDStatus_PermanentGreen_Label))
                                                                                { Tag = new EnumerationTag { Tooltip = Enums.LEDStatus_PermanentGreen_Description } },
                                                                             new EnumerationEntry(5, C(Enums.LEDStatus_RedBlinking_Label))
                                                                                { Tag = new EnumerationTag { Tooltip = Enums.LEDStatus_RedBlinking_Description } },
                                                                             new EnumerationEntry(7, C(Enums.LEDStatus_RedGreenBlinking_Label))
                                                                                { Tag = new EnumerationTag { Tooltip = Enums.LEDStatus_RedGreenBlinking_Description } },
                                                                             new EnumerationEntry(9, C(Enums.LEDStatus_RedFlashing_Label))
                                                                                { Tag = new EnumerationTag { Tooltip = Enums.LEDStatus_RedFlashing_Description } }
                                                                         };

        /// <summary>
        /// Gets the ProcessValueDataFormats enum values.
        /// </summary>
        public static readonly IEnumerable<EnumerationEntry> ProcessValueDataFormats = new EnumerationEntry[]
                                                                                      {
                                                                                          new EnumerationEntry(0, C(Enums.ProcessValueDataFormats_TypeS7_Label)) { Tag = new EnumerationTag { Tooltip = Enums.ProcessValueDataFormats_TypeS7_Description } },
                                                                                          new EnumerationEntry(1, C(Enums.ProcessValueDataFormats_Type20000_Label)) { Tag = new EnumerationTag { Tooltip = Enums.ProcessValueDataFormats_Type20000_Description } }
                                                                                      };
        #endregion
    }
}
