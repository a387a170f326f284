/*
 * Builds two fixed trees that describe how device settings are laid out on screen: one for offline
 * operation and one for online operation. Each tree is a ScreenDefinition whose children are named
 * ScreenGroup objects, headed by strings from the GroupHeadings resources and holding
 * ScreenParameter entries that refer to parameters only by string name. Nested groups marked with
 * the "ParameterPair" presentation type hold exactly two parameters each. The static properties
 * build each tree once, when the type is initialized. The instance properties build a new tree on
 * every read, so those callers never share objects with the static ones or with each other.
 */
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Gui.PresentationModel;
using Telsarel.Dtm.TorteVo.Shared.Resources;

namespace Telsarel.Dtm.TorteVo.Shared
{
    /// <summary>
    /// Screen definitions
    /// </summary>
    public class ScreenDefinitions : IScreenDefinitions
    {
        /// <summary>
        /// Gets the screen definition in offline operation mode.
        /// </summary>
        public static ScreenDefinition OfflineOperationScreen { get; } = CreateOfflineScreenDefinition();

        /// <summary>
        /// Gets the screen definition in online operation mode
        /// </summary>
        public static ScreenDefinition OnlineOperationScreen { get; } = CreateOnlineScreenDefinition();

        /// <summary>
        /// Creates the screen definition in offline operation mode.
        /// </summary>
        /// <returns>A ScreenDefinition.</returns>
        private static ScreenDefinition CreateOfflineScreenDefinition()
        {
            // Yields six top-level groups in this order: device identification (7 parameters),
            // input signal (3), relay output 1 (3 parameters plus 4 pair groups, so 7 children),
            // relay output 2 (4 parameters plus 4 pair groups, so 8 children), other alarm
            // settings (2) and terminal connections, which gets a heading but no Children here.
            // Pair groups use the one-argument ScreenGroup constructor, so they get no heading of
            // their own. The same delay name is listed in two pair groups: Alarm1TripDelay in both
            // the trip and high pairs, and Alarm1ResetDelay in both the hysteresis and low pairs.
            // Each listing is its own ScreenParameter object.
            return new ScreenDefinition()
            {
                Children = new ScreenItem[]
                {
                    new ScreenGroup("DeviceIdentificationGroup", GroupHeadings.DeviceIdentificationGroupHeading)
                    {
                        // The order of this array is the order the items are given to the screen.
                        // Parameter names are plain strings that the compiler does not check, so
                        // renaming a parameter elsewhere means editing every matching string here
                        // and in the online tree. The group names, such as
                        // "DeviceIdentificationGroup", are strings in the same way.
                        Children = new ScreenItem[]
                        {
                            new ScreenParameter("IdTag"),
                            new ScreenParameter("OrderNumber"),
                            new ScreenParameter("UnitType"),
                            new ScreenParameter("SerialNumber"),
                            new ScreenParameter("HardwareRevision"),
                            new ScreenParameter("Version"),
                            new ScreenParameter("UserReference")
                        }
                    },
                    new ScreenGroup("InputSignalGroup", GroupHeadings.InputSignalGroupHeading)
                    {
                        Children = new ScreenItem[]
                        {
                            new ScreenParameter("SensorType"),
                            new ScreenParameter("MaxPotValue"),
                            new ScreenParameter("ThreeWireSensing"),
                        }
                    },
                    new ScreenGroup("RelayOutput1Group", GroupHeadings.RelayOutput1GroupHeading)
                    {
                        Children = new ScreenItem[]
                        {
                            new ScreenParameter("Alarm1Type"),
                            new ScreenParameter("Alarm1OutputType"),
                            new ScreenParameter("Alarm1ResetType"),
                            new ScreenGroup("Alarm1TripAndDelayGroup")
                            {
                                Children = new ScreenItem[]
                                {
                                    new ScreenParameter("Alarm1Trip"),
                                    new ScreenParameter("Alarm1TripDelay"),
                                },
                                SpecialPresentationType = "ParameterPair"
                            },
                            new ScreenGroup("Alarm1HysteresisAndDelayGroup")
                            {
                                Children = new ScreenItem[]
                                {
                                    new ScreenParameter("Alarm1Hysteresis"),
                                    new ScreenParameter("Alarm1ResetDelay"),
                                },
                                SpecialPresentationType = "ParameterPair"
                            },
                            new ScreenGroup("Alarm1HighAndDelayGroup")
                            {
                                Children = new ScreenItem[]
                                {
                                    new ScreenParameter("Alarm1High"),
                                    new ScreenParameter("Alarm1TripDelay"),
                                },
                                SpecialPresentationType = "ParameterPair"
                            },
                            new ScreenGroup("Alarm1LowAndDelayGroup")
                            {
                                Children = new ScreenItem[]
                                {
                                    new ScreenParameter("Alarm1Low"),
                                    new ScreenParameter("Alarm1ResetDelay"),
                                },
                                SpecialPresentationType = "ParameterPair"
                            },
                        }
                    },
                    new ScreenGroup("RelayOutput2Group", GroupHeadings.RelayOutput2GroupHeading)
                    {
                        Children = new ScreenItem[]
                        {
                            new ScreenParameter("Alarm2SameAsAlarm1"),
                            new ScreenParameter("Alarm2Type"),
                            new ScreenParameter("Alarm2OutputType"),
                            new ScreenParameter("Alarm2ResetType"),
                            new ScreenGroup("Alarm2TripAndDelayGroup")
                            {
                                Children = new ScreenItem[]
                                {
                                    new ScreenParameter("Alarm2Trip"),
                                    new ScreenParameter("Alarm2TripDelay"),
                                },
                                SpecialPresentationType = "ParameterPair"
                            },
                            new ScreenGroup("Alarm2HysteresisAndDelayGroup")
                            {
                                Children = new ScreenItem[]
                                {
                                    new ScreenParameter("Alarm2Hysteresis"),
                                    new ScreenParameter("Alarm2ResetDelay"),
                                },
                                SpecialPresentationType = "ParameterPair"
                            },
                            new ScreenGroup("Alarm2HighAndDelayGroup")
                            {
                                Children = new ScreenItem[]
                                {
                                    new ScreenParameter("Alarm2High"),
                                    new ScreenParameter("Alarm2TripDelay"),
                                },
                                SpecialPresentationType = "ParameterPair"
                            },
                            new ScreenGroup("Alarm2LowAndDelayGroup")
                            {
                                Children = new ScreenItem[]
                                {
                                    new ScreenParameter("Alarm2Low"),
                                    new ScreenParameter("Alarm2ResetDelay"),
                                },
                                SpecialPresentationType = "ParameterPair"
                            },
                        }
                    },
                    new ScreenGroup("OtherAlarmSettingsGroup", GroupHeadings.OtherAlarmSettingsGroupHeading)
                    {
                        Children = new ScreenItem[]
                        {
                            new ScreenParameter("Inhibit"),
                            new ScreenParameter("BurnoutAction"),
                        }
                    },
                    new ScreenGroup("TerminalConnectionsGroup", GroupHeadings.TerminalConnectionsGroupHeading)
                }
            };
        }

        /// <summary>
        /// Creates the screen definition in online operation mode.
        /// </summary>
        /// <returns>A ScreenDefinition.</returns>
        private static ScreenDefinition CreateOnlineScreenDefinition()
        {
            // Builds a tree that matches the offline tree item for item: the same groups,
            // parameters, order, pair groups and headings. Nothing links the two methods. A layout
            // change meant for both modes therefore has to be made in both places, and a change
            // made in only one makes the modes differ. Relay output 2 again starts with
            // Alarm2SameAsAlarm1 ahead of its own type, output and reset parameters. Its pair
            // groups reuse Alarm2TripDelay and Alarm2ResetDelay in the same way relay output 1
            // reuses its delay names.
            return new ScreenDefinition()
            {
                Children = new ScreenItem[]
                {
                    new ScreenGroup("DeviceIdentificationGroup", GroupHeadings.DeviceIdentificationGroupHeading)
                    {
                        // Each call builds every ScreenItem here anew. Changing a group or
                        // parameter in one returned tree leaves the static OnlineOperationScreen
                        // and all other returned trees untouched.
                        Children = new ScreenItem[]
                        {
                            new ScreenParameter("IdTag"),
                            new ScreenParameter("OrderNumber"),
                            new ScreenParameter("UnitType"),
                            new ScreenParameter("SerialNumber"),
                            new ScreenParameter("HardwareRevision"),
                            new ScreenParameter("Version"),
                            new ScreenParameter("UserReference")
                        }
                    },
                    new ScreenGroup("InputSignalGroup", GroupHeadings.InputSignalGroupHeading)
                    {
                        Children = new ScreenItem[]
                        {
                            new ScreenParameter("SensorType"),
                            new ScreenParameter("MaxPotValue"),
                            new ScreenParameter("ThreeWireSensing"),
                        }
                    },
                    new ScreenGroup("RelayOutput1Group", GroupHeadings.RelayOutput1GroupHeading)
                    {
                        Children = new ScreenItem[]
                        {
                            new ScreenParameter("Alarm1Type"),
                            new ScreenParameter("Alarm1OutputType"),
                            new ScreenParameter("Alarm1ResetType"),
                            new ScreenGroup("Alarm1TripAndDelayGroup")
                            {
                                Children = new ScreenItem[]
                                {
                                    new ScreenParameter("Alarm1Trip"),
                                    new ScreenParameter("Alarm1TripDelay"),
                                },
                                SpecialPresentationType = "ParameterPair"
                            },
                            new ScreenGroup("Alarm1HysteresisAndDelayGroup")
                            {
                                Children = new ScreenItem[]
                                {
                                    new ScreenParameter("Alarm1Hysteresis"),
                                    new ScreenParameter("Alarm1ResetDelay"),
                                },
                                SpecialPresentationType = "ParameterPair"
                            },
                            new ScreenGroup("Alarm1HighAndDelayGroup")
                            {
                                Children = new ScreenItem[]
                                {
                                    new ScreenParameter("Alarm1High"),
                                    new ScreenParameter("Alarm1TripDelay"),
                                },
                                SpecialPresentationType = "ParameterPair"
                            },
                            new ScreenGroup("Alarm1LowAndDelayGroup")
                            {
                                Children = new ScreenItem[]
                                {
                                    new ScreenParameter("Alarm1Low"),
                                    new ScreenParameter("Alarm1ResetDelay"),
                                },
                                SpecialPresentationType = "ParameterPair"
                            },
                        }
                    },
                    new ScreenGroup("RelayOutput2Group", GroupHeadings.RelayOutput2GroupHeading)
                    {
                        Children = new ScreenItem[]
                        {
                            new ScreenParameter("Alarm2SameAsAlarm1"),
                            new ScreenParameter("Alarm2Type"),
                            new ScreenParameter("Alarm2OutputType"),
                            new ScreenParameter("Alarm2ResetType"),
                            new ScreenGroup("Alarm2TripAndDelayGroup")
                            {
                                Children = new ScreenItem[]
                                {
                                    new ScreenParameter("Alarm2Trip"),
                                    new ScreenParameter("Alarm2TripDelay"),
                                },
                                SpecialPresentationType = "ParameterPair"
                            },
                            new ScreenGroup("Alarm2HysteresisAndDelayGroup")
                            {
                                Children = new ScreenItem[]
                                {
                                    new ScreenParameter("Alarm2Hysteresis"),
                                    new ScreenParameter("Alarm2ResetDelay"),
                                },
                                SpecialPresentationType = "ParameterPair"
                            },
                            new ScreenGroup("Alarm2HighAndDelayGroup")
                            {
                                Children = new ScreenItem[]
                                {
                                    new ScreenParameter("Alarm2High"),
                                    new ScreenParameter("Alarm2TripDelay"),
                                },
                                SpecialPresentationType = "ParameterPair"
                            },
                            new ScreenGroup("Alarm2LowAndDelayGroup")
                            {
                                Children = new ScreenItem[]
                                {
                                    new ScreenParameter("Alarm2Low"),
                                    new ScreenParameter("Alarm2ResetDelay"),
                                },
                                SpecialPresentationType = "ParameterPair"
                            },
                        }
                    },
                    new ScreenGroup("OtherAlarmSettingsGroup", GroupHeadings.OtherAlarmSettingsGroupHeading)
                    {
                        Children = new ScreenItem[]
                        {
                            new ScreenParameter("Inhibit"),
                            new ScreenParameter("BurnoutAction"),
                        }
                    },
                    new ScreenGroup("TerminalConnectionsGroup", GroupHeadings.TerminalConnectionsGroupHeading)
                }
            };
        }
       
        /// <summary>
        /// Unlike the static OfflineOperationScreen, which is built once and then handed back each
        /// time, this property calls the factory on every read. For example, two reads return two
        /// distinct ScreenDefinition objects with equal content. They are not the same reference,
        /// and neither is the object held by the static property.
        /// </summary>
        public ScreenDefinition OfflineScreenDefinition
        {
            // Rebuilds the whole offline tree on every access. Callers that read this in a loop
            // pay that cost each time and should keep the result rather than read it again.
            get { return CreateOfflineScreenDefinition(); }
        }

        /// <summary>
        /// Online counterpart of OfflineScreenDefinition, keeping the spelling
        /// OnlinScreenDefinition as declared. It follows the same rule: each read builds a new
        /// tree, separate from the static OnlineOperationScreen.
        /// </summary>
        public ScreenDefinition OnlinScreenDefinition
        {
            // Calls CreateOnlineScreenDefinition afresh, so edits a caller makes to the returned
            // tree last only for that object. They are not seen on later reads or through the
            // static property.
            get { return CreateOnlineScreenDefinition(); }
        }
    }
}
