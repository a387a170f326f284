/*
 * Builds, once per instance, the tables that describe one device model: parameter definitions,
 * dependencies between parameters, menu functions and validation rules, each exposed as a
 * read-only enumeration. The constructor runs a fixed sequence. It creates the parameters, patches
 * the order-number default and offline availability, builds the facade-backed dependencies,
 * appends a second set whose actions are local methods writing fixed limits, then builds the
 * functions and rules. Dependencies and rules name parameters by the string nameof yields for a
 * ParameterIds member and leave the real computation to the two facades. Within each dependency
 * builder, all entries share one ChangeInfo state object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using ApplicationId = Fdt.ApplicationId;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Parameter.Dependencies;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.TorteVo.Shared.Definitions;
using Telsarel.Dtm.TorteVo.Shared.Resources;
using ParameterCore = SydaRio.DtmManager.Parameter.Model.Parameters.Parameter.ParameterCore;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.Model
{
    /// <summary>
    /// Every table is assigned in the constructor, and the private setters are written nowhere else
    /// in the class, so after construction the instance only hands out what was built there.
    /// Parameter ids link the tables: a Dependency or ValidationRule reaches a definition only
    /// through a target or source id equal to that definition's Id. Apart from the OrderNumber
    /// lookup, this class does not check that each id it names exists in Parameters.
    /// </summary>
    internal class DeviceModelDefinition : IDeviceModelDefinition
    {
        /// <summary>
        /// Both facades must be non-null. Their method groups are turned into Action delegates
        /// while the arrays are built, and binding a method group needs a target instance, so a
        /// null facade fails during construction rather than when a dependency or rule first runs.
        /// Neither facade is stored on the instance; only the bound delegates keep them reachable.
        /// The steps run in this order because later ones read earlier results: the OrderNumber
        /// patch and the offline loop enumerate Parameters, and the Concat needs the base
        /// dependency array already stored in Dependencies.
        /// </summary>
        public DeviceModelDefinition(
            IDependencyImplementationFacade dependencyImplementationFacade,
            IValidationImplementationFacade validationImplementationFacade)
        {
            // Creates the definitions first, then finds the one whose Id is OrderNumber and sets
            // its default text by formatting a pattern from InstructionAndOtherMessages with five
            // arguments, the third a line break. First throws InvalidOperationException when no
            // definition has that id. The as-cast yields null when the match is not a
            // ValueParameterDefinition<string>, so the assignment then throws
            // NullReferenceException. string.Format throws FormatException if the pattern names an
            // argument index above four. The patch persists only if later enumerations of
            // Parameters return these same definition objects.
            Parameters = ParameterModel.CreateParameters();

            (Parameters.First(definition => definition.Id == "OrderNumber") as
                ValueParameterDefinition<string>).DefaultValue = string.Format(
                InstructionAndOtherMessages.DeviceOrderNumber_Value,
                "1238910000",
                "2495690000",
                "\n",
                "7940045760",
                "2456840000");
            // Walks every definition and turns IsAvailableOffline on for the four ids tested
            // below; all other definitions keep the value CreateParameters gave them. An id in the
            // list that no definition carries just matches nothing, so unlike the OrderNumber
            // lookup, this loop cannot throw for a missing parameter. If two definitions shared
            // one of these ids, both would be marked.
            foreach (var param in Parameters)
            {
                // String == compares ordinally and case-sensitively, so an id that differs only in
                // letter case is not matched. These ids are literals rather than nameof
                // expressions as in the dependency tables, so they are not tied to any member name
                // and must be kept in step with the definitions by hand.
                if (param.Id =="UnitType" 
                    || param.Id == "HardwareRevision"
                    ||param.Id =="Version"
                    ||param.Id =="SerialNumber")
                {
                    // Only ever set to true here; nothing in the constructor turns a definition
                    // back to unavailable, so this step can only widen offline availability beyond
                    // what CreateParameters set. It is a different flag from the OfflineEditable
                    // property that the extended dependency actions switch off.
                    param.IsAvailableOffline = true;
                }
            }
            // The base set is built first and forms the head of the final sequence. Its 77 entries
            // fall into groups. Alarm2SameAsAlarm1 drives visibility and value entries for the
            // Alarm2 settings. SensorType drives the visibility of ThreeWireSensing, BurnoutAction
            // and MaxPotValue, and both alarm types drive Inhibit. The rest are the two
            // calibration blocks, seven entries for each of the eight alarm limits, three
            // online-only InputValue entries, and a final entry recomputing Alarm2SameAsAlarm1.
            Dependencies = CreateDependencies(dependencyImplementationFacade);
            // Built in a separate step because its actions are instance methods of this class
            // rather than facade methods. It creates its own ChangeInfo, so these entries do not
            // share a state object with the base set. Its eight entries only pin limits
            // (MaximumLength, MaximumValue, MinimumValue) and clear OfflineEditable; none of them
            // writes a parameter's Value.
            var extendedDependencies = ExtendDependencies();
            // Concat reads the array currently stored in Dependencies at the moment it is called,
            // so assigning the result back to the same property does not create a self-reference.
            // The result is deferred: each enumeration yields the 77 base entries and then the 8
            // extended ones, 85 in all, in that order. No target and property pair occurs in both
            // sets; for example, MaxPotValue gets its visibility from the base set and its limits
            // from the extended set.
            Dependencies = Dependencies.Concat(extendedDependencies);
            // Functions and validation rules read neither Parameters nor Dependencies, so these
            // two steps could be swapped without changing any table.
            Functions = CreateFunctionsDefinition();
            // Rules get the validation facade, used here only to bind their Action delegates. The
            // rule table is built independently of the dependency table, even where both name the
            // same parameter. For example, MaxPotValue has limits pinned by dependencies and a
            // separate rule sourced from MaxPotValue and SensorType.
            ValidationRules = CreateValidationRules(validationImplementationFacade);
        }

        /// <summary>
        /// Holds the deferred Concat of both dependency sets. Each entry ties one target parameter
        /// id and one property id to the source ids listed with it and to the Action bound for that
        /// pair. IsOfflineDependency and IsOnlineDependency mark the modes it is declared for.
        /// Pairs of entries with complementary flags share a target and property, as the
        /// alarm-limit Value entries do.
        /// </summary>
        public IEnumerable<Dependency> Dependencies { get; private set; }

        /// <summary>
        /// Seven menu entries from CreateFunctionsDefinition. OfflineOperation is the only entry
        /// marked available offline and also the only one not marked available online; the other
        /// six, Calibration and ResetFactoryCalibration included, are online only.
        /// </summary>
        public IEnumerable<FunctionItemInfo> Functions { get; private set; }

        /// <summary>
        /// The definitions created by ParameterModel.CreateParameters, after the constructor has
        /// set the OrderNumber default and turned on offline availability for UnitType,
        /// HardwareRevision, Version and SerialNumber. Dependency and rule ids refer to these
        /// definitions by Id.
        /// </summary>
        public IEnumerable<ParameterDefinition> Parameters { get; private set; }

        /// <summary>
        /// Fifteen rules, each with both IsOfflineRule and IsOnlineRule true, so unlike the
        /// dependency table no rule here is limited to one mode. They cover the eight alarm limits,
        /// MaxPotValue, the four trip and reset delays, IdTag and UserReference. Every rule lists
        /// its own target among its sources.
        /// </summary>
        public IEnumerable<ValidationRule> ValidationRules { get; private set; }

        /// <summary>
        /// Returns a fresh array of seven function entries on each call; it is static because it
        /// reads no instance state and needs no facade. Five entries carry an explicit
        /// ApplicationId, while Calibration and ResetFactoryCalibration leave ApplicationId at the
        /// default value of its type. Availability follows one pattern: OfflineOperation is offline
        /// only and the six others are online only, so in offline mode a single entry from this
        /// table is marked available. Adding a function means adding an entry here with a
        /// MenuItemIds member and a UiFunctions label.
        /// </summary>
        private static IEnumerable<FunctionItemInfo> CreateFunctionsDefinition()
        {
            // Entries are enumerated in array order. Nothing here sorts them by FunctionId, so the
            // order in Functions is the order written below. Each entry sets both AvailableOffline
            // and AvailableOnline explicitly, so none relies on the default value of those flags.
            return new[]
            {
                new FunctionItemInfo
                {
                    // FunctionId takes the underlying integer of the MenuItemIds member, so
                    // renumbering that enum changes the id each function is published under, while
                    // moving entries within this array does not. Two entries built from the same
                    // member would share an id; every entry here uses a different member.
                    FunctionId = (int) MenuItemIds.Sync,
                    ApplicationId = ApplicationId.Standard,
                    AvailableOffline = false,
                    AvailableOnline = true,
                    Label = UiFunctions.SyncUiLabel
                },
                new FunctionItemInfo
                {
                    FunctionId = (int) MenuItemIds.Observe,
                    ApplicationId = ApplicationId.Monitor,
                    AvailableOffline = false,
                    AvailableOnline = true,
                    Label = UiFunctions.ObserveLabel
                },
                new FunctionItemInfo
                {
                    FunctionId = (int) MenuItemIds.OfflineOperation,
                    ApplicationId = ApplicationId.Inspector,
                    AvailableOffline = true,
                    AvailableOnline = false,
                    Label = UiFunctions.OfflineOperationLabel
                },
                new FunctionItemInfo
                {
                    FunctionId = (int) MenuItemIds.OnlineOperation,
                    ApplicationId = ApplicationId.Operator,
                    AvailableOffline = false,
                    AvailableOnline = true,
                    Label = UiFunctions.OnlineOperationLabel
                },
                new FunctionItemInfo
                {
                    FunctionId = (int) MenuItemIds.Simulation,
                    ApplicationId = ApplicationId.Simulation,
                    AvailableOffline = false,
                    AvailableOnline = true,
                    Label = UiFunctions.SimulationLabel
                },
                new FunctionItemInfo
                {
                    FunctionId = (int) MenuItemIds.Calibration,
                    AvailableOffline = false,
                    AvailableOnline = true,
                    Label = UiFunctions.CalibrationLabel
                },
                new FunctionItemInfo
                {
                    FunctionId = (int) MenuItemIds.ResetFactoryCalibration,
                    AvailableOffline = false,
                    AvailableOnline = true,
                    Label = UiFunctions.ResetFactoryCalibration
                }              
            };
        }

        /// <summary>
        /// Builds eight dependencies whose only source is their own target parameter, so each one
        /// runs when that parameter itself changes and overwrites a limit property on it with a
        /// constant. It is an instance method because its actions are instance methods of this
        /// class, which a static method could not bind without an instance. All eight are declared
        /// for both offline and online use. Four parameters share UpdateTripResetDelayMaxValue,
        /// which works because that action writes whichever property id the dependency hands it.
        /// </summary>
        private IEnumerable<Dependency> ExtendDependencies()
        {
            // Created per call, so each DeviceModelDefinition gets its own instance. Every entry
            // below receives this same object as State, separate from the one CreateDependencies
            // hands to the base set.
            var changeInfoState = new ChangeInfo();
            // MaxPotValue is the only parameter targeted twice in this set: one entry targets
            // MaximumValue and one targets MinimumValue, both sourced from MaxPotValue. After both
            // have run, its range is 1.2 through 500.0, and OfflineEditable, where the parameter
            // defines it, is false.
            return new[]
            {
                new Dependency
                {
                    // nameof yields the member name as a compile-time string, here IdTag, and that
                    // string must equal the definition's Id; renaming the ParameterIds member
                    // changes the id written here. The property enum is cast to ushort, the same
                    // type the actions below receive as targetpropertyid and pass straight back to
                    // SetProperty.
                    TargetParameterId = nameof(ParameterIds.IdTag),
                    TargetPropertyId = (ushort)(ParameterPropertyId.MaximumLength),
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {nameof(ParameterIds.IdTag)},
                    State = changeInfoState,
                    Action = UpdateMaximumLength
                },
                new Dependency
                {
                    TargetParameterId = nameof(ParameterIds.UserReference),
                    TargetPropertyId = (ushort)(ParameterPropertyId.MaximumLength),
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {nameof(ParameterIds.UserReference)},
                    State = changeInfoState,
                    Action = UpdateMaximumLength
                },
                  new Dependency
                {
                    TargetParameterId = nameof(ParameterIds.MaxPotValue),
                    TargetPropertyId = (ushort)(ParameterPropertyId.MaximumValue),
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {nameof(ParameterIds.MaxPotValue)},
                    State = changeInfoState,
                    Action = UpdatePotMaximumValue
                },
                 new Dependency
                {
                    TargetParameterId = nameof(ParameterIds.MaxPotValue),
                    TargetPropertyId = (ushort)(ParameterPropertyId.MinimumValue),
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {nameof(ParameterIds.MaxPotValue)},
                    State = changeInfoState,
                    Action = UpdatePotMinimumValue
                },
                new Dependency
                {
                    TargetParameterId = nameof(ParameterIds.Alarm1TripDelay),
                    TargetPropertyId = (ushort)(ParameterPropertyId.MaximumValue),
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {nameof(ParameterIds.Alarm1TripDelay)},
                    State = changeInfoState,
                    Action = UpdateTripResetDelayMaxValue
                },
                new Dependency
                {
                    TargetParameterId = nameof(ParameterIds.Alarm2TripDelay),
                    TargetPropertyId = (ushort)(ParameterPropertyId.MaximumValue),
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {nameof(ParameterIds.Alarm2TripDelay)},
                    State = changeInfoState,
                    Action = UpdateTripResetDelayMaxValue
                },
                new Dependency
                {
                    TargetParameterId = nameof(ParameterIds.Alarm1ResetDelay),
                    TargetPropertyId = (ushort)(ParameterPropertyId.MaximumValue),
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {nameof(ParameterIds.Alarm1ResetDelay)},
                    State = changeInfoState,
                    Action = UpdateTripResetDelayMaxValue
                },
                new Dependency
                {
                    TargetParameterId = nameof(ParameterIds.Alarm2ResetDelay),
                    TargetPropertyId = (ushort)(ParameterPropertyId.MaximumValue),
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {nameof(ParameterIds.Alarm2ResetDelay)},
                    State = changeInfoState,
                    Action = UpdateTripResetDelayMaxValue
                }
            };
        }

        /// <summary>
        /// Serves the IdTag and UserReference entries. Each time its dependency fires, it writes a
        /// maximum length of 32 into the property id it is handed and then switches OfflineEditable
        /// off. The written value is a constant, so repeated runs leave the same state. Example: a
        /// new IdTag value triggers it with targetparameter IdTag and targetpropertyid
        /// MaximumLength. Afterwards IdTag has maximum length 32 and, if it defines
        /// OfflineEditable, that property is false.
        /// </summary>
        private void UpdateMaximumLength(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // 32u is a uint literal, so SetProperty receives a boxed uint; writing 32 would box an
            // int instead. The property written is the one the dependency names, MaximumLength for
            // both callers.
            targetparameter.SetProperty(targetpropertyid, 32u);

            // The OfflineEditable write is guarded so it happens only on targets that define that
            // property; a target without it still gets the new length. The HasProperty check takes
            // the same ushort-cast enum as the write that follows, so both refer to the same
            // property id.
            if (targetparameter.HasProperty((ushort)ParameterPropertyId.OfflineEditable))
            {
                // Runs on every trigger, not only the first, so OfflineEditable is false after
                // each run whatever its earlier value.
                targetparameter.SetProperty((ushort)ParameterPropertyId.OfflineEditable, false);
            }
        }
        /// <summary>
        /// Serves only the MaxPotValue entry that targets MaximumValue. It writes a fixed 500.0
        /// into that property and then switches OfflineEditable off in the same way as
        /// UpdateMaximumLength.
        /// </summary>
        private void UpdatePotMaximumValue(PropertyChangedInfo propertychangedinfo,IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // 500.0f is a float literal, so the boxed value is a float; a double or int literal
            // would box a different type.
            targetparameter.SetProperty(targetpropertyid, 500.0f);
            // Both MaxPotValue entries end with this same guarded write, so whichever runs first
            // sets the flag, and the second writes the same false again.
            if (targetparameter.HasProperty((ushort)ParameterPropertyId.OfflineEditable))
            {
                // This is the same step as in the three other actions of the extended set. So
                // every parameter targeted by ExtendDependencies that defines OfflineEditable has
                // it set to false once its entry has run.
                targetparameter.SetProperty((ushort)ParameterPropertyId.OfflineEditable, false);
            }
        }
        /// <summary>
        /// Serves only the MaxPotValue entry that targets MinimumValue. Together with
        /// UpdatePotMaximumValue it sets the range to 1.2 through 500.0. Because both bounds are
        /// constants, the lower stays below the upper whichever of the two runs first.
        /// </summary>
        private void UpdatePotMinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // 1.2f is a float literal and is not exactly 1.2 in binary, so comparisons against the
            // stored minimum use the nearest float value.
            targetparameter.SetProperty(targetpropertyid, 1.2f);
            // Guarded like the other actions of this set: a parameter without an OfflineEditable
            // property only receives the new minimum.
            if (targetparameter.HasProperty((ushort)ParameterPropertyId.OfflineEditable))
            {
                // After both MaxPotValue actions have run on a parameter that defines
                // OfflineEditable, that flag is false, its minimum is 1.2 and its maximum is
                // 500.0.
                targetparameter.SetProperty((ushort)ParameterPropertyId.OfflineEditable, false);
            }
        }
        /// <summary>
        /// Shared by the four entries for Alarm1TripDelay, Alarm2TripDelay, Alarm1ResetDelay and
        /// Alarm2ResetDelay. It writes into whatever property id its dependency supplies, which in
        /// all four is MaximumValue, so each delay ends up with a maximum of 99 and OfflineEditable
        /// off. Example: a change to Alarm2ResetDelay triggers it with targetparameter
        /// Alarm2ResetDelay and targetpropertyid MaximumValue. That call writes only to
        /// Alarm2ResetDelay, because each delay has its own entry and the action acts only on the
        /// target it is given.
        /// </summary>
        private void UpdateTripResetDelayMaxValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state)
        {
            // The cast makes the boxed value a byte; without it, the literal 99 would box as an
            // int. 99 lies within the byte range of 0 to 255.
            targetparameter.SetProperty(targetpropertyid, (byte)99);
            // Same guard as the other extended actions; only the delay's maximum and this flag are
            // written here, never the delay's own value.
            if (targetparameter.HasProperty((ushort)ParameterPropertyId.OfflineEditable))
            {
                // The flag is cleared on the delay parameter itself, since the target of each of
                // the four entries is also its only source.
                targetparameter.SetProperty((ushort)ParameterPropertyId.OfflineEditable, false);
            }
        }

        /// <summary>
        /// Static builder for the 77 base entries; every Action is bound to a method of
        /// dependencyImplementationFacade. Alarm2SameAsAlarm1 links in both directions here. Alarm2
        /// settings such as Alarm2Type get a visibility entry from it and a Value entry from it
        /// plus their Alarm1 counterpart. The final entry recomputes Alarm2SameAsAlarm1 from
        /// eighteen settings, nine Alarm1 and Alarm2 pairs with Alarm2Type among them. The two
        /// sides therefore list each other as sources, so adding a source to either side extends
        /// that loop.
        /// </summary>
        private static IEnumerable<Dependency> CreateDependencies(
            IDependencyImplementationFacade dependencyImplementationFacade)
        {
            
            // One ChangeInfo, distinct from the one in ExtendDependencies, is handed to all
            // entries below. The calibration entries form a chain. FactoryCalData and CalData are
            // online-only Value targets, each fed by nine per-range values plus MaxPotValue and
            // SensorType. CalData is in turn a source of InputValue and of every online
            // alarm-limit Value entry, so a change to CalData600mV reaches all of those through
            // CalData.
            var changeInfoState = new ChangeInfo();
            // Each of the eight alarm limits gets seven entries. DisplayUnit, DisplayFormat and
            // MinimumValue follow SensorType alone, as does MaximumValue except for the two
            // hysteresis limits. Their maximum also follows the alarm type and the Trip value, so
            // Alarm1Trip is a source of the Alarm1Hysteresis maximum. Visibility of Alarm1 limits
            // follows Alarm1Type, with Alarm1ResetType added for hysteresis. Alarm2 limits follow
            // Alarm2SameAsAlarm1 and Alarm2Type, with Alarm2ResetType added for hysteresis.
            return new[]
            {

            new Dependency
            {
                // Each alarm limit has two Value entries with complementary mode flags. The online
                // one adds the limit's Raw parameters and CalData to its sources: Trip lists
                // TripRaw, Low lists ResetRaw, and Hysteresis and High list both. The offline one
                // keeps only the limit itself, SensorType and the alarm type, plus, for Alarm2,
                // Alarm2SameAsAlarm1 and the Alarm1 counterpart. Example: Alarm1Low online lists
                // Alarm1Low, SensorType, Alarm1Type, Alarm1ResetRaw and CalData, and offline drops
                // the last two. This first entry, by contrast, is a visibility entry driven by
                // SensorType.
                TargetParameterId = nameof(ParameterIds.ThreeWireSensing),
                TargetPropertyId = (ushort)(ParameterPropertyId.VisibilityParticipant0),                
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType) },
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_ThreeWireSensing_Visible
            },

            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.BurnoutAction),
                TargetPropertyId = (ushort)(ParameterPropertyId.VisibilityParticipant0),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] { nameof(ParameterIds.SensorType) },
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_BurnoutAction_Visible
            },             

            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2ResetType),
                TargetPropertyId = (ushort)(ParameterPropertyId.VisibilityParticipant0),                
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.Alarm2SameAsAlarm1)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2ResetType_Visible
            },

            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2ResetType),
                TargetPropertyId = (ushort)(ParameterPropertyId.Value),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.Alarm2SameAsAlarm1), nameof(ParameterIds.Alarm1ResetType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2ResetType_Value
            },

            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2Type),
                TargetPropertyId = (ushort)(ParameterPropertyId.VisibilityParticipant0),                
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.Alarm2SameAsAlarm1)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2Type_Visible                
            },

            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2Type),
                TargetPropertyId = (ushort)(ParameterPropertyId.Value),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.Alarm2SameAsAlarm1), nameof(ParameterIds.Alarm1Type)},
                State = changeInfoState,
                Action =dependencyImplementationFacade.Update_Alarm2Type_Value
            },

            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2OutputType),
                TargetPropertyId = (ushort)(ParameterPropertyId.VisibilityParticipant0),                
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.Alarm2SameAsAlarm1)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2OutputType_Visible
            },

            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2OutputType),
                TargetPropertyId = (ushort)(ParameterPropertyId.Value),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.Alarm2SameAsAlarm1), nameof(ParameterIds.Alarm1OutputType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2OutputType_Value
            },
                new Dependency
                {
                    TargetParameterId = nameof(ParameterIds.Inhibit),
                    TargetPropertyId = (ushort)(ParameterPropertyId.VisibilityParticipant0),
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {nameof(ParameterIds.Alarm1Type), nameof(ParameterIds.Alarm2Type)},
                    State = changeInfoState,
                    Action = dependencyImplementationFacade.Update_Inhibit_Visible
                },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1ResetDelay),
                TargetPropertyId = (ushort)(ParameterPropertyId.VisibilityParticipant0),                
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.Alarm1ResetType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1ResetDelay_Visible                
            },

            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2TripDelay),
                TargetPropertyId = (ushort)(ParameterPropertyId.VisibilityParticipant0),                
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.Alarm2SameAsAlarm1)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2TripDelay_Visible
            },

            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2TripDelay),
                TargetPropertyId = (ushort)(ParameterPropertyId.Value),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.Alarm2SameAsAlarm1), nameof(ParameterIds.Alarm1TripDelay)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2TripDelay_Value
            },

            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2ResetDelay),
                TargetPropertyId = (ushort)(ParameterPropertyId.VisibilityParticipant0),                
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.Alarm2SameAsAlarm1), nameof(ParameterIds.Alarm2ResetType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2ResetDelay_Visible
            },

            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2ResetDelay),
                TargetPropertyId = (ushort)(ParameterPropertyId.Value),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.Alarm2SameAsAlarm1), nameof(ParameterIds.Alarm1ResetDelay)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2ResetDelay_Value
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.MaxPotValue),
                TargetPropertyId = (ushort)(ParameterPropertyId.VisibilityParticipant0),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_MaxPotValue_Visible
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.FactoryCalData),
                TargetPropertyId = (ushort) (ParameterPropertyId.Value),
                IsOfflineDependency = false,
                IsOnlineDependency = true,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.FactoryCalData300V),
                    nameof(ParameterIds.FactoryCalData5A),
                    nameof(ParameterIds.FactoryCalData25mA),
                    nameof(ParameterIds.FactoryCalData12kOhm),
                    nameof(ParameterIds.FactoryCalData1k5Ohm),
                    nameof(ParameterIds.FactoryCalData750Ohm),
                    nameof(ParameterIds.FactoryCalData30V),
                    nameof(ParameterIds.FactoryCalData600mV),
                    nameof(ParameterIds.FactoryCalData150mV),
                    nameof(ParameterIds.MaxPotValue),
                    nameof(ParameterIds.SensorType)
                },
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_FactoryCalData_Value
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.CalData),
                TargetPropertyId = (ushort) (ParameterPropertyId.Value),
                IsOfflineDependency = false,
                IsOnlineDependency = true,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.CalData300V),
                    nameof(ParameterIds.CalData5A),
                    nameof(ParameterIds.CalData25mA),
                    nameof(ParameterIds.CalData12kOhm),
                    nameof(ParameterIds.CalData1k5Ohm),
                    nameof(ParameterIds.CalData750Ohm),
                    nameof(ParameterIds.CalData30V),
                    nameof(ParameterIds.CalData600mV),
                    nameof(ParameterIds.CalData150mV),
                    nameof(ParameterIds.MaxPotValue),
                    nameof(ParameterIds.SensorType)
                },
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_CalData_Value

            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1Trip),
                TargetPropertyId = (ushort) (ParameterPropertyId.DisplayUnit),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1Trip_Unit
            },

            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1Trip),
                TargetPropertyId = (ushort) (ParameterPropertyId.VisibilityParticipant0),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.Alarm1Type)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1Trip_Visible
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1Trip),
                TargetPropertyId = (ushort) (ParameterPropertyId.DisplayFormat),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1Trip_DisplayFormat
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1Trip),
                TargetPropertyId = (ushort) (ParameterPropertyId.Value),
                IsOfflineDependency = false,
                IsOnlineDependency = true,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.Alarm1Trip),
                    nameof(ParameterIds.SensorType),
                    nameof(ParameterIds.Alarm1Type),
                    nameof(ParameterIds.Alarm1TripRaw),
                    nameof(ParameterIds.CalData)
                },
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1Trip_Value_Online
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1Trip),
                TargetPropertyId = (ushort) (ParameterPropertyId.Value),
                IsOfflineDependency = true,
                IsOnlineDependency = false,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.Alarm1Trip),
                    nameof(ParameterIds.SensorType),
                    nameof(ParameterIds.Alarm1Type)
                },
                State = changeInfoState,
                Action =dependencyImplementationFacade.Update_Alarm1Trip_Value_Offline
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1Trip),
                TargetPropertyId = (ushort) (ParameterPropertyId.MinimumValue),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1Trip_MinimumValue
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1Trip),
                TargetPropertyId = (ushort) (ParameterPropertyId.MaximumValue),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1Trip_MaximumValue
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1Hysteresis),
                TargetPropertyId = (ushort) (ParameterPropertyId.DisplayUnit),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1Hysteresis_Unit
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1Hysteresis),
                TargetPropertyId = (ushort) (ParameterPropertyId.VisibilityParticipant0),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.Alarm1Type), nameof(ParameterIds.Alarm1ResetType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1Hysteresis_Visible
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1Hysteresis),
                TargetPropertyId = (ushort) (ParameterPropertyId.DisplayFormat),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1Hysteresis_DisplayFormat
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1Hysteresis),
                TargetPropertyId = (ushort) (ParameterPropertyId.Value),
                IsOfflineDependency = false,
                IsOnlineDependency = true,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.Alarm1Hysteresis),
                    nameof(ParameterIds.SensorType),
                    nameof(ParameterIds.Alarm1Type),
                    nameof(ParameterIds.Alarm1TripRaw),
                    nameof(ParameterIds.Alarm1ResetRaw),
                    nameof(ParameterIds.CalData)
                },
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1Hysteresis_Value_Online
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1Hysteresis),
                TargetPropertyId = (ushort) (ParameterPropertyId.Value),
                IsOfflineDependency = true,
                IsOnlineDependency = false,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.Alarm1Hysteresis),
                    nameof(ParameterIds.SensorType),
                    nameof(ParameterIds.Alarm1Type)
                },
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1Hysteresis_Value_Offline                
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1Hysteresis),
                TargetPropertyId = (ushort) (ParameterPropertyId.MinimumValue),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1Hysteresis_MinimumValue
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1Hysteresis),
                TargetPropertyId = (ushort) (ParameterPropertyId.MaximumValue),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.SensorType),
                    nameof(ParameterIds.Alarm1Type),
                    nameof(ParameterIds.Alarm1Trip)
                },
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1Hysteresis_MaximumValue
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1High),
                TargetPropertyId = (ushort) (ParameterPropertyId.DisplayUnit),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1High_Unit
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1High),
                TargetPropertyId = (ushort) (ParameterPropertyId.VisibilityParticipant0),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.Alarm1Type)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1High_Visible
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1High),
                TargetPropertyId = (ushort) (ParameterPropertyId.DisplayFormat),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1High_DisplayFormat
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1High),
                TargetPropertyId = (ushort) (ParameterPropertyId.Value),
                IsOfflineDependency = false,
                IsOnlineDependency = true,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.Alarm1High),
                    nameof(ParameterIds.SensorType),
                    nameof(ParameterIds.Alarm1Type),
                    nameof(ParameterIds.Alarm1TripRaw),
                    nameof(ParameterIds.Alarm1ResetRaw),
                    nameof(ParameterIds.CalData)
                },
                State = changeInfoState,
                Action =dependencyImplementationFacade.Update_Alarm1High_Value_Online
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1High),
                TargetPropertyId = (ushort) (ParameterPropertyId.Value),
                IsOfflineDependency = true,
                IsOnlineDependency = false,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.Alarm1High),
                    nameof(ParameterIds.SensorType),
                    nameof(ParameterIds.Alarm1Type)
                },
                State = changeInfoState,
                Action =dependencyImplementationFacade. Update_Alarm1High_Value_Offline
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1High),
                TargetPropertyId = (ushort) (ParameterPropertyId.MinimumValue),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action =dependencyImplementationFacade. Update_Alarm1High_MinimumValue
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1High),
                TargetPropertyId = (ushort) (ParameterPropertyId.MaximumValue),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action =dependencyImplementationFacade.Update_Alarm1High_MaximumValue
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1Low),
                TargetPropertyId = (ushort) (ParameterPropertyId.DisplayUnit),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1Low_Unit
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1Low),
                TargetPropertyId = (ushort) (ParameterPropertyId.VisibilityParticipant0),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.Alarm1Type)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1Low_Visible
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1Low),
                TargetPropertyId = (ushort) (ParameterPropertyId.DisplayFormat),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1Low_DisplayFormat
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1Low),
                TargetPropertyId = (ushort) (ParameterPropertyId.Value),
                IsOfflineDependency = false,
                IsOnlineDependency = true,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.Alarm1Low),
                    nameof(ParameterIds.SensorType),
                    nameof(ParameterIds.Alarm1Type),
                    nameof(ParameterIds.Alarm1ResetRaw),
                    nameof(ParameterIds.CalData)
                },
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1Low_Value_Online
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1Low),
                TargetPropertyId = (ushort) (ParameterPropertyId.Value),
                IsOfflineDependency = true,
                IsOnlineDependency = false,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.Alarm1Low),
                    nameof(ParameterIds.SensorType),
                    nameof(ParameterIds.Alarm1Type)
                },
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1Low_Value_Offline
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1Low),
                TargetPropertyId = (ushort) (ParameterPropertyId.MinimumValue),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1Low_MinimumValue
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm1Low),
                TargetPropertyId = (ushort) (ParameterPropertyId.MaximumValue),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm1Low_MaximumValue

            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2Trip),
                TargetPropertyId = (ushort) (ParameterPropertyId.DisplayUnit),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action =dependencyImplementationFacade.Update_Alarm2Trip_Unit
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2Trip),
                TargetPropertyId = (ushort) (ParameterPropertyId.VisibilityParticipant0),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.Alarm2SameAsAlarm1), nameof(ParameterIds.Alarm2Type)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2Trip_Visible
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2Trip),
                TargetPropertyId = (ushort) (ParameterPropertyId.DisplayFormat),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2Trip_DisplayFormat
            },
            new Dependency
            {
                TargetParameterId =nameof(ParameterIds.Alarm2Trip),
                TargetPropertyId = (ushort) (ParameterPropertyId.Value),
                IsOfflineDependency = false,
                IsOnlineDependency = true,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.Alarm2Trip),
                    nameof(ParameterIds.SensorType),
                    nameof(ParameterIds.Alarm2Type),
                    nameof(ParameterIds.Alarm2TripRaw),
                    nameof(ParameterIds.CalData),
                    nameof(ParameterIds.Alarm2SameAsAlarm1),
                    nameof(ParameterIds.Alarm1Trip)
                },
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2Trip_Value_Online
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2Trip),
                TargetPropertyId = (ushort) (ParameterPropertyId.Value),
                IsOfflineDependency = true,
                IsOnlineDependency = false,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.Alarm2Trip),
                    nameof(ParameterIds.SensorType),
                    nameof(ParameterIds.Alarm2Type),
                    nameof(ParameterIds.Alarm2SameAsAlarm1),
                    nameof(ParameterIds.Alarm1Trip)
                },
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2Trip_Value_Offline
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2Trip),
                TargetPropertyId = (ushort) (ParameterPropertyId.MinimumValue),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action =dependencyImplementationFacade.Update_Alarm2Trip_MinimumValue
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2Trip),
                TargetPropertyId = (ushort) (ParameterPropertyId.MaximumValue),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2Trip_MaximumValue
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2Hysteresis),
                TargetPropertyId = (ushort) (ParameterPropertyId.DisplayUnit),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2Hysteresis_Unit
            },
            new Dependency
            {
                TargetParameterId =nameof(ParameterIds.Alarm2Hysteresis),
                TargetPropertyId = (ushort) (ParameterPropertyId.VisibilityParticipant0),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[]
                    {nameof(ParameterIds.Alarm2SameAsAlarm1), nameof(ParameterIds.Alarm2Type), nameof(ParameterIds.Alarm2ResetType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2Hysteresis_Visible
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2Hysteresis),
                TargetPropertyId = (ushort) (ParameterPropertyId.DisplayFormat),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action =dependencyImplementationFacade.Update_Alarm2Hysteresis_DisplayFormat
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2Hysteresis),
                TargetPropertyId = (ushort) (ParameterPropertyId.Value),
                IsOfflineDependency = false,
                IsOnlineDependency = true,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.Alarm2Hysteresis),
                    nameof(ParameterIds.SensorType),
                    nameof(ParameterIds.Alarm2Type),
                    nameof(ParameterIds.Alarm2TripRaw),
                    nameof(ParameterIds.Alarm2ResetRaw),
                    nameof(ParameterIds.CalData),
                    nameof(ParameterIds.Alarm2SameAsAlarm1),
                    nameof(ParameterIds.Alarm1Hysteresis)
                },
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2Hysteresis_Value_Online
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2Hysteresis),
                TargetPropertyId = (ushort) (ParameterPropertyId.Value),
                IsOfflineDependency = true,
                IsOnlineDependency = false,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.Alarm2Hysteresis),
                    nameof(ParameterIds.SensorType),
                    nameof(ParameterIds.Alarm2Type),
                    nameof(ParameterIds.Alarm2SameAsAlarm1),
                    nameof(ParameterIds.Alarm1Hysteresis)
                },
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2Hysteresis_Value_Offline
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2Hysteresis),
                TargetPropertyId = (ushort) (ParameterPropertyId.MinimumValue),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2Hysteresis_MinimumValue
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2Hysteresis),
                TargetPropertyId = (ushort) (ParameterPropertyId.MaximumValue),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.SensorType),
                    nameof(ParameterIds.Alarm2Type),
                    nameof(ParameterIds.Alarm2Trip)
                },
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2Hysteresis_MaximumValue
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2High),
                TargetPropertyId = (ushort) (ParameterPropertyId.DisplayUnit),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2High_Unit
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2High),
                TargetPropertyId = (ushort) (ParameterPropertyId.VisibilityParticipant0),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.Alarm2SameAsAlarm1), nameof(ParameterIds.Alarm2Type)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2High_Visible
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2High),
                TargetPropertyId = (ushort) (ParameterPropertyId.DisplayFormat),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2High_DisplayFormat
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2High),
                TargetPropertyId = (ushort) (ParameterPropertyId.Value),
                IsOfflineDependency = false,
                IsOnlineDependency = true,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.Alarm2High),
                    nameof(ParameterIds.SensorType),
                    nameof(ParameterIds.Alarm2Type),
                    nameof(ParameterIds.Alarm2TripRaw),
                    nameof(ParameterIds.Alarm2ResetRaw),
                    nameof(ParameterIds.CalData),
                    nameof(ParameterIds.Alarm2SameAsAlarm1),
                    nameof(ParameterIds.Alarm1High)
                },
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2High_Value_Online
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2High),
                TargetPropertyId = (ushort) (ParameterPropertyId.Value),
                IsOfflineDependency = true,
                IsOnlineDependency = false,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.Alarm2High),
                    nameof(ParameterIds.SensorType),
                    nameof(ParameterIds.Alarm2Type),
                    nameof(ParameterIds.Alarm2SameAsAlarm1),
                    nameof(ParameterIds.Alarm1High)
                },
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2High_Value_Offline
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2High),
                TargetPropertyId = (ushort) (ParameterPropertyId.MinimumValue),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2High_MinimumValue
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2High),
                TargetPropertyId = (ushort) (ParameterPropertyId.MaximumValue),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2High_MaximumValue
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2Low),
                TargetPropertyId = (ushort) (ParameterPropertyId.DisplayUnit),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2Low_Unit
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2Low),
                TargetPropertyId = (ushort) (ParameterPropertyId.VisibilityParticipant0),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.Alarm2SameAsAlarm1), nameof(ParameterIds.Alarm2Type)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2Low_Visible
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2Low),
                TargetPropertyId = (ushort) (ParameterPropertyId.DisplayFormat),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2Low_DisplayFormat
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2Low),
                TargetPropertyId = (ushort) (ParameterPropertyId.Value),
                IsOfflineDependency = false,
                IsOnlineDependency = true,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.Alarm2Low),
                    nameof(ParameterIds.SensorType),
                    nameof(ParameterIds.Alarm2Type),
                    nameof(ParameterIds.Alarm2ResetRaw),
                    nameof(ParameterIds.CalData),
                    nameof(ParameterIds.Alarm2SameAsAlarm1),
                    nameof(ParameterIds.Alarm1Low)
                },
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2Low_Value_Online
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2Low),
                TargetPropertyId = (ushort) (ParameterPropertyId.Value),
                IsOfflineDependency = true,
                IsOnlineDependency = false,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.Alarm2Low),
                    nameof(ParameterIds.SensorType),
                    nameof(ParameterIds.Alarm2Type),
                    nameof(ParameterIds.Alarm2SameAsAlarm1),
                    nameof(ParameterIds.Alarm1Low)
                },
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2Low_Value_Offline
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2Low),
                TargetPropertyId = (ushort) (ParameterPropertyId.MinimumValue),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2Low_MinimumValue
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2Low),
                TargetPropertyId = (ushort) (ParameterPropertyId.MaximumValue),
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2Low_MaximumValue
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.InputValue),
                TargetPropertyId = (ushort) (ParameterPropertyId.DisplayUnit),
                IsOfflineDependency = false,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_InputValue_Unit
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.InputValue),
                TargetPropertyId = (ushort) (ParameterPropertyId.DisplayFormat),
                IsOfflineDependency = false,
                IsOnlineDependency = true,
                SourceParameterIds = new[] {nameof(ParameterIds.SensorType)},
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_InputValue_DisplayFormat
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.InputValue),
                TargetPropertyId = (ushort) (ParameterPropertyId.Value),
                IsOfflineDependency = false,
                IsOnlineDependency = true,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.RawInputValue),
                    nameof(ParameterIds.SensorType),
                    nameof(ParameterIds.CalData)
                },
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_InputValue_Value
            },
            new Dependency
            {
                TargetParameterId = nameof(ParameterIds.Alarm2SameAsAlarm1),
                TargetPropertyId = (ushort)ParameterPropertyId.Value,
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                SourceParameterIds = new[]
                {
                    nameof(ParameterIds.Alarm1Type),
                    nameof(ParameterIds.Alarm2Type),
                    nameof(ParameterIds.Alarm1ResetType),
                    nameof(ParameterIds.Alarm2ResetType),
                    nameof(ParameterIds.Alarm1OutputType),
                    nameof(ParameterIds.Alarm2OutputType),
                    nameof(ParameterIds.Alarm1TripDelay),
                    nameof(ParameterIds.Alarm2TripDelay),
                    nameof(ParameterIds.Alarm1ResetDelay),
                    nameof(ParameterIds.Alarm2ResetDelay),
                    nameof(ParameterIds.Alarm1Low),
                    nameof(ParameterIds.Alarm2Low),
                    nameof(ParameterIds.Alarm1High),
                    nameof(ParameterIds.Alarm2High),
                    nameof(ParameterIds.Alarm1Trip),
                    nameof(ParameterIds.Alarm2Trip),
                    nameof(ParameterIds.Alarm1Hysteresis),
                    nameof(ParameterIds.Alarm2Hysteresis)
                },
                State = changeInfoState,
                Action = dependencyImplementationFacade.Update_Alarm2SameAsAlarm1_Value
            }
          };
        
        }

        /// <summary>
        /// Static builder for the fifteen validation rules; each Action is bound to a method of
        /// validationImplementationFacade. Source lists pair parameters whose values are checked
        /// together: each High and Low rule lists both High and Low, and each Trip and Hysteresis
        /// rule lists both Trip and Hysteresis, so each appears as a source of the other's rule.
        /// Hysteresis rules also list the matching reset type. SensorType appears in the eight
        /// alarm-limit rules and the MaxPotValue rule.
        /// </summary>
        private static IEnumerable<ValidationRule> CreateValidationRules(
            IValidationImplementationFacade validationImplementationFacade)
        {
            // The rules line up with the extended dependencies. IdTag and UserReference (maximum
            // length pinned to 32), MaxPotValue (pinned to 1.2 through 500.0) and the four delays
            // (maximum pinned to 99) each have a rule here. TripDelay rules list only their own
            // delay, while each ResetDelay rule also lists its alarm's ResetType. The reset type
            // is therefore an input to the reset-delay check and not to the trip-delay check.
            return new[]
            {
                new ValidationRule
                {
                    // Like every rule here, this one lists its own target among its sources, so a
                    // change to Alarm1High itself is one of its inputs, alongside Alarm1Low,
                    // Alarm1Type and SensorType.
                    TargetParameterId = nameof(ParameterIds.Alarm1High),
                    IsOfflineRule = true,
                    IsOnlineRule =true,
                    SourceParameterIds = new[]
                    {
                        nameof(ParameterIds.Alarm1Low),
                        nameof(ParameterIds.Alarm1High),
                        nameof(ParameterIds.Alarm1Type),
                        nameof(ParameterIds.SensorType)
                    },
                    Action = validationImplementationFacade.ValidateAlarm1High
                },

                new ValidationRule
                {
                    TargetParameterId = nameof(ParameterIds.Alarm1Low),
                    IsOfflineRule = true,
                    IsOnlineRule =true,
                    SourceParameterIds = new[]
                    {
                        nameof(ParameterIds.Alarm1Low),
                        nameof(ParameterIds.Alarm1High),
                        nameof(ParameterIds.Alarm1Type),
                        nameof(ParameterIds.SensorType)
                    },
                    Action = validationImplementationFacade.ValidateAlarm1Low
                },
                new ValidationRule
                {
                    TargetParameterId = nameof(ParameterIds.Alarm1Trip),
                    IsOfflineRule = true,
                    IsOnlineRule =true,
                    SourceParameterIds = new[]
                    {
                        nameof(ParameterIds.Alarm1Type),
                        nameof(ParameterIds.Alarm1Trip),
                        nameof(ParameterIds.Alarm1Hysteresis),
                        nameof(ParameterIds.SensorType)
                    },
                    Action = validationImplementationFacade.ValidateAlarm1Trip
                },
                new ValidationRule
                {
                    TargetParameterId = nameof(ParameterIds.Alarm1Hysteresis),
                    IsOfflineRule = true,
                    IsOnlineRule =true,
                    SourceParameterIds = new[]
                    {
                        nameof(ParameterIds.Alarm1Type),
                        nameof(ParameterIds.Alarm1Trip),
                        nameof(ParameterIds.Alarm1Hysteresis),
                        nameof(ParameterIds.SensorType),
                        nameof(ParameterIds.Alarm1ResetType)
                    },
                    Action = validationImplementationFacade.ValidateAlarm1Hysteresis
                },
                new ValidationRule
                {
                    TargetParameterId = nameof(ParameterIds.Alarm2High),
                    IsOfflineRule = true,
                    IsOnlineRule =true,
                    SourceParameterIds = new[]
                    {
                        nameof(ParameterIds.Alarm2Low),
                        nameof(ParameterIds.Alarm2High),
                        nameof(ParameterIds.Alarm2Type),
                        nameof(ParameterIds.SensorType)
                    },
                    Action = validationImplementationFacade.ValidateAlarm2High
                },

                new ValidationRule
                {
                    TargetParameterId = nameof(ParameterIds.Alarm2Low),
                    IsOfflineRule = true,
                    IsOnlineRule =true,
                    SourceParameterIds = new[]
                    {
                        nameof(ParameterIds.Alarm2Low),
                        nameof(ParameterIds.Alarm2High),
                        nameof(ParameterIds.Alarm2Type),
                        nameof(ParameterIds.SensorType)
                    },
                    Action = validationImplementationFacade.ValidateAlarm2Low
                },
                new ValidationRule
                {
                    TargetParameterId = nameof(ParameterIds.Alarm2Trip),
                    IsOfflineRule = true,
                    IsOnlineRule =true,
                    SourceParameterIds = new[]
                    {
                        nameof(ParameterIds.Alarm2Type),
                        nameof(ParameterIds.Alarm2Trip),
                        nameof(ParameterIds.Alarm2Hysteresis),
                        nameof(ParameterIds.SensorType)
                    },
                    Action = validationImplementationFacade.ValidateAlarm2Trip
                },
                new ValidationRule
                {
                    TargetParameterId = nameof(ParameterIds.Alarm2Hysteresis),
                    IsOfflineRule = true,
                    IsOnlineRule =true,
                    SourceParameterIds = new[]
                    {
                        nameof(ParameterIds.Alarm2Type),
                        nameof(ParameterIds.Alarm2Trip),
                        nameof(ParameterIds.Alarm2Hysteresis),
                        nameof(ParameterIds.SensorType),
                        nameof(ParameterIds.Alarm2ResetType)
                    },
                    Action = validationImplementationFacade.ValidateAlarm2Hysteresis
                },
                new ValidationRule
                {
                    TargetParameterId = nameof(ParameterIds.MaxPotValue),
                    IsOfflineRule = true,
                    IsOnlineRule =true,
                    SourceParameterIds = new[]
                    {
                        nameof(ParameterIds.MaxPotValue),
                        nameof(ParameterIds.SensorType)
                    },
                    Action =validationImplementationFacade.ValidateMaxPotValue
                },
                new ValidationRule
                {
                    TargetParameterId = nameof(ParameterIds.Alarm1TripDelay),
                    IsOfflineRule = true,
                    IsOnlineRule =true,
                    SourceParameterIds = new[]
                    {
                        nameof(ParameterIds.Alarm1TripDelay)
                    },
                    Action = validationImplementationFacade.ValidateAlarm1TripDelay
                },
                new ValidationRule
                {
                    TargetParameterId = nameof(ParameterIds.Alarm1ResetDelay),
                    IsOfflineRule = true,
                    IsOnlineRule =true,
                    SourceParameterIds = new[]
                    {
                        nameof(ParameterIds.Alarm1ResetDelay),
                        nameof(ParameterIds.Alarm1ResetType)
                    },
                    Action = validationImplementationFacade.ValidateAlarm1ResetDelay
                },
                new ValidationRule
                {
                    TargetParameterId = nameof(ParameterIds.Alarm2TripDelay),
                    IsOfflineRule = true,
                    IsOnlineRule =true,
                    SourceParameterIds = new[]
                    {
                        nameof(ParameterIds.Alarm2TripDelay)
                    },
                    Action = validationImplementationFacade.ValidateAlarm2TripDelay
                },
                new ValidationRule
                {
                    TargetParameterId = nameof(ParameterIds.Alarm2ResetDelay),
                    IsOfflineRule = true,
                    IsOnlineRule =true,
                    SourceParameterIds = new[]
                    {
                        nameof(ParameterIds.Alarm2ResetDelay),
                        nameof(ParameterIds.Alarm2ResetType)
                    },
                    Action = validationImplementationFacade.ValidateAlarm2ResetDelay
                },
                new ValidationRule
                {
                    TargetParameterId = nameof(ParameterIds.IdTag),
                    IsOfflineRule = true,
                    IsOnlineRule =true,
                    SourceParameterIds = new[]
                    {
                        nameof(ParameterIds.IdTag),
                    },
                    Action = validationImplementationFacade.ValidateDeviceIdTag
                },
                new ValidationRule
                {
                    TargetParameterId = nameof(ParameterIds.UserReference),
                    IsOfflineRule = true,
                    IsOnlineRule =true,
                    SourceParameterIds = new[]
                    {
                        nameof(ParameterIds.UserReference),
                    },
                    Action = validationImplementationFacade.ValidateUserReference
                }
            };
        }
    }
}
