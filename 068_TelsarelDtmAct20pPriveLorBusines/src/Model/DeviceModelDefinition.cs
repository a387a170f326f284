/*
 * Builds the fixed description of one device model: its parameters, the dependencies that
 * recompute a property of one parameter when others change, the validation rules, and the
 * functions it offers. The constructor starts from the shared set in ParameterModel and appends an
 * order-number text and two 101-point float arrays for a user-defined transfer function. It also
 * adds two dependencies that show those arrays only while TransferFunction equals UserDefined. All
 * four public collections are filled once in the constructor and have private setters. Most
 * callbacks come from the two injected facades; the visibility callback is an instance method
 * here.
 */
namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Model
{
    using Fdt;
    using static Fdt.UserInfo;
    using SydaRio.DtmManager.Parameter.Dependencies;
    using SydaRio.DtmManager.Parameter.Model.Parameters;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    using SydaRio.DtmManager.Parameter.Types.Core;
    using Shared.Definitions;
    using Shared.Definitions.Enumerations;
    using Shared.Resources;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Telsarel.Dtm.Common.BusinessLogic;
    using Telsarel.Dtm.Common.BusinessLogic.Model;
    using Telsarel.Dtm.Common.Resources;

    /// <summary>This class contains device model definition.</summary>
    internal class DeviceModelDefinition : IDeviceModelDefinition
    {
        /// <summary>Initializes a new instance of the <see cref="DeviceModelDefinition"/> class.</summary>
        /// <param name="dependencyImplementationFacade">The dependency implementation facade.</param>
        /// <param name="validationImplementationFacade">The validation implementation facade.</param>
        public DeviceModelDefinition(
            IDependencyImplementationFacade dependencyImplementationFacade,
            IValidationImplementationFacade validationImplementationFacade)
        {
            // ToList copies the definitions returned by ParameterModel.CreateParameters into a
            // mutable list so that AddRange can append to it. The result keeps the shared
            // parameters first, in their original order, followed by the three definitions below.
            // The base parameters must already include "TransferFunction", "SensorType",
            // "InputHigh" and the other ids used by the dependency and validation tables. Those
            // tables refer to parameters only by id strings, so the link to a parameter is never
            // checked at compile time.
            var parameters = ParameterModel.CreateParameters().ToList();
            // Three parameters are appended: a non-editable order-number string and two editable
            // float arrays. Each array defaults to 101 copies of the same constant. Each array
            // parameter calls Enumerable.Repeat and ToArray on its own, so the two default arrays
            // are separate instances of equal length. That equal length matters because
            // Update_TransferFunctionOrder reads output[i] for every index of input. Both arrays
            // are also targets of the visibility dependencies and validation rules below, and each
            // is matched by its exact id string.
            parameters.AddRange(
                new ParameterDefinition[]
                    {
                        new ValueParameterDefinition<string>
                            {
                                // The order number is marked not Editable, not Readable and not
                                // Writable, so its only value is the DefaultValue set here. That
                                // value comes from string.Format with a resource pattern and two
                                // literal codes as arguments {0} and {1}. If the pattern holds
                                // fewer placeholders, the extra argument is ignored. If the
                                // pattern refers to {2} or higher, string.Format throws a
                                // FormatException and construction of the whole model fails. The
                                // parameter is available offline and not dynamic.
                                Id = "OrderNumber",
                                Label = InstructionAndOtherMessages.OrderNumber_Label,
                                Description = InstructionAndOtherMessages.OrderNumber_Description,
                                Unit = string.Empty,
                                Editable = false,
                                Readable = false,
                                Writable = false,
                                IsAvailableOffline = true,
                                IsDynamic = false,
                                DefaultValue =
                                    string.Format(
                                        InstructionAndOtherMessages.DeviceOrderNumber_Value,
                                        "1453210000",
                                        "2456850000")
                            },
                        new ValueParameterDefinition<float[]>
                            {
                                Id = "UserDefinedTransferFunctionInputArray",
                                Label = InstructionAndOtherMessages.TransferFunctionUserDefinedInLabel,
                                Description = InstructionAndOtherMessages.TransferFunctionUserDefinedInDescription,
                                Unit = string.Empty,
                                Editable = true,
                                Readable = true,
                                Writable = true,
                                IsAvailableOffline = true,
                                IsDynamic = false,
                                DefaultValue = Enumerable.Repeat(61166f, 101).ToArray()
                            },
                        new ValueParameterDefinition<float[]>
                            {
                                Id = "UserDefinedTransferFunctionOutputArray",
                                Label = InstructionAndOtherMessages.TransferFunctionUserDefinedOutLabel,
                                Description = InstructionAndOtherMessages.TransferFunctionUserDefinedOutDescription,
                                Unit = string.Empty,
                                Editable = true,
                                Readable = true,
                                Writable = true,
                                IsAvailableOffline = true,
                                IsDynamic = false,
                                DefaultValue = Enumerable.Repeat(61166f, 101).ToArray()
                            }
                    });
            // The list is stored as IEnumerable, and the property is set only here. Callers
            // therefore see this same List instance, holding the base parameters followed by the
            // three extras.
            this.Parameters = parameters;

            // CreateDependencies returns an array, which cannot grow, so it is copied into a List
            // before the transfer-function entries are appended. The facade's method groups are
            // bound to delegates inside that call. A null dependencyImplementationFacade therefore
            // makes construction fail at this point, before the validation facade is used. All
            // dependencies from CreateDependencies share one ChangeInfo object as State, while
            // each of the two added below gets its own new ChangeInfo.
            var dependencies = CreateDependencies(dependencyImplementationFacade).ToList();
            // Both added dependencies watch only "TransferFunction" and target the Visible
            // property. They apply offline and online. Their Action is this instance's
            // five-argument Update_TransferFunctionVisible; C# picks that overload because it is
            // the only one matching the delegate signature. The delegate captures this object, so
            // because the method is virtual, a subclass override is the code that runs. No
            // dependency in this class binds Update_TransferFunctionOrder.
            dependencies.AddRange(
                new[]
                    {
                        new Dependency
                            {
                                // When TransferFunction changes, the callback sets Visible on this
                                // array. For example, switching TransferFunction to UserDefined
                                // makes the input array visible, and switching to any other value
                                // hides it. The output-array entry that follows is identical
                                // except for its target id, so the two arrays always share the
                                // same visibility.
                                TargetParameterId = "UserDefinedTransferFunctionInputArray",
                                TargetPropertyId = ParameterProperty.Visible,
                                IsOfflineDependency = true,
                                IsOnlineDependency = true,
                                SourceParameterIds = new[] { "TransferFunction" },
                                State = new ChangeInfo(),
                                Action = this.Update_TransferFunctionVisible
                            },
                        new Dependency
                            {
                                TargetParameterId = "UserDefinedTransferFunctionOutputArray",
                                TargetPropertyId = ParameterProperty.Visible,
                                IsOfflineDependency = true,
                                IsOnlineDependency = true,
                                SourceParameterIds = new[] { "TransferFunction" },
                                State = new ChangeInfo(),
                                Action = this.Update_TransferFunctionVisible
                            }
                    });
            // Like Parameters, this property is assigned only here and exposes the List itself. It
            // holds the facade dependencies first, then the two visibility entries.
            this.Dependencies = dependencies;

            // The function table has no dependency on either facade. It is built last among the
            // non-validation items, only because the constructor orders it that way; its contents
            // do not depend on the steps before it.
            this.Functions = CreateFunctionsDefinition();
            // The validation rules bind the facade's methods as delegates while the array is
            // built. A null validationImplementationFacade therefore stops construction here,
            // after parameters and dependencies are already set. The facade is used only for these
            // bindings and is not stored in a field, so the rules keep it alive only through their
            // delegates.
            this.ValidationRules = CreateValidationRules(validationImplementationFacade);
        }

        /// <summary>Gets the parameters.</summary>
        /// <value>The parameters.</value>
        public IEnumerable<ParameterDefinition> Parameters { get; private set; }

        /// <summary>Gets the dependencies.</summary>
        /// <value>The dependencies.</value>
        public IEnumerable<Dependency> Dependencies { get; private set; }

        /// <summary>Gets the functions.</summary>
        /// <value>The functions.</value>
        public IEnumerable<FunctionItemInfo> Functions { get; private set; }

        /// <summary>Gets the validation rules.</summary>
        /// <value>The validation rules.</value>
        public IEnumerable<ValidationRule> ValidationRules { get; private set; }

        /// <summary>Creates the validation rules.</summary>
        /// <param name="validationImplementationFacade">The validation implementation facade.</param>
        /// <returns>The created validation rules.</returns>
        private static IEnumerable<ValidationRule> CreateValidationRules(
            IValidationImplementationFacade validationImplementationFacade)
        {
            // There are eighteen rules, and each applies both offline and online. For each rule,
            // the first source is the value of the target parameter itself. The remaining sources
            // are other values the check takes into account. For example, the InputLow rule also
            // lists InputHigh, SensorType and CJCTemperatureUnit, while the InputHigh rule does
            // not list InputLow. The low-side rules for output, clamp and alarm likewise each list
            // their high counterpart. Not every rule is named after its target: DecimationADC is
            // checked by ValidateNumberOfSamples, and DeviceTag by ValidateDeviceIdTag.
            return new[]
                       {
                           new ValidationRule
                               {
                                   // The DeviceTag rule depends on its own value only. Adding a
                                   // source parameter to a rule means appending another
                                   // CreateValueProperty id to its array. An id that matches no
                                   // parameter is not caught here, because ids are plain strings.
                                   TargetParameterId = "DeviceTag",
                                   IsOfflineRule = true,
                                   IsOnlineRule = true,
                                   SourceParameterProperties =
                                       new[] { ParameterProperties.CreateValueProperty("DeviceTag") },
                                   Action = validationImplementationFacade.ValidateDeviceIdTag
                               },
                           new ValidationRule
                               {
                                   TargetParameterId = "UserReference",
                                   IsOfflineRule = true,
                                   IsOnlineRule = true,
                                   SourceParameterProperties =
                                       new[] { ParameterProperties.CreateValueProperty("UserReference") },
                                   Action = validationImplementationFacade.ValidateUserReference
                               },
                           new ValidationRule
                               {
                                   TargetParameterId = "InputHigh",
                                   IsOfflineRule = true,
                                   IsOnlineRule = true,
                                   SourceParameterProperties =
                                       new[]
                                           {
                                               ParameterProperties.CreateValueProperty("InputHigh"),
                                               ParameterProperties.CreateValueProperty("SensorType"),
                                               ParameterProperties.CreateValueProperty("CJCTemperatureUnit")
                                           },
                                   Action = validationImplementationFacade.ValidateInputHigh
                               },
                           new ValidationRule
                               {
                                   TargetParameterId = "InputLow",
                                   IsOfflineRule = true,
                                   IsOnlineRule = true,
                                   SourceParameterProperties =
                                       new[]
                                           {
                                               ParameterProperties.CreateValueProperty("InputLow"),
                                               ParameterProperties.CreateValueProperty("InputHigh"),
                                               ParameterProperties.CreateValueProperty("SensorType"),
                                               ParameterProperties.CreateValueProperty("CJCTemperatureUnit")
                                           },
                                   Action = validationImplementationFacade.ValidateInputLow
                               },
                           new ValidationRule
                               {
                                   TargetParameterId = "DampingFactor",
                                   IsOfflineRule = true,
                                   IsOnlineRule = true,
                                   SourceParameterProperties =
                                       new[] { ParameterProperties.CreateValueProperty("DampingFactor") },
                                   Action = validationImplementationFacade.ValidateDampingFactor
                               },
                           new ValidationRule
                               {
                                   TargetParameterId = "DecimationADC",
                                   IsOfflineRule = true,
                                   IsOnlineRule = true,
                                   SourceParameterProperties =
                                       new[] { ParameterProperties.CreateValueProperty("DecimationADC") },
                                   Action = validationImplementationFacade.ValidateNumberOfSamples
                               },
                           new ValidationRule
                               {
                                   TargetParameterId = "OutputHigh",
                                   IsOfflineRule = true,
                                   IsOnlineRule = true,
                                   SourceParameterProperties =
                                       new[] { ParameterProperties.CreateValueProperty("OutputHigh") },
                                   Action = validationImplementationFacade.ValidateOutputHigh
                               },
                           new ValidationRule
                               {
                                   TargetParameterId = "OutputLow",
                                   IsOfflineRule = true,
                                   IsOnlineRule = true,
                                   SourceParameterProperties =
                                       new[]
                                           {
                                               ParameterProperties.CreateValueProperty("OutputLow"),
                                               ParameterProperties.CreateValueProperty("OutputHigh")
                                           },
                                   Action = validationImplementationFacade.ValidateOutputLow
                               },
                           new ValidationRule
                               {
                                   TargetParameterId = "OutputHighClamp",
                                   IsOfflineRule = true,
                                   IsOnlineRule = true,
                                   SourceParameterProperties =
                                       new[] { ParameterProperties.CreateValueProperty("OutputHighClamp") },
                                   Action = validationImplementationFacade.ValidateOutputHighClamp
                               },
                           new ValidationRule
                               {
                                   TargetParameterId = "OutputLowClamp",
                                   IsOfflineRule = true,
                                   IsOnlineRule = true,
                                   SourceParameterProperties =
                                       new[]
                                           {
                                               ParameterProperties.CreateValueProperty("OutputLowClamp"),
                                               ParameterProperties.CreateValueProperty("OutputHighClamp")
                                           },
                                   Action = validationImplementationFacade.ValidateOutputLowClamp
                               },
                           new ValidationRule
                               {
                                   TargetParameterId = "AlarmTripDelay",
                                   IsOfflineRule = true,
                                   IsOnlineRule = true,
                                   SourceParameterProperties =
                                       new[] { ParameterProperties.CreateValueProperty("AlarmTripDelay") },
                                   Action = validationImplementationFacade.ValidateAlarmTripDelay
                               },
                           new ValidationRule
                               {
                                   TargetParameterId = "AlarmResetDelay",
                                   IsOfflineRule = true,
                                   IsOnlineRule = true,
                                   SourceParameterProperties =
                                       new[] { ParameterProperties.CreateValueProperty("AlarmResetDelay") },
                                   Action = validationImplementationFacade.ValidateAlarmResetDelay
                               },
                           new ValidationRule
                               {
                                   TargetParameterId = "AlarmTrip",
                                   IsOfflineRule = true,
                                   IsOnlineRule = true,
                                   SourceParameterProperties =
                                       new[]
                                           {
                                               ParameterProperties.CreateValueProperty("AlarmTrip"),
                                               ParameterProperties.CreateValueProperty("InputHigh"),
                                               ParameterProperties.CreateValueProperty("InputLow"),
                                               ParameterProperties.CreateValueProperty("AlarmType"),
                                               ParameterProperties.CreateValueProperty("SensorType"),
                                               ParameterProperties.CreateValueProperty("CJCTemperatureUnit")
                                           },
                                   Action = validationImplementationFacade.ValidateAlarmTrip
                               },
                           new ValidationRule
                               {
                                   TargetParameterId = "AlarmHysteresis",
                                   IsOfflineRule = true,
                                   IsOnlineRule = true,
                                   SourceParameterProperties =
                                       new[]
                                           {
                                               ParameterProperties.CreateValueProperty("AlarmHysteresis"),
                                               ParameterProperties.CreateValueProperty("InputHigh"),
                                               ParameterProperties.CreateValueProperty("InputLow"),
                                               ParameterProperties.CreateValueProperty("AlarmTrip"),
                                               ParameterProperties.CreateValueProperty("AlarmType"),
                                               ParameterProperties.CreateValueProperty("SensorType"),
                                               ParameterProperties.CreateValueProperty("CJCTemperatureUnit")
                                           },
                                   Action = validationImplementationFacade.ValidateAlarmHysteresis
                               },
                           new ValidationRule
                               {
                                   TargetParameterId = "AlarmHigh",
                                   IsOfflineRule = true,
                                   IsOnlineRule = true,
                                   SourceParameterProperties =
                                       new[]
                                           {
                                               ParameterProperties.CreateValueProperty("AlarmHigh"),
                                               ParameterProperties.CreateValueProperty("AlarmType"),
                                               ParameterProperties.CreateValueProperty("SensorType"),
                                               ParameterProperties.CreateValueProperty("CJCTemperatureUnit")
                                           },
                                   Action = validationImplementationFacade.ValidateAlarmHigh
                               },
                           new ValidationRule
                               {
                                   TargetParameterId = "AlarmLow",
                                   IsOfflineRule = true,
                                   IsOnlineRule = true,
                                   SourceParameterProperties =
                                       new[]
                                           {
                                               ParameterProperties.CreateValueProperty("AlarmLow"),
                                               ParameterProperties.CreateValueProperty("AlarmHigh"),
                                               ParameterProperties.CreateValueProperty("InputHigh"),
                                               ParameterProperties.CreateValueProperty("InputLow"),
                                               ParameterProperties.CreateValueProperty("AlarmType"),
                                               ParameterProperties.CreateValueProperty("SensorType"),
                                               ParameterProperties.CreateValueProperty("CJCTemperatureUnit")
                                           },
                                   Action = validationImplementationFacade.ValidateAlarmLow
                               },
                           new ValidationRule
                               {
                                   TargetParameterId = "UserDefinedTransferFunctionInputArray",
                                   IsOfflineRule = true,
                                   IsOnlineRule = true,
                                   SourceParameterProperties =
                                       new[]
                                           {
                                               ParameterProperties.CreateValueProperty("UserDefinedTransferFunctionInputArray"),
                                               ParameterProperties.CreateValueProperty("TransferFunction")
                                           },
                                   Action = validationImplementationFacade.ValidateUserDefinedTransferFunctionInputArray
                               },
                           new ValidationRule
                               {
                                   TargetParameterId = "UserDefinedTransferFunctionOutputArray",
                                   IsOfflineRule = true,
                                   IsOnlineRule = true,
                                   SourceParameterProperties =
                                       new[]
                                           {
                                               ParameterProperties.CreateValueProperty("UserDefinedTransferFunctionOutputArray"),
                                               ParameterProperties.CreateValueProperty("TransferFunction")
                                           },
                                   Action = validationImplementationFacade.ValidateUserDefinedTransferFunctionOutputArray
                               }
                       };
        }

        /// <summary>
        /// Creates the functions definition.
        /// if ui label texts are to long you could manipulate the dtm basic resources corresponding to other languages
        /// </summary>
        /// <returns>The created functions.</returns>
        private static IEnumerable<FunctionItemInfo> CreateFunctionsDefinition()
        {
            // The seven functions split by connection state. Offline parameterization is available
            // only offline, and the other six are available only online. Simulation, advanced
            // calibration and the restore-factory-calibration command set UserLevel to
            // MaintenanceLevel; the other four leave UserLevel at its default.
            return new[]
                       {
                           new FunctionItemInfo
                               {
                                   // Six entries use a StandardFunctions id and an ApplicationId.
                                   // The restore-factory-calibration entry is the exception: it
                                   // takes its FunctionId from the DeviceCommands enum cast to
                                   // int, sets IsCommandFunction, and has no ApplicationId. A new
                                   // entry of that kind needs an int id that does not collide with
                                   // the StandardFunctions values.
                                   FunctionId = StandardFunctions.Configuration,
                                   ApplicationId = Fdt.ApplicationId.ConfigurationFunction,
                                   AvailableOffline = true,
                                   AvailableOnline = false,
                                   Label = UserInterfaceLabels.DtmFunction_OfflineParameterize_Label
                               },
                           new FunctionItemInfo
                               {
                                   FunctionId = StandardFunctions.OnlineParameterization,
                                   ApplicationId = Fdt.ApplicationId.OnlineConfigurationFunction,
                                   AvailableOffline = false,
                                   AvailableOnline = true,
                                   Label = UserInterfaceLabels.DtmFunction_OnlineParameterize_Label
                               },
                           new FunctionItemInfo
                               {
                                   FunctionId = StandardFunctions.Simulation,
                                   ApplicationId = Fdt.ApplicationId.SimulationFunction,
                                   AvailableOffline = false,
                                   AvailableOnline = true,
                                   Label = UserInterfaceLabels.DtmFunction_Simulation_Label,
                                   UserLevel = UserLevel.MaintenanceLevel
                               },
                           new FunctionItemInfo
                               {
                                   FunctionId = StandardFunctions.CalibrationForAdvancedUsers,
                                   ApplicationId = Fdt.ApplicationId.CalibrationFunction,
                                   AvailableOffline = false,
                                   AvailableOnline = true,
                                   Label = CalibrationUiText.CalibrationMessageBoxCaption,
                                   UserLevel = UserLevel.MaintenanceLevel
                               },
                           new FunctionItemInfo
                               {
                                   FunctionId = (int)DeviceCommands.Calibration_Restore_Factory_Calibration,
                                   AvailableOffline = false,
                                   AvailableOnline = true,
                                   Label = CalibrationUiText.ResetFactoryCalibrationMessageBoxCaption,
                                   IsCommandFunction = true,
                                   UserLevel = UserLevel.MaintenanceLevel
                               },
                           new FunctionItemInfo
                               {
                                   FunctionId = StandardFunctions.ProcessObservation,
                                   ApplicationId = Fdt.ApplicationId.MonitoringFunction,
                                   AvailableOffline = false,
                                   AvailableOnline = true,
                                   Label = UserInterfaceLabels.DtmFunction_Observe_Label
                               },
                           new FunctionItemInfo
                               {
                                   FunctionId = StandardFunctions.CompareOnline,
                                   ApplicationId = Fdt.ApplicationId.OnlineComparisonFunction,
                                   AvailableOffline = false,
                                   AvailableOnline = true,
                                   Label = UserInterfaceLabels.DtmFunction_CompareOnline_Label
                               }
                       };
        }

        /// <summary>Updates the visibility of the user defined transfer function parameters.</summary>
        /// <param name="propertychangedinfo">The propertychangedinfo.</param>
        /// <param name="referencingparameters">The referencing parameters.</param>
        /// <param name="targetparameter">The target parameter.</param>
        /// <param name="targetpropertyid">The targetpropertyid.</param>
        /// <param name="state">The state.</param>
        public virtual void Update_TransferFunctionVisible(
            PropertyChangedInfo propertychangedinfo,
            IList<ParameterCore> referencingparameters,
            ParameterCore targetparameter,
            ushort targetpropertyid,
            object state)
        {
            // The TransferFunction value is read as an int and cast to the enum, and C# performs
            // that cast for any int without a range check. An int that names no enum member simply
            // compares unequal to UserDefined. For example, 0 or 99 would hide the arrays unless
            // one of them is the value of UserDefined. The cast result is passed to the
            // one-argument overload, which does the actual comparison.
            var result = this.Update_TransferFunctionVisible(
                (TransferFunction)referencingparameters.GetParameterValue<int>("TransferFunction"));
            // The one-argument overload returns a plain bool, which becomes a Result<bool> through
            // conversion. If the result carries no value, neither Visible nor Foreground is
            // touched and the target keeps its previous state.
            if (result.ContainsValue)
            {
                // The Visible property follows the comparison. TransferFunction equal to
                // UserDefined gives true and shows the array; any other selection gives false and
                // hides it.
                targetparameter.SetProperty(ParameterProperty.Visible, result.Value);

                // Restore default gray color
                if (targetparameter.HasProperty(ParameterProperty.Foreground))
                {
                    // HasProperty is checked first, so only targets that define a Foreground
                    // property get it reset to false. Targets without that property are left as
                    // they are. The reset happens only when Visible was also written, because it
                    // sits inside the ContainsValue branch.
                    targetparameter.SetProperty(ParameterProperty.Foreground, false);
                }
            }
        }

        /// <summary>Updates the order.</summary>
        /// <param name="propertychangedinfo">The propertychangedinfo.</param>
        /// <param name="referencingparameters">The referencing parameters.</param>
        /// <param name="targetparameter">The target parameter.</param>
        /// <param name="targetpropertyid">The targetpropertyid.</param>
        /// <param name="state">The state.</param>
        public virtual void Update_TransferFunctionOrder(
            PropertyChangedInfo propertychangedinfo,
            IList<ParameterCore> referencingparameters,
            ParameterCore targetparameter,
            ushort targetpropertyid,
            object state)
        {
            // Both arrays are read from the referencing parameters and passed to the two-argument
            // overload in the order input, then output. That overload reads output[i] for every
            // index of input, so the output array needs at least as many elements as the input
            // array. The 101-element defaults meet that requirement.
            var result = this.Update_TransferFunctionOrder(
                referencingparameters.GetParameterValue<float[]>("UserDefinedTransferFunctionInputArray"),
                referencingparameters.GetParameterValue<float[]>("UserDefinedTransferFunctionOutputArray"));
            // As in the visibility callback, the target is changed only when the returned result
            // carries a value.
            if (result.ContainsValue)
            {
                // The two-argument overload returns true on every path that returns normally.
                // Whenever this line runs, it therefore sets the target's Visible property to
                // true.
                targetparameter.SetProperty(ParameterProperty.Visible, result.Value);

                // Restore default gray color
                if (targetparameter.HasProperty(ParameterProperty.Foreground))
                {
                    // The Foreground reset uses the same HasProperty guard as the visibility
                    // callback and is applied only alongside the Visible write.
                    targetparameter.SetProperty(ParameterProperty.Foreground, false);
                }
            }
        }

        /// <summary>Updates the visibility of the user defined transfer function parameters.</summary>
        /// <param name="transferFunction">The transfer function.</param>
        /// <returns>True if the user defined transfer function is selected.</returns>
        public Result<bool> Update_TransferFunctionVisible(TransferFunction transferFunction)
        {
            // The bool comparison becomes the Result<bool>. For example, an argument of
            // TransferFunction.UserDefined gives true, and every other value gives false.
            return transferFunction == TransferFunction.UserDefined;
        }

        /// <summary>Updates the order of the user defined transfer function points.</summary>
        /// <param name="input">The input.</param>
        /// <param name="output">The output.</param>
        /// <returns>Always true.</returns>
        public Result<bool> Update_TransferFunctionOrder(float[] input, float[] output)
        {
            // check for duplicates
            var duplicates = from v in input group v by v into g where g.Count() > 1 select g.Key;
            // The query groups the input values by themselves and keeps each key that occurs more
            // than once. Count() is what runs this deferred query. For example, input [1, 2, 2]
            // yields the single key 2, so Count() is 1 and the block is skipped. Input [1, 2, 3]
            // yields nothing, so the block runs. A null input makes the LINQ call throw
            // ArgumentNullException.
            if (duplicates.Count() == 0) // no error if no point were found
            {
                // order the points by input value
                input.Select((k, i) => new { k = k, v = output[i] }).ToDictionary(x => x.k, x => x.v).Keys.ToList().Sort();
                // The block pairs each input value with the output value at the same index and
                // keys a dictionary by input. For example, input [3, 1] with output [30, 10] gives
                // 3→30 and 1→10. The keys are then copied into a new list, which is sorted. The
                // duplicate check above keeps ToDictionary from meeting a repeated key. An output
                // array shorter than the input array throws IndexOutOfRangeException inside the
                // Select.
                return true;
            }

            // Input that contains duplicates also reaches a true result. For example, [1, 1] skips
            // the block and returns here.
            return true;
        }

        /// <summary>Creates the dependencies.</summary>
        /// <param name="dependencyImplementationFacade">The dependency implementation facade.</param>
        /// <returns>The created dependencies.</returns>
        private static IEnumerable<Dependency> CreateDependencies(
            IDependencyImplementationFacade dependencyImplementationFacade)
        {
            // A single ChangeInfo instance is created and passed as State to every dependency in
            // the array below. Whatever one facade callback reads from or writes to its state
            // object, all the others therefore see through the same reference.
            var changeInfo = new ChangeInfo();
            // There are thirty dependencies, grouped by target parameter. Within a group, each
            // entry drives one property (Unit, DisplayFormat, Visible or Value) from the listed
            // source ids. EngineeringUnit and InputValue apply online only; all the others apply
            // offline and online. Several Value entries include their own target among the
            // sources, such as InputLow from InputLow and SensorType. AlarmTrip, AlarmHigh,
            // AlarmLow and AlarmWindow each list one another among the sources of their Value
            // entries, so those four form a loop. Changes to one of them must be kept consistent
            // with the matching facade methods.
            return new[]
                       {
               // Parameter "EngineeringUnit"
                       new Dependency
                           {
                               // The engineering unit value is recomputed from SensorType and
                               // CJCTemperatureUnit, but only while online, because
                               // IsOfflineDependency is false. In offline mode, changing either
                               // source leaves EngineeringUnit untouched as far as this table is
                               // concerned. The InputValue Unit entry at the end of the array
                               // follows the same online-only pattern with the same two sources.
                               TargetParameterId = "EngineeringUnit",
                               TargetPropertyId = ParameterProperty.Value,
                               IsOfflineDependency = false,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "SensorType", "CJCTemperatureUnit" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_EngineeringUnit_Value
                           },
                               // Parameter "CJCTemperatureUnit"
                       new Dependency
                           {
                               TargetParameterId = "CJCTemperatureUnit",
                               TargetPropertyId = ParameterProperty.Visible,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "SensorType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_CJCTemperatureUnit_Visible
                           },

                               // Parameter "ThreeWireSensing"
                               new Dependency
                           {
                               TargetParameterId = "ThreeWireSensing",
                               TargetPropertyId = ParameterProperty.Visible,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "SensorType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_ThreeWireSensing_Visible
                           },

                               // Parameter "InputLow"
                               new Dependency
                           {
                               TargetParameterId = "InputLow",
                               TargetPropertyId = ParameterProperty.Unit,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "SensorType", "CJCTemperatureUnit" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_InputLow_Unit
                           },
                       new Dependency
                           {
                               TargetParameterId = "InputLow",
                               TargetPropertyId = ParameterProperty.DisplayFormat,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "SensorType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_InputLow_DisplayFormat
                           },
                       new Dependency
                           {
                               TargetParameterId = "InputLow",
                               TargetPropertyId = ParameterProperty.Value,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "InputLow", "SensorType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_InputLow_Value
                           },
                               // Parameter "InputHigh"
                               new Dependency
                           {
                               TargetParameterId = "InputHigh",
                               TargetPropertyId = ParameterProperty.Unit,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "SensorType", "CJCTemperatureUnit" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_InputHigh_Unit
                           },
                       new Dependency
                           {
                               TargetParameterId = "InputHigh",
                               TargetPropertyId = ParameterProperty.DisplayFormat,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "SensorType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_InputHigh_DisplayFormat
                           },
                       new Dependency
                           {
                               TargetParameterId = "InputHigh",
                               TargetPropertyId = ParameterProperty.Value,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "InputHigh", "SensorType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_InputHigh_Value
                           },
                               // Parameter "BurnOutAction"
                               new Dependency
                           {
                               TargetParameterId = "BurnOutAction",
                               TargetPropertyId = ParameterProperty.Visible,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "SensorType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_BurnOutAction_Visible
                           },
                               // Parameter "AlarmTrip"
                               new Dependency
                           {
                               TargetParameterId = "AlarmTrip",
                               TargetPropertyId = ParameterProperty.Unit,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "SensorType", "CJCTemperatureUnit" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_AlarmTrip_Unit
                           },
                       new Dependency
                           {
                               TargetParameterId = "AlarmTrip",
                               TargetPropertyId = ParameterProperty.Visible,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "AlarmType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_AlarmTrip_Visible
                           },
                       new Dependency
                           {
                               TargetParameterId = "AlarmTrip",
                               TargetPropertyId = ParameterProperty.DisplayFormat,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "SensorType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_AlarmTrip_DisplayFormat
                           },
                       new Dependency
                           {
                               TargetParameterId = "AlarmTrip",
                               TargetPropertyId = ParameterProperty.Value,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "AlarmType", "AlarmHigh", "AlarmLow", "AlarmTrip", "SensorType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_AlarmTrip_Value
                           },
                               // Parameter "AlarmHysteresis"
                               new Dependency
                           {
                               TargetParameterId = "AlarmHysteresis",
                               TargetPropertyId = ParameterProperty.Unit,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "SensorType", "CJCTemperatureUnit" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_AlarmHysteresis_Unit
                           },
                       new Dependency
                           {
                               TargetParameterId = "AlarmHysteresis",
                               TargetPropertyId = ParameterProperty.Visible,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "AlarmType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_AlarmHysteresis_Visible
                           },
                       new Dependency
                           {
                               TargetParameterId = "AlarmHysteresis",
                               TargetPropertyId = ParameterProperty.DisplayFormat,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "SensorType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_AlarmHysteresis_DisplayFormat
                           },
                       new Dependency
                           {
                               TargetParameterId = "AlarmHysteresis",
                               TargetPropertyId = ParameterProperty.Value,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "AlarmHysteresis", "SensorType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_AlarmHysteresis_Value
                           },
                               // Parameter "AlarmHigh"
                               new Dependency
                           {
                               TargetParameterId = "AlarmHigh",
                               TargetPropertyId = ParameterProperty.Unit,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "SensorType", "CJCTemperatureUnit" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_AlarmHigh_Unit
                           },
                       new Dependency
                           {
                               TargetParameterId = "AlarmHigh",
                               TargetPropertyId = ParameterProperty.Visible,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "AlarmType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_AlarmHigh_Visible
                           },
                       new Dependency
                           {
                               TargetParameterId = "AlarmHigh",
                               TargetPropertyId = ParameterProperty.DisplayFormat,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "SensorType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_AlarmHigh_DisplayFormat
                           },
                       new Dependency
                           {
                               TargetParameterId = "AlarmHigh",
                               TargetPropertyId = ParameterProperty.Value,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds =
                                   new[] { "AlarmType", "AlarmTrip", "AlarmWindow", "AlarmHigh", "SensorType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_AlarmHigh_Value
                           },
                               // Parameter "AlarmLow"
                               new Dependency
                           {
                               TargetParameterId = "AlarmLow",
                               TargetPropertyId = ParameterProperty.Unit,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "SensorType", "CJCTemperatureUnit" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_AlarmLow_Unit
                           },
                       new Dependency
                           {
                               TargetParameterId = "AlarmLow",
                               TargetPropertyId = ParameterProperty.Visible,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "AlarmType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_AlarmLow_Visible
                           },
                       new Dependency
                           {
                               TargetParameterId = "AlarmLow",
                               TargetPropertyId = ParameterProperty.DisplayFormat,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "SensorType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_AlarmLow_DisplayFormat
                           },
                       new Dependency
                           {
                               TargetParameterId = "AlarmLow",
                               TargetPropertyId = ParameterProperty.Value,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds =
                                   new[] { "AlarmType", "AlarmTrip", "AlarmWindow", "AlarmLow", "SensorType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_AlarmLow_Value
                           },
                               // Parameter "AlarmWindow"
                               new Dependency
                           {
                               TargetParameterId = "AlarmWindow",
                               TargetPropertyId = ParameterProperty.Value,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds =
                                   new[] { "AlarmType", "AlarmHigh", "AlarmLow", "AlarmWindow", "SensorType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_AlarmWindow_Value
                           },
                               // Parameter "AlarmOutputType"
                               new Dependency
                           {
                               TargetParameterId = "AlarmOutputType",
                               TargetPropertyId = ParameterProperty.Visible,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "AlarmType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_AlarmOutputType_Visible
                           },
                               // Parameter "AlarmBurnoutAction"
                               new Dependency
                           {
                               TargetParameterId = "AlarmBurnoutAction",
                               TargetPropertyId = ParameterProperty.Visible,
                               IsOfflineDependency = true,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "SensorType", "AlarmType" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_AlarmBurnoutAction_Visible
                           },
                               // Parameter "InputValue"
                               new Dependency
                           {
                               TargetParameterId = "InputValue",
                               TargetPropertyId = ParameterProperty.Unit,
                               IsOfflineDependency = false,
                               IsOnlineDependency = true,
                               SourceParameterIds = new[] { "SensorType", "CJCTemperatureUnit" },
                               State = changeInfo,
                               Action = dependencyImplementationFacade.Update_InputValue_Unit
                           },
                       };
        }
    }
}
