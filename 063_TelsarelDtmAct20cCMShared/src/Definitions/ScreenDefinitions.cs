/*
 * Builds two fixed screen layouts for a device's parameter user interface: one for offline
 * parameterization and one for online parameterization. Each layout is a tree of ScreenGroup
 * nodes, and its leaves are ScreenParameter entries that refer to parameters by string name. Each
 * tree is built once, by the initializer of its static property, and every later read of that
 * property returns the same instance. The two builder methods share the group-name constants and
 * the GroupHeadings resources. Their trees match except that the online layout has no network
 * group holding ModuleAddress, and because both are written out in full, a change meant for both
 * screens has to be made in both methods.
 */
using Telsarel.Dtm.Act20cCM.Shared.Resources;
using Telsarel.Dtm.Common.Gui.PresentationModel;

namespace Telsarel.Dtm.Act20cCM.Shared.Definitions
{
    /// <summary>
    /// Defines the DTM GUIs.
    /// </summary>
    public class ScreenDefinitions
    {
        /// <summary>
        /// Cache for the offline parameterize screen definition
        /// </summary>
        public static ScreenDefinition OfflineParameterizeScreen { get; } = CreateOfflineScreenDefinition();

        /// <summary>
        /// Cache for the online parameterize screen definition
        /// </summary>
        public static ScreenDefinition OnlineParameterizeScreen { get; } = CreateOnlineScreenDefinition();

        /// <summary>
        /// Group identifiers shared by both builders. They are const, so their values are compiled
        /// into each use and need no runtime initialization. That is why the static property
        /// initializers declared above them can run the builders first and still get these names
        /// rather than null.
        /// </summary>
        private const string IdentificationScreenGroup = "IdentificationScreenGroup";
        private const string NetworkScreenGroup = "NetworkScreenGroup";
        private const string AnalogInputScreenGroup = "AnalogInputScreenGroup";
        private const string AnalogOuputScreenGroup = "AnalogOuputScreenGroup";
        private const string OperationMonitoringScreenGroup = "OperationMonitoringScreenGroup";
        private const string ProcessAlarmsScreenGroup = "ProcessAlarmsScreenGroup";
        private const string RelayOutputScreenGroup = "RelayOutputScreenGroup";
        /// <summary>
        /// The diagnosis settings group is the parent of the three subgroups named by the constants
        /// that follow. Only the top-level groups and these three diagnosis subgroups use
        /// constants. The nested alarm and relay-mapping groups pass their identifiers as string
        /// literals, so those literals are repeated in both builders and must be kept in step by
        /// hand.
        /// </summary>
        private const string DiagnosisSettingsScreenGroup = "DiagnosisSettingsScreenGroup";
        private const string OperationConditionsDiagnosisSettingsScreenGroup = "OperationConditionsDiagnosisSettingsScreenGroup";
        private const string ConfigDiagnosisSettingsScreenGroup = " ConfigDiagnosisSettingsScreenGroup";
        private const string HardwareDiagnosisSettingsScreenGroup = "HardwareDiagnosisSettingsScreenGroup";        

        /// <summary>
        /// Builds the offline layout from eight top-level groups in the order given. The parameter
        /// count traces as follows: identification 4, network 1, analog input 2, analog output 4,
        /// operation monitoring 2, process alarms 16, relay output 5 and diagnosis 7, for 41
        /// parameters in total. Parameters are named only by string, so a misspelt name still
        /// compiles, and nothing here checks that a name exists.
        /// </summary>
        private static ScreenDefinition CreateOfflineScreenDefinition()
        {
            // Each call allocates a new tree. Within this class the method is called only from the
            // OfflineParameterizeScreen initializer, so one offline tree is built and then handed
            // out to every reader of that property. Children is assignable, so any change a caller
            // makes to a group in this shared tree is seen by all later readers.
            return new ScreenDefinition(new ScreenItem[]
            {
                new ScreenGroup(IdentificationScreenGroup, GroupHeadings.ParameterizeUi_Identification_GroupHeading)
                {
                    // Children is set through an object initializer, which runs after the
                    // constructor. The group's identifier and heading therefore come from the
                    // constructor arguments, and its contents come from this array. Trailing
                    // commas in this and later arrays are legal C# and add no empty entries.
                    Children = new ScreenItem[]
                    {
                        new ScreenParameter("DeviceTag"),
                        new ScreenParameter("OrderNumber"),
                        new ScreenParameter("SerialNumber"),
                        new ScreenParameter("HardwareVersion")
                    }
                },
                new ScreenGroup(NetworkScreenGroup, GroupHeadings.ParameterizeUi_Network_GroupHeading)
                {
                    Children = new ScreenItem[]
                    {
                        new ScreenParameter("ModuleAddress")
                    }
                },
                new ScreenGroup(AnalogInputScreenGroup, GroupHeadings.ParameterizeUi_Ai_GroupHeading)
                {
                    Children = new ScreenItem[]
                    {
                        new ScreenParameter("AIRange"),
                        new ScreenParameter("AIMeasuringMethod")
                    }
                },
                new ScreenGroup(AnalogOuputScreenGroup, GroupHeadings.ParameterizeUi_Ao_GroupHeading)
                {
                    Children = new ScreenItem[]
                    {
                        new ScreenParameter("AORange"),
                        new ScreenParameter("TransferFunction"),
                        new ScreenParameter("AOFaultBehavior"),
                        new ScreenParameter("AOSubstituteValue")
                    }
                },
                new ScreenGroup(OperationMonitoringScreenGroup, GroupHeadings.ParameterizeUi_OperationMonitoring_GroupHeading)
                {
                    Children = new ScreenItem[]
                    {
                        new ScreenParameter("AIThresholdValue"),
                        new ScreenParameter("AIThresholdHysteresis"),
                    }
                },
                new ScreenGroup(ProcessAlarmsScreenGroup, GroupHeadings.ParameterizeUi_ProcessAlarms_GroupHeading)
                {
                    Children = new ScreenItem[]
                    {
                        new ScreenGroup("HighHighAlarmScreenGroup")
                        {
                          // The four alarm groups under process alarms are HighHigh, High, Low and
                          // LowLow. Each is created with only an identifier and no GroupHeadings
                          // argument, unlike the top-level groups. Each has the same two children:
                          // a level pair followed by a hysteresis pair.
                          Children = new ScreenItem[]
                          {
                            new ScreenGroup("HighHighAlarmLevelScreenGroup")
                            {
                                // Every group marked "ParameterPair" in this method holds exactly
                                // two parameters. One kind pairs an alarm level with its on-delay,
                                // and the other pairs a hysteresis with its off-delay. The marker
                                // is a plain string, so a misspelling is not caught at compile
                                // time and would silently set a different value.
                                SpecialPresentationType = "ParameterPair",
                                Children = new ScreenItem[]
                                {
                                    new ScreenParameter("HighHighLimitAlarmLevel"),
                                    new ScreenParameter("HighHighLimitAlarmOnDelay"),
                                }
                            },
                            new ScreenGroup("HighHighAlarmHysteresisScreenGroup")
                            {
                                SpecialPresentationType = "ParameterPair",
                                Children = new ScreenItem[]
                                {
                                    new ScreenParameter("HighHighLimitAlarmHysteresis"),
                                    new ScreenParameter("HighHighLimitAlarmOffDelay"),
                                }
                            }
                          }
                        },
                        new ScreenGroup("HighAlarmScreenGroup")
                        {
                           Children = new ScreenItem[]
                           {
                                new ScreenGroup("HighAlarmLevelScreenGroup")
                                {
                                    // The High alarm has the same shape as HighHigh, and its
                                    // parameter names differ only in the prefix. For example,
                                    // HighLimitAlarmLevel pairs with HighLimitAlarmOnDelay, and
                                    // HighLimitAlarmHysteresis pairs with HighLimitAlarmOffDelay.
                                    SpecialPresentationType = "ParameterPair",
                                    Children = new ScreenItem[]
                                    {
                                        new ScreenParameter("HighLimitAlarmLevel"),
                                        new ScreenParameter("HighLimitAlarmOnDelay"),
                                    }
                                },
                                new ScreenGroup("HighAlarmHysteresisScreenGroup")
                                {
                                    SpecialPresentationType = "ParameterPair",
                                    Children = new ScreenItem[]
                                    {
                                        new ScreenParameter("HighLimitAlarmHysteresis"),
                                        new ScreenParameter("HighLimitAlarmOffDelay"),
                                    }
                                }
                           }
                        },
                        new ScreenGroup("LowAlarmScreenGroup")
                        {
                            Children = new ScreenItem[]
                            {
                                new ScreenGroup("LowAlarmLevelScreenGroup")
                                {
                                    // The Low alarm repeats the same two-pair layout.
                                    // LowLimitAlarmLevel goes with LowLimitAlarmOnDelay, and
                                    // LowLimitAlarmHysteresis goes with LowLimitAlarmOffDelay.
                                    SpecialPresentationType = "ParameterPair",
                                    Children = new ScreenItem[]
                                    {
                                        new ScreenParameter("LowLimitAlarmLevel"),
                                        new ScreenParameter("LowLimitAlarmOnDelay"),
                                    }
                                },
                                new ScreenGroup("LowAlarmHysteresisScreenGroup")
                                {
                                    SpecialPresentationType = "ParameterPair",
                                    Children = new ScreenItem[]
                                    {
                                        new ScreenParameter("LowLimitAlarmHysteresis"),
                                        new ScreenParameter("LowLimitAlarmOffDelay"),
                                    }
                                }
                            }
                        },
                        new ScreenGroup("LowLowAlarmScreenGroup")
                        {
                            Children = new ScreenItem[]
                            {
                                new ScreenGroup("LowLowAlarmLevelScreenGroup")
                                {
                                    // LowLow completes the four alarm groups, and 4 groups × 2
                                    // pairs × 2 parameters gives the 16 parameters under process
                                    // alarms. The relay-mapping group further down holds one
                                    // relay-enable flag for each of these same four alarms, in the
                                    // same HighHigh, High, Low, LowLow order. Adding or removing
                                    // an alarm level therefore means editing both places.
                                    SpecialPresentationType = "ParameterPair",
                                    Children = new ScreenItem[]
                                    {
                                        new ScreenParameter("LowLowLimitAlarmLevel"),
                                        new ScreenParameter("LowLowLimitAlarmOnDelay"),
                                    }
                                },
                                new ScreenGroup("LowLowAlarmHysteresisScreenGroup")
                                {
                                    SpecialPresentationType = "ParameterPair",
                                    Children = new ScreenItem[]
                                    {
                                        new ScreenParameter("LowLowLimitAlarmHysteresis"),
                                        new ScreenParameter("LowLowLimitAlarmOffDelay"),
                                    }
                                }
                            }
                        }                        
                    }
                },
                new ScreenGroup(RelayOutputScreenGroup, GroupHeadings.ParameterizeUi_RelayOutput_GroupHeading)
                {
                    Children = new ScreenItem[]
                    {
                        new ScreenParameter("RelayMode"),
                        new ScreenGroup("AlarmRelayMappingScreenGroup", GroupHeadings.ParameterizeUi_AlarmRelayMapping_GroupHeading)
                        {
                            Children = new ScreenItem[]
                            {
                                new ScreenParameter("HighHighLimitAlarmRelayEnable"),
                                new ScreenParameter("HighLimitAlarmRelayEnable"),
                                new ScreenParameter("LowLimitAlarmRelayEnable"),
                                new ScreenParameter("LowLowLimitAlarmRelayEnable")
                            }
                        }
                    }
                },
                new ScreenGroup(DiagnosisSettingsScreenGroup, GroupHeadings.ParameterizeUI_DiagnosisSettings_GroupHeading)
                {
                    Children = new ScreenItem[]
                    {
                        new ScreenGroup(OperationConditionsDiagnosisSettingsScreenGroup, GroupHeadings.Diagnosis_OperationConditions_GroupHeading)
                        {
                            // The seven NE107PrimDiagSetup parameters, numbered 01 to 07, are
                            // grouped by subgroup rather than in numeric order. Number 01 sits
                            // under operation conditions; 02, 03, 04 and 07 sit under
                            // configuration; 05 and 06 sit under hardware, giving 1 + 4 + 2 = 7. A
                            // new setup entry has to be placed in the matching subgroup here and
                            // again in the online builder.
                            Children = new ScreenItem[]
                            {
                                new ScreenParameter("NE107PrimDiagSetup01OutOfRange"),
                            }

                        },
                        new ScreenGroup(ConfigDiagnosisSettingsScreenGroup, GroupHeadings.Diagnosis_Configuration_GroupHeading)
                        {
                            Children = new ScreenItem[]
                            {
                                new ScreenParameter("NE107PrimDiagSetup02SimulationActiveAtAI"),
                                new ScreenParameter("NE107PrimDiagSetup03SimulationActiveAtAO"),
                                new ScreenParameter("NE107PrimDiagSetup04SimulationActiveAtRelay"),
                                new ScreenParameter("NE107PrimDiagSetup07DipSwitchChanged"),
                            }
                        },
                        new ScreenGroup(HardwareDiagnosisSettingsScreenGroup, GroupHeadings.Diagnosis_Hardware_GroupHeading)
                        {
                            Children = new ScreenItem[]
                            {
                                new ScreenParameter("NE107PrimDiagSetup05InternalError"),
                                new ScreenParameter("NE107PrimDiagSetup06BusCommDisturbed"),
                            }
                        }                     
                    }
                }
            });
        }

        /// <summary>
        /// Builds the online layout in the same way as the offline one, but with seven top-level
        /// groups because the network group holding ModuleAddress is left out. The online tree
        /// therefore references 40 parameters, against 41 offline. Every other group, identifier,
        /// heading and parameter list matches the offline method entry for entry.
        /// </summary>
        private static ScreenDefinition CreateOnlineScreenDefinition()
        { 
            // Builds a separate tree. Within this class the method is called only from the
            // OnlineParameterizeScreen initializer. The online tree shares no node objects with
            // the offline tree, even where their contents are the same, so changing a node in one
            // does not change the other.
            return new ScreenDefinition(new ScreenItem[]
            {
                new ScreenGroup(IdentificationScreenGroup, GroupHeadings.ParameterizeUi_Identification_GroupHeading)
                {
                    // The identification group again comes first with the same four parameters.
                    // Analog input follows directly, because this layout has no network group
                    // between them.
                    Children = new ScreenItem[]
                    {
                        new ScreenParameter("DeviceTag"),
                        new ScreenParameter("OrderNumber"),
                        new ScreenParameter("SerialNumber"),
                        new ScreenParameter("HardwareVersion")
                    }
                },
                new ScreenGroup(AnalogInputScreenGroup, GroupHeadings.ParameterizeUi_Ai_GroupHeading)
                {
                    Children = new ScreenItem[]
                    {
                        new ScreenParameter("AIRange"),
                        new ScreenParameter("AIMeasuringMethod")
                    }
                },
                new ScreenGroup(AnalogOuputScreenGroup, GroupHeadings.ParameterizeUi_Ao_GroupHeading)
                {
                    Children = new ScreenItem[]
                    {
                        new ScreenParameter("AORange"),
                        new ScreenParameter("TransferFunction"),
                        new ScreenParameter("AOFaultBehavior"),
                        new ScreenParameter("AOSubstituteValue")
                    }
                },
                new ScreenGroup(OperationMonitoringScreenGroup, GroupHeadings.ParameterizeUi_OperationMonitoring_GroupHeading)
                {
                    Children = new ScreenItem[]
                    {
                        new ScreenParameter("AIThresholdValue"),
                        new ScreenParameter("AIThresholdHysteresis"),
                    }
                },
                new ScreenGroup(ProcessAlarmsScreenGroup, GroupHeadings.ParameterizeUi_ProcessAlarms_GroupHeading)
                {
                    Children = new ScreenItem[]
                    {
                        new ScreenGroup("HighHighAlarmScreenGroup")
                        {
                          // The alarm section is copied unchanged from the offline layout: the
                          // same four alarm groups, each with a level pair and a hysteresis pair,
                          // and the same string identifiers.
                          Children = new ScreenItem[]
                          {
                            new ScreenGroup("HighHighAlarmLevelScreenGroup")
                            {
                                // This uses the same "ParameterPair" marker as the offline tree.
                                // Both spellings have to stay identical for the two screens to be
                                // described alike.
                                SpecialPresentationType = "ParameterPair",
                                Children = new ScreenItem[]
                                {
                                    new ScreenParameter("HighHighLimitAlarmLevel"),
                                    new ScreenParameter("HighHighLimitAlarmOnDelay"),
                                }
                            },
                            new ScreenGroup("HighHighAlarmHysteresisScreenGroup")
                            {
                                SpecialPresentationType = "ParameterPair",
                                Children = new ScreenItem[]
                                {
                                    new ScreenParameter("HighHighLimitAlarmHysteresis"),
                                    new ScreenParameter("HighHighLimitAlarmOffDelay"),
                                }
                            }
                          }
                        },
                        new ScreenGroup("HighAlarmScreenGroup")
                        {
                           Children = new ScreenItem[]
                           {
                                new ScreenGroup("HighAlarmLevelScreenGroup")
                                {
                                    // The High alarm uses the same parameters and pairing as in
                                    // the offline layout: level with on-delay, and hysteresis with
                                    // off-delay.
                                    SpecialPresentationType = "ParameterPair",
                                    Children = new ScreenItem[]
                                    {
                                        new ScreenParameter("HighLimitAlarmLevel"),
                                        new ScreenParameter("HighLimitAlarmOnDelay"),
                                    }
                                },
                                new ScreenGroup("HighAlarmHysteresisScreenGroup")
                                {
                                    SpecialPresentationType = "ParameterPair",
                                    Children = new ScreenItem[]
                                    {
                                        new ScreenParameter("HighLimitAlarmHysteresis"),
                                        new ScreenParameter("HighLimitAlarmOffDelay"),
                                    }
                                }
                           }
                        },
                        new ScreenGroup("LowAlarmScreenGroup")
                        {
                            Children = new ScreenItem[]
                            {
                                new ScreenGroup("LowAlarmLevelScreenGroup")
                                {
                                    // The Low alarm matches the offline layout, with two pairs of
                                    // two parameters each.
                                    SpecialPresentationType = "ParameterPair",
                                    Children = new ScreenItem[]
                                    {
                                        new ScreenParameter("LowLimitAlarmLevel"),
                                        new ScreenParameter("LowLimitAlarmOnDelay"),
                                    }
                                },
                                new ScreenGroup("LowAlarmHysteresisScreenGroup")
                                {
                                    SpecialPresentationType = "ParameterPair",
                                    Children = new ScreenItem[]
                                    {
                                        new ScreenParameter("LowLimitAlarmHysteresis"),
                                        new ScreenParameter("LowLimitAlarmOffDelay"),
                                    }
                                }
                            }
                        },
                        new ScreenGroup("LowLowAlarmScreenGroup")
                        {
                            Children = new ScreenItem[]
                            {
                                new ScreenGroup("LowLowAlarmLevelScreenGroup")
                                {
                                    // LowLow closes the alarm section here as well, giving the
                                    // same 16 alarm parameters as offline. The relay-mapping group
                                    // that follows keeps the same four enable flags.
                                    SpecialPresentationType = "ParameterPair",
                                    Children = new ScreenItem[]
                                    {
                                        new ScreenParameter("LowLowLimitAlarmLevel"),
                                        new ScreenParameter("LowLowLimitAlarmOnDelay"),
                                    }
                                },
                                new ScreenGroup("LowLowAlarmHysteresisScreenGroup")
                                {
                                    SpecialPresentationType = "ParameterPair",
                                    Children = new ScreenItem[]
                                    {
                                        new ScreenParameter("LowLowLimitAlarmHysteresis"),
                                        new ScreenParameter("LowLowLimitAlarmOffDelay"),
                                    }
                                }
                            }
                        }                        
                    }
                },
                new ScreenGroup(RelayOutputScreenGroup, GroupHeadings.ParameterizeUi_RelayOutput_GroupHeading)
                {
                    Children = new ScreenItem[]
                    {
                        new ScreenParameter("RelayMode"),
                        new ScreenGroup("AlarmRelayMappingScreenGroup", GroupHeadings.ParameterizeUi_AlarmRelayMapping_GroupHeading)
                        {
                            Children = new ScreenItem[]
                            {
                                new ScreenParameter("HighHighLimitAlarmRelayEnable"),
                                new ScreenParameter("HighLimitAlarmRelayEnable"),
                                new ScreenParameter("LowLimitAlarmRelayEnable"),
                                new ScreenParameter("LowLowLimitAlarmRelayEnable")
                            }
                        }
                    }
                },
                new ScreenGroup(DiagnosisSettingsScreenGroup, GroupHeadings.ParameterizeUI_DiagnosisSettings_GroupHeading)
                {
                    Children = new ScreenItem[]
                    {
                        new ScreenGroup(OperationConditionsDiagnosisSettingsScreenGroup, GroupHeadings.Diagnosis_OperationConditions_GroupHeading)
                        {
                            // The diagnosis grouping matches the offline layout: setup 01 under
                            // operation conditions, 02, 03, 04 and 07 under configuration, and 05
                            // and 06 under hardware.
                            Children = new ScreenItem[]
                            {
                                new ScreenParameter("NE107PrimDiagSetup01OutOfRange"),
                            }

                        },
                        new ScreenGroup(ConfigDiagnosisSettingsScreenGroup, GroupHeadings.Diagnosis_Configuration_GroupHeading)
                        {
                            Children = new ScreenItem[]
                            {
                                new ScreenParameter("NE107PrimDiagSetup02SimulationActiveAtAI"),
                                new ScreenParameter("NE107PrimDiagSetup03SimulationActiveAtAO"),
                                new ScreenParameter("NE107PrimDiagSetup04SimulationActiveAtRelay"),
                                new ScreenParameter("NE107PrimDiagSetup07DipSwitchChanged"),
                            }
                        },
                        new ScreenGroup(HardwareDiagnosisSettingsScreenGroup, GroupHeadings.Diagnosis_Hardware_GroupHeading)
                        {
                            Children = new ScreenItem[]
                            {
                                new ScreenParameter("NE107PrimDiagSetup05InternalError"),
                                new ScreenParameter("NE107PrimDiagSetup06BusCommDisturbed"),
                            }
                        }
                    }
                }
            });
        }
    }
}
