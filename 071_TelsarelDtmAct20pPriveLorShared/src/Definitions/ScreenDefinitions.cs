/*
 * Builds the device's parameter screen layout as a tree of ScreenGroup and ScreenParameter items
 * and hands it out in two ways. Two private factory methods each assemble a new ScreenDefinition
 * with four top-level groups: device identification, input signal, analog output and process
 * alarm. Their nested groups pair two parameters, or two arrays, through SpecialPresentationType.
 * The static properties return one tree per mode, built once when the type is initialized and then
 * shared by every caller. The IScreenDefinitions properties instead call the factories on every
 * read, so each caller gets its own new tree; as shown, the offline and online builders list the
 * same items in the same order.
 */
using System;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Gui.PresentationModel;
using Telsarel.Dtm.Act20pPriveLor.Shared.Resources;

namespace Telsarel.Dtm.Act20pPriveLor.Shared.Definitions
{
    /// <summary>
    /// An instance holds no state of its own, since every field is static, so any number of
    /// instances return equivalent results through the interface properties.
    /// </summary>
    public class ScreenDefinitions : IScreenDefinitions
    {
        #region implement ScreenDefinition

        /// <summary>
        /// Built by CreateOfflineScreenDefinition during type initialization and never replaced.
        /// Static field initializers run in textual order, but neither factory reads the other
        /// field, so the order of these two lines does not matter. If building throws, for example
        /// while reading a GroupHeadings resource, the runtime reports it as a
        /// TypeInitializationException on first use of the class.
        /// </summary>
        private static readonly ScreenDefinition ScreenDefinitionOffline = CreateOfflineScreenDefinition();
        /// <summary>
        /// Online counterpart of the field above, with the same lifetime and failure behaviour. It
        /// holds a tree separate from the offline one even though the contents match, so changing
        /// one never shows up in the other.
        /// </summary>
        private static readonly ScreenDefinition ScreenDefinitionOnline = CreateOnlineScreenDefinition();

        /// <summary>
        /// Returns the cached offline tree, the same object on every call. ScreenDefinition has a
        /// settable Children, so a caller that replaces or edits items here changes the layout seen
        /// by every later caller. Code that needs a private copy should go through
        /// OfflineScreenDefinition instead.
        /// </summary>
        public static ScreenDefinition OfflineParameterizeScreen
        {
            get
            {
                // No lazy creation or locking is needed because the runtime finishes the static
                // initializers before this getter can run.
                return ScreenDefinitionOffline;
            }
        }

        /// <summary>
        /// Applies the same sharing rule as OfflineParameterizeScreen to the online tree: one
        /// instance, reused across calls and across all callers.
        /// </summary>
        public static ScreenDefinition OnlineParameterizeScreen
        {
            get
            {
                // Returns the field set by CreateOnlineScreenDefinition at type initialization.
                // The field is readonly, so this getter yields the same reference for the life of
                // the program.
                return ScreenDefinitionOnline;
            }
        }

        /// <summary>
        /// Assembles a new offline tree on each call and keeps no reference to it. Top-level groups
        /// take an identifier and a localized heading from GroupHeadings. Nested groups take only
        /// an identifier and set SpecialPresentationType: "ParameterPair" for groups of exactly two
        /// scalar parameters, and "ParameterPairTable" for the input and output arrays of the
        /// user-defined transfer function.
        /// </summary>
        private static ScreenDefinition CreateOfflineScreenDefinition()
        {    
            // The outer array is inferred as ScreenGroup[] because every top-level element is a
            // group. A bare ScreenParameter at this level would need an explicit ScreenItem[] like
            // the inner lists. Parameters are referenced only by string name, so a misspelled name
            // is not caught by the compiler.
            var screen = new ScreenDefinition
              {
                  Children = 
                      new []
                          {
                              new ScreenGroup(
                                  "DeviceIdentificationGroup", GroupHeadings.DeviceIdentificationGroupHeading)
                              {
                                  // This list is typed ScreenItem[] explicitly, like the other
                                  // top-level groups. The input, output and alarm lists mix
                                  // ScreenParameter and ScreenGroup entries, and C# infers an
                                  // implicit array's type only from its element types, so those
                                  // lists would not compile with new [] unless one type derived
                                  // from the other. Items stay in the order written.
                                  Children = new ScreenItem[]
                                      {
                                          new ScreenParameter("DeviceTag"),
                                          new ScreenParameter("OrderNumber"),
                                          new ScreenParameter("UnitType"),
                                          new ScreenParameter("SerialNumber"),
                                          new ScreenParameter("HardwareRevision"),
                                          new ScreenParameter("SoftwareRevision"),
                                          new ScreenParameter("UserReference"),
                                          new ScreenParameter("Initials"),
                                          new ScreenParameter("ConfiguredBy"),
                                          new ScreenParameter("LastConfigDate")
                                      }
                              },

                              
                              new ScreenGroup(
                                  "Input Signal", GroupHeadings.InputSignalGroupHeading)
                              {
                                  Children = new ScreenItem[]
                                      {
                                          new ScreenParameter("SensorType"),
                                          new ScreenParameter("CJCTemperatureUnit"),
                                          new ScreenParameter("ThreeWireSensing"),
                                          new ScreenParameter("InputCalibrationSource"),
                                          new ScreenGroup(
                                              "InputHighAndLowValueGroup")
                                              {
                                                  Children = new []
                                                      {
                                                          new ScreenParameter("InputHigh"),
                                                          new ScreenParameter("InputLow")
                                                      },
                                                      SpecialPresentationType = "ParameterPair"
                                              },
                                          new ScreenGroup(
                                              "DampingFactorNumberOfSamplesGroup")
                                              {
                                                  Children = new []
                                                      {
                                                          new ScreenParameter("DampingFactor"),
                                                          new ScreenParameter("DecimationADC")
                                                      },
                                                      SpecialPresentationType = "ParameterPair"
                                              } 
                                      }
                              },
                              new ScreenGroup(
                                  "Analog Output", GroupHeadings.AnalogOutputGroupHeading)
                              {
                                  Children = new ScreenItem[]
                                      {
                                          new ScreenParameter("OutputCalibrationSource"),
                                          new ScreenGroup(
                                              "OutputHighAndLowValueGroup")
                                              {
                                                  Children = new []
                                                      {
                                                          new ScreenParameter("OutputHigh"),
                                                          new ScreenParameter("OutputLow")
                                                      },
                                                      SpecialPresentationType = "ParameterPair"
                                              } ,
                                          new ScreenGroup(
                                              "OutputHighAndLowClampValueGroup")
                                              {
                                                  Children = new []
                                                      {
                                                          new ScreenParameter("OutputHighClamp"),
                                                          new ScreenParameter("OutputLowClamp")
                                                      },
                                                      SpecialPresentationType = "ParameterPair"
                                              } ,
                                          new ScreenParameter("OutputAction"),
                                          new ScreenParameter("TransferFunction"),
                                          new ScreenGroup(
                                              "Transfer Function - User Defined Range")
                                              {
                                                  Children = new []
                                                      {
                                                          new ScreenParameter("UserDefinedTransferFunctionInputArray"),
                                                          new ScreenParameter("UserDefinedTransferFunctionOutputArray"),
                                                      },
                                                      SpecialPresentationType = "ParameterPairTable"
                                              },
                                          new ScreenParameter("BurnOutAction"),
                                      }
                              },
                              new ScreenGroup(
                                  "Process Alarm", GroupHeadings.ProcessAlarmGroupHeading)
                              {
                                  Children = new ScreenItem[]
                                      {
                                          new ScreenParameter("AlarmType"),
                                          new ScreenGroup(
                                              "AlarmTripLimitAndOnDelayGroup")
                                              {
                                                  Children = new []
                                                      {
                                                          new ScreenParameter("AlarmTrip"),
                                                          new ScreenParameter("AlarmTripDelay")
                                                      },
                                                      SpecialPresentationType = "ParameterPair"
                                              },
                                          new ScreenGroup(
                                              "AlarmHysteresisLimitAndOffDelayGroup")
                                              {
                                                  Children = new []
                                                      {
                                                          new ScreenParameter("AlarmHysteresis"),
                                                          new ScreenParameter("AlarmResetDelay")
                                                      },
                                                      SpecialPresentationType = "ParameterPair"
                                              },
                                          new ScreenGroup(
                                              "AlarmHighLimitAndOnDelayGroup")
                                              {
                                                  Children = new []
                                                      {
                                                          new ScreenParameter("AlarmHigh"),
                                                          new ScreenParameter("AlarmTripDelay")
                                                      },
                                                      SpecialPresentationType = "ParameterPair"
                                              } ,
                                          new ScreenGroup(
                                              "AlarmLowLimitAndOffDelayGroup")
                                              {
                                                  Children = new []
                                                      {
                                                          new ScreenParameter("AlarmLow"),
                                                          new ScreenParameter("AlarmResetDelay")
                                                      },
                                                      SpecialPresentationType = "ParameterPair"
                                              },
                                          new ScreenParameter("AlarmOutputType"),
                                          new ScreenParameter("AlarmBurnoutAction"),
                                      }
                              }
                      }
              };
            // The finished tree is returned without any checks, so duplicate or unknown parameter
            // names pass through unchanged. In the Process Alarm group, AlarmTripDelay appears in
            // two pairs, with AlarmTrip and with AlarmHigh. AlarmResetDelay likewise appears with
            // AlarmHysteresis and with AlarmLow.
            return screen;
        }

        /// <summary>
        /// Builds the online tree the same way as CreateOfflineScreenDefinition. As shown, the two
        /// produce identical groups, parameter names, order and presentation types. An item added
        /// to or removed from one mode must be repeated here if both screens are to stay alike.
        /// </summary>
        private static ScreenDefinition CreateOnlineScreenDefinition()
        {
            // Creates a new ScreenDefinition on each call, sharing no item objects with the
            // offline tree or with earlier online trees.
            var screen = new ScreenDefinition
            {
                Children = 
                    new []
                          {
                              new ScreenGroup(
                                  "DeviceIdentificationGroup", GroupHeadings.DeviceIdentificationGroupHeading)
                              {
                                  // Device identification comes first and the process alarm group
                                  // last; the sequence and the nested pair groups mirror the
                                  // offline builder one for one.
                                  Children = new ScreenItem[]
                                      {
                                          new ScreenParameter("DeviceTag"),
                                          new ScreenParameter("OrderNumber"),
                                          new ScreenParameter("UnitType"),
                                          new ScreenParameter("SerialNumber"),
                                          new ScreenParameter("HardwareRevision"),
                                          new ScreenParameter("SoftwareRevision"),
                                          new ScreenParameter("UserReference"),
                                          new ScreenParameter("Initials"),
                                          new ScreenParameter("ConfiguredBy"),
                                          new ScreenParameter("LastConfigDate")
                                      }
                              },

                              
                              new ScreenGroup(
                                  "Input Signal", GroupHeadings.InputSignalGroupHeading)
                              {
                                  Children = new ScreenItem[]
                                      {
                                          new ScreenParameter("SensorType"),
                                          new ScreenParameter("CJCTemperatureUnit"),
                                          new ScreenParameter("ThreeWireSensing"),
                                          new ScreenParameter("InputCalibrationSource"),
                                          new ScreenGroup(
                                              "InputHighAndLowValueGroup")
                                              {
                                                  Children = new []
                                                      {
                                                          new ScreenParameter("InputHigh"),
                                                          new ScreenParameter("InputLow")
                                                      },
                                                      SpecialPresentationType = "ParameterPair"
                                              },
                                          new ScreenGroup(
                                              "DampingFactorNumberOfSamplesGroup")
                                              {
                                                  Children = new []
                                                      {
                                                          new ScreenParameter("DampingFactor"),
                                                          new ScreenParameter("DecimationADC")
                                                      },
                                                      SpecialPresentationType = "ParameterPair"
                                              } 
                                      }
                              },
                              new ScreenGroup(
                                  "Analog Output", GroupHeadings.AnalogOutputGroupHeading)
                              {
                                  Children = new ScreenItem[]
                                      {
                                          new ScreenParameter("OutputCalibrationSource"),
                                          new ScreenGroup(
                                              "OutputHighAndLowValueGroup")
                                              {
                                                  Children = new []
                                                      {
                                                          new ScreenParameter("OutputHigh"),
                                                          new ScreenParameter("OutputLow")
                                                      },
                                                      SpecialPresentationType = "ParameterPair"
                                              } ,
                                          new ScreenGroup(
                                              "OutputHighAndLowClampValueGroup")
                                              {
                                                  Children = new []
                                                      {
                                                          new ScreenParameter("OutputHighClamp"),
                                                          new ScreenParameter("OutputLowClamp")
                                                      },
                                                      SpecialPresentationType = "ParameterPair"
                                              } , 
                                          new ScreenParameter("OutputAction"),
                                          new ScreenParameter("TransferFunction"),
                                          new ScreenGroup(
                                              "Transfer Function - User Defined Range")
                                              {
                                                  Children = new []
                                                      {
                                                          new ScreenParameter("UserDefinedTransferFunctionInputArray"),
                                                          new ScreenParameter("UserDefinedTransferFunctionOutputArray"),
                                                      },
                                                      SpecialPresentationType = "ParameterPairTable"
                                              },
                                          new ScreenParameter("BurnOutAction"),
                                      }
                              },
                              new ScreenGroup(
                                  "Process Alarm", GroupHeadings.ProcessAlarmGroupHeading)
                              {
                                  Children = new ScreenItem[]
                                      {
                                          new ScreenParameter("AlarmType"),
                                          new ScreenGroup(
                                              "AlarmTripLimitAndOnDelayGroup")
                                              {
                                                  Children = new []
                                                      {
                                                          new ScreenParameter("AlarmTrip"),
                                                          new ScreenParameter("AlarmTripDelay")
                                                      },
                                                      SpecialPresentationType = "ParameterPair"
                                              },
                                          new ScreenGroup(
                                              "AlarmHysteresisLimitAndOffDelayGroup")
                                              {
                                                  Children = new []
                                                      {
                                                          new ScreenParameter("AlarmHysteresis"),
                                                          new ScreenParameter("AlarmResetDelay")
                                                      },
                                                      SpecialPresentationType = "ParameterPair"
                                              },
                                          new ScreenGroup(
                                              "AlarmHighLimitAndOnDelayGroup")
                                              {
                                                  Children = new []
                                                      {
                                                          new ScreenParameter("AlarmHigh"),
                                                          new ScreenParameter("AlarmTripDelay")
                                                      },
                                                      SpecialPresentationType = "ParameterPair"
                                              } ,
                                          new ScreenGroup(
                                              "AlarmLowLimitAndOffDelayGroup")
                                              {
                                                  Children = new []
                                                      {
                                                          new ScreenParameter("AlarmLow"),
                                                          new ScreenParameter("AlarmResetDelay")
                                                      },
                                                      SpecialPresentationType = "ParameterPair"
                                              },
                                          new ScreenParameter("AlarmOutputType"),
                                          new ScreenParameter("AlarmBurnoutAction"),
                                      }
                              }
                      }
            };
            // The result goes either to the static field initializer, which caches it, or to
            // OnlinScreenDefinition, which hands it straight to the caller.
            return screen;
        }

        #endregion

        #region IScreenDefinitions Members

        /// <summary>
        /// This interface property builds a new offline tree on every read rather than returning
        /// the cached static one. Repeated reads therefore give distinct objects, and each caller
        /// may edit its copy without affecting others. The cost is a full rebuild of the tree,
        /// including lookups of the four group headings, on each access.
        /// </summary>
        public ScreenDefinition OfflineScreenDefinition
        {
            // Reading this property twice builds two trees, so a caller that reads it in a loop
            // pays for a rebuild each time.
            get { return CreateOfflineScreenDefinition(); }
        }

        /// <summary>
        /// Interface counterpart for the online mode, named as the interface declares it. Like
        /// OfflineScreenDefinition, it calls the factory on each read and never touches
        /// ScreenDefinitionOnline.
        /// </summary>
        public ScreenDefinition OnlinScreenDefinition
        {
            // Two reads return trees that match in content but are different objects, so a
            // reference comparison between them is false.
            get { return CreateOnlineScreenDefinition(); }
        }

        #endregion
    }
}
