using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using Fdt;
using ApplicationId = Fdt.ApplicationId;
using SydaRio.DtmManager.Parameter.Dependencies;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Types.Core;
using Telsarel.Dtm.Act20cCM.Configuration;
using Telsarel.Dtm.Act20cCM.Shared;
using Telsarel.Dtm.Act20cCM.Shared.Definitions;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Act20cCM.Shared.Resources;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Resources;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
    /// <summary>
    ///     Implements the model definition for process device manager DTM.
    /// </summary>
    internal class DeviceModelDefinition : IDeviceModelDefinition
    {
        const ushort UnitPropertyId = 5;
        const ushort RawValuePropertyId = 14;
        const ushort MinimumValuePropertyId = 16;
        const ushort EnumerationEntriesPropertyId = 17;
        const ushort VisiblePropertyId = 20;

        readonly IScalingDependenciesFacade _scalingDependenciesFacade;
        readonly Guid _activeDeviceType;

        /// <summary>
        ///     Initializes a new instance of the <see cref="DeviceModelDefinition" /> class.
        /// </summary>
        /// <param name="dependencyImplementationFacade">Facade with dependency implementation..</param>
        /// <param name="scalingDependenciesFacade">Facade with scaling dependencies implementation..</param>
        /// <param name="validationFacade">Facade with validation implementation.</param>
        /// <param name="activeDeviceType">The active device type.</param>
        public DeviceModelDefinition(IDependencyImplementationFacade dependencyImplementationFacade,
            IScalingDependenciesFacade scalingDependenciesFacade,
            IValidationFacade validationFacade,
            Guid activeDeviceType)
        {
            _scalingDependenciesFacade = scalingDependenciesFacade;
            _activeDeviceType = activeDeviceType;

            Parameters = ParameterModel.CreateParameters();

            ModifyParameters();

            List<Dependency> dependencies = CreateDependencies(dependencyImplementationFacade).ToList();
            dependencies.AddRange(CreateScalingDependencies());

            Dependencies = dependencies;

            Functions = CreateFunctionsDefinition();

            ValidationRules = CreateValidationRules(validationFacade);
        }

        /// <inheritdoc />
        public IEnumerable<ParameterDefinition> Parameters { get; }

        /// <inheritdoc />
        public IEnumerable<Dependency> Dependencies { get; }

        /// <inheritdoc />
        public IEnumerable<FunctionItemInfo> Functions { get; }

        /// <inheritdoc />
        public IEnumerable<ValidationRule> ValidationRules { get; }

        static IEnumerable<ushort> ValidationPropertyIds => new[] {RawValuePropertyId, MinimumValuePropertyId};

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = "It is called from constructor.")]
        static IEnumerable<ValidationRule> CreateValidationRules(IValidationFacade validationFacade)
        {
            return new[]
            {
                new ValidationRule
                {
                    IsOfflineRule = true,
                    SourceParameterProperties = new[]
                    {
                        ParameterProperties.CreateValueProperty(ParameterModelDefinitions.ModuleAddressParameterId)
                    },
                    TargetParameterId = ParameterModelDefinitions.ModuleAddressParameterId,
                    Action = validationFacade.ValidateFixMinMaxValues<byte>
                },
                new ValidationRule
                {
                    IsOfflineRule = true,
                    IsOnlineRule = true,
                    SourceParameterProperties = new[]
                    {
                        new ParameterProperties(ParameterModelDefinitions.AOSubstituteValueParameterId,
                            ValidationPropertyIds)
                    },
                    TargetParameterId = ParameterModelDefinitions.AOSubstituteValueParameterId,
                    Action = validationFacade.ValidateAOSubstituteValue
                },
                new ValidationRule
                {
                    IsOfflineRule = true,
                    IsOnlineRule = true,
                    SourceParameterProperties = new[]
                    {
                        new ParameterProperties(ParameterModelDefinitions.AIThresholdValueParameterId,
                            ValidationPropertyIds)
                    },
                    TargetParameterId = ParameterModelDefinitions.AIThresholdValueParameterId,
                    Action = validationFacade.ValidateAIThresholdValue
                },
                CreateFixMinMaxValidationRuleForInt(validationFacade,
                    ParameterModelDefinitions.AIThresholdHysteresisParameterId),
                CreateFixMinMaxValidationRuleForInt(validationFacade,
                    ParameterModelDefinitions
                        .HighHighLimitAlarmHysteresisParameterId),
                CreateFixMinMaxValidationRuleForInt(validationFacade,
                    ParameterModelDefinitions.HighLimitAlarmHysteresisParameterId),
                CreateFixMinMaxValidationRuleForInt(validationFacade,
                    ParameterModelDefinitions.LowLimitAlarmHysteresisParameterId),
                CreateFixMinMaxValidationRuleForInt(validationFacade,
                    ParameterModelDefinitions.LowLowLimitAlarmHysteresisParameterId),
                CreateFixMinMaxValidationRuleForInt(validationFacade,
                    ParameterModelDefinitions.HighHighLimitAlarmOnDelayParameterId),
                CreateFixMinMaxValidationRuleForInt(validationFacade,
                    ParameterModelDefinitions.HighLimitAlarmOnDelayParameterId),
                CreateFixMinMaxValidationRuleForInt(validationFacade,
                    ParameterModelDefinitions.LowLimitAlarmOnDelayParameterId),
                CreateFixMinMaxValidationRuleForInt(validationFacade,
                    ParameterModelDefinitions.LowLowLimitAlarmOnDelayParameterId),
                CreateFixMinMaxValidationRuleForInt(validationFacade,
                    ParameterModelDefinitions.HighHighLimitAlarmOffDelayParameterId),
                CreateFixMinMaxValidationRuleForInt(validationFacade,
                    ParameterModelDefinitions.HighLimitAlarmOffDelayParameterId),
                CreateFixMinMaxValidationRuleForInt(validationFacade,
                    ParameterModelDefinitions.LowLimitAlarmOffDelayParameterId),
                CreateFixMinMaxValidationRuleForInt(validationFacade,
                    ParameterModelDefinitions.LowLowLimitAlarmOffDelayParameterId),

                new ValidationRule
                {
                    IsOfflineRule = true,
                    IsOnlineRule = true,
                    SourceParameterProperties = new[]
                    {
                        new ParameterProperties(
                            ParameterModelDefinitions.HighHighLimitAlarmLevelParameterId,
                            ValidationPropertyIds),
                        ParameterProperties.CreateValueProperty(
                            ParameterModelDefinitions.HighLimitAlarmLevelParameterId)
                    },
                    TargetParameterId = ParameterModelDefinitions.HighHighLimitAlarmLevelParameterId,
                    Action = validationFacade.ValidateHighHighLimitAlarmLevel
                },
                new ValidationRule
                {
                    IsOfflineRule = true,
                    IsOnlineRule = true,
                    SourceParameterProperties = new[]
                    {
                        new ParameterProperties(
                            ParameterModelDefinitions.HighLimitAlarmLevelParameterId,
                            ValidationPropertyIds),
                        ParameterProperties.CreateValueProperty(
                            ParameterModelDefinitions.LowLimitAlarmLevelParameterId)
                    },
                    TargetParameterId = ParameterModelDefinitions.HighLimitAlarmLevelParameterId,
                    Action = validationFacade.ValidateHighLimitAlarmLevel
                },
                new ValidationRule
                {
                    IsOfflineRule = true,
                    IsOnlineRule = true,
                    SourceParameterProperties = new[]
                    {
                        new ParameterProperties(
                            ParameterModelDefinitions.LowLimitAlarmLevelParameterId,
                            ValidationPropertyIds),
                        ParameterProperties.CreateValueProperty(
                            ParameterModelDefinitions.LowLowLimitAlarmLevelParameterId)
                    },
                    TargetParameterId = ParameterModelDefinitions.LowLimitAlarmLevelParameterId,
                    Action = validationFacade.ValidateLowLimitAlarmLevel
                },
                new ValidationRule
                {
                    IsOfflineRule = true,
                    IsOnlineRule = true,
                    SourceParameterProperties = new[]
                    {
                        new ParameterProperties(
                            ParameterModelDefinitions.LowLowLimitAlarmLevelParameterId,
                            ValidationPropertyIds)
                    },
                    TargetParameterId = ParameterModelDefinitions.LowLowLimitAlarmLevelParameterId,
                    Action = validationFacade.ValidateLowLowLimitAlarmLevel
                },
                new ValidationRule
                {
                    IsOfflineRule = true,
                    IsOnlineRule = true,
                    SourceParameterProperties = new[]
                    {
                        new ParameterProperties(ParameterModelDefinitions.DeviceTagParameterId,
                            new[] {RawValuePropertyId})
                    },
                    TargetParameterId = ParameterModelDefinitions.DeviceTagParameterId,
                    Action = validationFacade.ValidateDeviceTag
                }
            };
        }

        static ValidationRule CreateFixMinMaxValidationRuleForInt(IValidationFacade validationFacade,
            string parameterId)
        {
            return new ValidationRule
            {
                IsOfflineRule = true,
                IsOnlineRule = true,
                SourceParameterProperties = new[]
                {
                    ParameterProperties.CreateValueProperty(parameterId)
                },
                TargetParameterId = parameterId,
                Action = validationFacade.ValidateFixMinMaxValues<int>
            };
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = "It is called from constructor.")]
        static IEnumerable<FunctionItemInfo> CreateFunctionsDefinition()
        {
            return new[]
            {
                new FunctionItemInfo
                {
                    FunctionId = ApplicationIds.OfflineParameterize,
                    ApplicationId = (ApplicationId) ApplicationIds.OfflineParameterize,
                    AvailableOffline = true,
                    AvailableOnline = true,
                    Label = UserInterfaceLabels.DtmFunction_OfflineParameterize_Label
                },
                new FunctionItemInfo
                {
                    FunctionId = ApplicationIds.OnlineParameterize,
                    ApplicationId = (ApplicationId) ApplicationIds.OnlineParameterize,
                    AvailableOffline = false,
                    AvailableOnline = true,
                    Label = UserInterfaceLabels.DtmFunction_OnlineParameterize_Label
                },
                new FunctionItemInfo
                {
                    FunctionId = ApplicationIds.Simulate,
                    ApplicationId = (ApplicationId) ApplicationIds.Simulate,
                    AvailableOffline = false,
                    AvailableOnline = true,
                    Label = UserInterfaceLabels.DtmFunction_Simulation_Label,
                    UserLevel = UserInfo.UserLevel.AdvancedUser
                },
                new FunctionItemInfo
                {
                    FunctionId = ApplicationIds.Observe,
                    ApplicationId = (ApplicationId) ApplicationIds.Observe,
                    AvailableOffline = false,
                    AvailableOnline = true,
                    Label = UserInterfaceLabels.DtmFunction_Observe_Label
                },
                new FunctionItemInfo
                {
                    FunctionId = ApplicationIds.Diagnosis,
                    ApplicationId = (ApplicationId) ApplicationIds.Diagnosis,
                    AvailableOffline = false,
                    AvailableOnline = true,
                    Label = UserInterfaceLabels.DtmFunction_Diagnosis_Label
                },
                new FunctionItemInfo
                {
                    AvailableOffline = false,
                    AvailableOnline = false,
                    FunctionId = ApplicationIds.ResetToFactoryDefaults,
                    Label = UserInterfaceLabels.DtmFunction_RestoreFactoryDefaults_Label + "...",
                    IsCommandFunction = true,
                    UserLevel = UserInfo.UserLevel.AdvancedUser
                },
                new FunctionItemInfo
                {
                    AvailableOffline = false,
                    AvailableOnline = false,
                    FunctionId = ApplicationIds.ResetConditionMonitoring,
                    Label = CmGuiResourceStrings.UiFunction_ResetConditionMonitoring_Label + "...",
                    IsCommandFunction = false,
                    UserLevel = UserInfo.UserLevel.AdvancedUser
                }
            };
        }

        void AddOutputRangeDependentParameterDependencies(ICollection<Dependency> dependencies,
            string parameterId,
            bool onlineReadOnly)
        {
            if (!onlineReadOnly)
                dependencies.Add(new Dependency
                {
                    SourceParameterIds = new[] {parameterId},
                    SourcePropertyId = RawValuePropertyId,
                    Action = _scalingDependenciesFacade.UpdateOutputRangeDependentRawValue,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    State = null,
                    TargetParameterId = parameterId,
                    TargetPropertyId = RawValuePropertyId
                });

            dependencies.Add(new Dependency
            {
                SourceParameterIds = new[] {parameterId, ParameterModelDefinitions.AORangeParameterId},
                Action = _scalingDependenciesFacade.UpdateOutputRangeDependentScaledValue,
                IsOfflineDependency = !onlineReadOnly,
                IsOnlineDependency = true,
                State = null,
                TargetParameterId = parameterId,
                TargetPropertyId = RawValuePropertyId
            });
        }

        void AddInputRangeDependentParameterDependencies(ICollection<Dependency> dependencies,
            string parameterId,
            bool onlineReadOnly = false)
        {
            dependencies.Add(new Dependency
            {
                SourceParameterIds = new[] { parameterId, ParameterModelDefinitions.AIRangeParameterId },
                Action = _scalingDependenciesFacade.UpdateInputRangeDependentScaledValue,
                IsOfflineDependency = !onlineReadOnly,
                IsOnlineDependency = true,
                State = null,
                TargetParameterId = parameterId,
                TargetPropertyId = RawValuePropertyId
            });

            if (!onlineReadOnly)
            {
                dependencies.Add(new Dependency
                {
                    SourceParameterIds = new[] { parameterId },
                    SourcePropertyId = RawValuePropertyId,
                    Action = _scalingDependenciesFacade.UpdateInputRangeDependentRawValue,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    State = null,
                    TargetParameterId = parameterId,
                    TargetPropertyId = RawValuePropertyId
                });
            }
        }

        void AddPercentageParameterDependencies(ICollection<Dependency> dependencies, string parameterId)
        {
            dependencies.Add(new Dependency
            {
                SourceParameterIds = new[] {parameterId},
                Action = _scalingDependenciesFacade.UpdatePercentageScaledValue,
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                State = null,
                TargetParameterId = parameterId,
                TargetPropertyId = RawValuePropertyId
            });
            dependencies.Add(new Dependency
            {
                SourceParameterIds = new[] {parameterId},
                SourcePropertyId = RawValuePropertyId,
                Action = _scalingDependenciesFacade.UpdatePercentageRawValue,
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                State = null,
                TargetParameterId = parameterId,
                TargetPropertyId = RawValuePropertyId
            });
        }

        void AddDelayParameterDependencies(ICollection<Dependency> dependencies, string parameterId)
        {
            dependencies.Add(new Dependency
            {
                SourceParameterIds = new[] {parameterId},
                Action = _scalingDependenciesFacade.UpdateDelayScaledValue,
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                State = null,
                TargetParameterId = parameterId,
                TargetPropertyId = RawValuePropertyId
            });
            dependencies.Add(new Dependency
            {
                SourceParameterIds = new[] {parameterId},
                SourcePropertyId = RawValuePropertyId,
                Action = _scalingDependenciesFacade.UpdateDelayRawValue,
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                State = null,
                TargetParameterId = parameterId,
                TargetPropertyId = RawValuePropertyId
            });
        }

        void ModifyParameters()
        {
            foreach (var delayParameter in Parameters.Where(definition =>
                ParameterModelDefinitions.IsHysteresisParameter(definition.Id)).Cast<ValueParameterDefinition<int>>())
            {
                delayParameter.MaxValue = 5530;
                delayParameter.MinValue = 0;
            }

            var moduleAddressParameter = (ValueParameterDefinition<byte>) Parameters.First(definition =>
                definition.Id == ParameterModelDefinitions.ModuleAddressParameterId);
            moduleAddressParameter.MaxValue = 33;
            moduleAddressParameter.MinValue = 2;

            ((ValueParameterDefinition<int>) Parameters.First(definition =>
                definition.Id == ParameterModelDefinitions.AOSubstituteValueParameterId)).MaxValue = 31795;

            ((ValueParameterDefinition<int>) Parameters.First(definition =>
                definition.Id == ParameterModelDefinitions.AIThresholdValueParameterId)).MaxValue = 27648;

            foreach (var delayParameter in Parameters.Where(definition =>
                ParameterModelDefinitions.IsDelayParameter(definition.Id)).Cast<ValueParameterDefinition<int>>())
            {
                delayParameter.MaxValue = 27648;
                delayParameter.MinValue = 0;
            }

            foreach (var delayParameter in Parameters.Where(definition =>
                ParameterModelDefinitions.IsAlarmLevelParameter(definition.Id)).Cast<ValueParameterDefinition<int>>())
            {
                delayParameter.MaxValue = 32767;
            }

            var airangeParameter = (EnumParameterDefinition) Parameters.First(definition =>
                definition.Id == ParameterModelDefinitions.AIRangeParameterId);
            if (_activeDeviceType == Constants.Cmt60DeviceTypeId)
            {
                airangeParameter.EnumEntries = AdditionalEnumerationEntries.AIRanges60A;
                ((ValueParameterDefinition<EnumerationEntry>) airangeParameter).DefaultValue =
                    AdditionalEnumerationEntries.AIRanges60A.Single(entry => entry.Value == 0);
            }
            else if (_activeDeviceType == Constants.Cml10DeviceTypeId)
            {
                airangeParameter.EnumEntries = AdditionalEnumerationEntries.AIRangesCml10A;
                ((ValueParameterDefinition<EnumerationEntry>) airangeParameter).DefaultValue =
                    AdditionalEnumerationEntries.AIRangesCml10A.Single(entry => entry.Value == 2);
            }

            ((ValueParameterDefinition<string>) Parameters.First(definition =>
                    definition.Id == ParameterModelDefinitions.OrderNumberParameterId)).DefaultValue =
                OrderNumbers.GetOrderNumber(_activeDeviceType);
        }

        IEnumerable<Dependency> CreateScalingDependencies()
        {
            var dependencies = new List<Dependency>();

            dependencies.Add(new Dependency
            {
                SourceParameterIds = new[]
                {
                    ParameterModelDefinitions.AOSubstituteValueParameterId,
                    ParameterModelDefinitions.AORangeParameterId
                },
                Action = _scalingDependenciesFacade.Update_AOSubstituteValue_ScaledValue,
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                State = null,
                TargetParameterId = ParameterModelDefinitions.AOSubstituteValueParameterId,
                TargetPropertyId = RawValuePropertyId
            });
            dependencies.Add(new Dependency
            {
                SourceParameterIds = new[] {ParameterModelDefinitions.AOSubstituteValueParameterId},
                SourcePropertyId = RawValuePropertyId,
                Action = _scalingDependenciesFacade.Update_AOSubstituteValue_Value,
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                State = null,
                TargetParameterId = ParameterModelDefinitions.AOSubstituteValueParameterId,
                TargetPropertyId = RawValuePropertyId
            });

            dependencies.Add(new Dependency
            {
                SourceParameterIds = new[] { ParameterModelDefinitions.AORangeParameterId },
                Action = Update_AOFaultBehavior_Entries,
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                State = null,
                TargetParameterId = ParameterModelDefinitions.AOFaultBehaviorParameterId,
                TargetPropertyId = EnumerationEntriesPropertyId
            });

            AddAiSimulationValueDependencies(dependencies);

            AddAoSimulationValueDependencies(dependencies);

            AddInputRangeDependentParameterDependencies(dependencies,
                ParameterModelDefinitions.AIThresholdValueParameterId);

            AddPercentageParameterDependencies(dependencies,
                ParameterModelDefinitions.AIThresholdHysteresisParameterId);

            AddInputRangeDependentParameterDependencies(dependencies,
                ParameterModelDefinitions.HighHighLimitAlarmLevelParameterId);
            AddPercentageParameterDependencies(dependencies,
                ParameterModelDefinitions.HighHighLimitAlarmHysteresisParameterId);
            AddInputRangeDependentParameterDependencies(dependencies,
                ParameterModelDefinitions.HighLimitAlarmLevelParameterId);
            AddPercentageParameterDependencies(dependencies,
                ParameterModelDefinitions.HighLimitAlarmHysteresisParameterId);
            AddInputRangeDependentParameterDependencies(dependencies,
                ParameterModelDefinitions.LowLimitAlarmLevelParameterId);
            AddPercentageParameterDependencies(dependencies,
                ParameterModelDefinitions.LowLimitAlarmHysteresisParameterId);
            AddInputRangeDependentParameterDependencies(dependencies,
                ParameterModelDefinitions.LowLowLimitAlarmLevelParameterId);
            AddPercentageParameterDependencies(dependencies,
                ParameterModelDefinitions.LowLowLimitAlarmHysteresisParameterId);
            AddDelayParameterDependencies(dependencies,
                ParameterModelDefinitions.HighHighLimitAlarmOnDelayParameterId);
            AddDelayParameterDependencies(dependencies,
                ParameterModelDefinitions.HighHighLimitAlarmOffDelayParameterId);
            AddDelayParameterDependencies(dependencies,
                ParameterModelDefinitions.HighLimitAlarmOnDelayParameterId);
            AddDelayParameterDependencies(dependencies,
                ParameterModelDefinitions.HighLimitAlarmOffDelayParameterId);
            AddDelayParameterDependencies(dependencies,
                ParameterModelDefinitions.LowLowLimitAlarmOnDelayParameterId);
            AddDelayParameterDependencies(dependencies,
                ParameterModelDefinitions.LowLowLimitAlarmOffDelayParameterId);
            AddDelayParameterDependencies(dependencies,
                ParameterModelDefinitions.LowLimitAlarmOnDelayParameterId);
            AddDelayParameterDependencies(dependencies,
                ParameterModelDefinitions.LowLimitAlarmOffDelayParameterId);
            AddInputRangeDependentParameterDependencies(dependencies,
                ParameterModelDefinitions.AIValue_VirtualParameterId, true);
            AddInputRangeDependentParameterDependencies(dependencies,
                ParameterModelDefinitions.LimitAlarmMaxValue_VirtualParameterId, true);
            AddInputRangeDependentParameterDependencies(dependencies,
                ParameterModelDefinitions.LimitAlarmMinValue_VirtualParameterId, true);
            AddOutputRangeDependentParameterDependencies(dependencies,
                ParameterModelDefinitions.AOValue_VirtualParameterId, true);

            return dependencies;
        }

        /// <summary>
        ///     Adds the ao simulation value dependencies.
        /// </summary>
        /// <param name="dependencies">The dependencies.</param>
        void AddAoSimulationValueDependencies(List<Dependency> dependencies)
        {
            dependencies.Add(new Dependency
            {
                SourceParameterIds = new[]
                {
                    ParameterModelDefinitions.AOSimulationValueParameterId,
                    ParameterModelDefinitions.AORangeParameterId
                },
                Action = _scalingDependenciesFacade.UpdateOutputRangeDependentScaledValue,
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                State = null,
                TargetParameterId = ParameterModelDefinitions.AOSimulationValueParameterId,
                TargetPropertyId = RawValuePropertyId
            });
            dependencies.Add(new Dependency
            {
                SourceParameterIds = new[] {ParameterModelDefinitions.AOSimulationValueParameterId},
                SourcePropertyId = RawValuePropertyId,
                Action = _scalingDependenciesFacade.Update_AoSimulationValue_Value,
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                State = null,
                TargetParameterId = ParameterModelDefinitions.AOSimulationValueParameterId,
                TargetPropertyId = RawValuePropertyId
            });
        }

        /// <summary>
        ///     Adds the ai simulation value dependencies.
        /// </summary>
        /// <param name="dependencies">The dependencies.</param>
        void AddAiSimulationValueDependencies(List<Dependency> dependencies)
        {
            dependencies.Add(new Dependency
            {
                SourceParameterIds = new[]
                {
                    ParameterModelDefinitions.AISimulationValueParameterId,
                    ParameterModelDefinitions.AIRangeParameterId
                },
                Action = _scalingDependenciesFacade.UpdateInputRangeDependentScaledValue,
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                State = null,
                TargetParameterId = ParameterModelDefinitions.AISimulationValueParameterId,
                TargetPropertyId = RawValuePropertyId
            });
            dependencies.Add(new Dependency
            {
                SourceParameterIds = new[] {ParameterModelDefinitions.AISimulationValueParameterId},
                SourcePropertyId = RawValuePropertyId,
                Action = _scalingDependenciesFacade.Update_AiSimulationValue_Value,
                IsOfflineDependency = true,
                IsOnlineDependency = true,
                State = null,
                TargetParameterId = ParameterModelDefinitions.AISimulationValueParameterId,
                TargetPropertyId = RawValuePropertyId
            });
        }

        void Update_AOFaultBehavior_Entries(PropertyChangedInfo propertyChangedInfo,
            IList<ParameterCore> referencingParameters,
            ParameterCore targetParameter,
            ushort targetPropertyId,
            object state)
        {
            IEnumerable<EnumerationEntry> entries =
                Update_AOFaultBehavior_Entries((AORanges) referencingParameters.GetParameterValue<int>(
                    ParameterModelDefinitions.AORangeParameterId));
            targetParameter.SetProperty(targetPropertyId, entries);
        }

        static readonly IEnumerable<EnumerationEntry> LimitedAoFaultBehaviors =
            EnumerationEntries.AOFaultBehaviors.Where(
                    entry => entry.Value == (int) AOFaultBehaviors.SubstituteValueWithTryRecovery ||
                             entry.Value == (int) AOFaultBehaviors.SubstituteValueWithoutTryRecovery)
                .ToArray();

        IEnumerable<EnumerationEntry> Update_AOFaultBehavior_Entries(AORanges range)
        {
            if (range != AORanges.Minus2_5_to_2_5_V)
            {
                return LimitedAoFaultBehaviors;
            }

            return EnumerationEntries.AOFaultBehaviors;
        }

        [GeneratedCode("T4", "x")]
        static IEnumerable<Dependency> CreateDependencies(IDependencyImplementationFacade dependencyImplementationFacade)
        {
            var changeInfo = new ChangeInfo();

            return new[]
            {
                new Dependency
                {
                    TargetParameterId = "NE107PrimDiagStatus01OutOfRange",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = false,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"NE107PrimDiagStatus01To08"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_NE107PrimDiagStatus01OutOfRange_Value
                },
                new Dependency
                {
                    TargetParameterId = "NE107PrimDiagStatus02SimulationActiveAtAI",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = false,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"NE107PrimDiagStatus01To08"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_NE107PrimDiagStatus02SimulationActiveAtAI_Value
                },
                new Dependency
                {
                    TargetParameterId = "NE107PrimDiagStatus03SimulationActiveAtAO",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = false,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"NE107PrimDiagStatus01To08"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_NE107PrimDiagStatus03SimulationActiveAtAO_Value
                },
                new Dependency
                {
                    TargetParameterId = "NE107PrimDiagStatus04SimulationActiveAtRelay",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = false,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"NE107PrimDiagStatus01To08"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_NE107PrimDiagStatus04SimulationActiveAtRelay_Value
                },
                new Dependency
                {
                    TargetParameterId = "NE107PrimDiagStatus05InternalError",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = false,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"NE107PrimDiagStatus01To08"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_NE107PrimDiagStatus05InternalError_Value
                },
                new Dependency
                {
                    TargetParameterId = "NE107PrimDiagStatus06BusCommDisturbed",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = false,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"NE107PrimDiagStatus01To08"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_NE107PrimDiagStatus06BusCommDisturbed_Value
                },
                new Dependency
                {
                    TargetParameterId = "NE107PrimDiagStatus07DipSwitchChanged",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = false,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"NE107PrimDiagStatus01To08"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_NE107PrimDiagStatus07DipSwitchChanged_Value
                },
                new Dependency
                {
                    TargetParameterId = "NE107PrimDiagSetup01OutOfRange",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"NE107PrimDiagSetup01To08"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_NE107PrimDiagSetup01OutOfRange_Value
                },
                new Dependency
                {
                    TargetParameterId = "NE107PrimDiagSetup02SimulationActiveAtAI",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"NE107PrimDiagSetup01To08"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_NE107PrimDiagSetup02SimulationActiveAtAI_Value
                },
                new Dependency
                {
                    TargetParameterId = "NE107PrimDiagSetup03SimulationActiveAtAO",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"NE107PrimDiagSetup01To08"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_NE107PrimDiagSetup03SimulationActiveAtAO_Value
                },
                new Dependency
                {
                    TargetParameterId = "NE107PrimDiagSetup04SimulationActiveAtRelay",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"NE107PrimDiagSetup01To08"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_NE107PrimDiagSetup04SimulationActiveAtRelay_Value
                },
                new Dependency
                {
                    TargetParameterId = "NE107PrimDiagSetup05InternalError",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"NE107PrimDiagSetup01To08"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_NE107PrimDiagSetup05InternalError_Value
                },
                new Dependency
                {
                    TargetParameterId = "NE107PrimDiagSetup06BusCommDisturbed",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"NE107PrimDiagSetup01To08"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_NE107PrimDiagSetup06BusCommDisturbed_Value
                },
                new Dependency
                {
                    TargetParameterId = "NE107PrimDiagSetup07DipSwitchChanged",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"NE107PrimDiagSetup01To08"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_NE107PrimDiagSetup07DipSwitchChanged_Value
                },
                new Dependency
                {
                    TargetParameterId = "NE107PrimDiagSetup01To08",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[]
                    {
                        "NE107PrimDiagSetup01OutOfRange",
                        "NE107PrimDiagSetup02SimulationActiveAtAI",
                        "NE107PrimDiagSetup03SimulationActiveAtAO",
                        "NE107PrimDiagSetup04SimulationActiveAtRelay",
                        "NE107PrimDiagSetup05InternalError",
                        "NE107PrimDiagSetup06BusCommDisturbed",
                        "NE107PrimDiagSetup07DipSwitchChanged"
                    },
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_NE107PrimDiagSetup01To08_Value
                },
                new Dependency
                {
                    TargetParameterId = "AIState",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = false,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AIValue"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_AIState_Value
                },
                new Dependency
                {
                    TargetParameterId = "AISimulationValue",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AIMeasuringMethod", "AIRange"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_AISimulationValue_Value
                },
                new Dependency
                {
                    TargetParameterId = "RelayStatus",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = false,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AlarmAndRelayStatus"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_RelayStatus_Value_Online
                },
                new Dependency
                {
                    TargetParameterId = "AOValue",
                    TargetPropertyId = UnitPropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AORange"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_AOValue_Unit
                },
                new Dependency
                {
                    TargetParameterId = "AOFaultBehavior",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AORange", "AOFaultBehavior"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_AOFaultBehavior_Value
                },
                new Dependency
                {
                    TargetParameterId = "AOSubstituteValue",
                    TargetPropertyId = UnitPropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AORange"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_AOSubstituteValue_Unit
                },
                new Dependency
                {
                    TargetParameterId = "AOSubstituteValue",
                    TargetPropertyId = VisiblePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AOFaultBehavior"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_AOSubstituteValue_Visible
                },
                new Dependency
                {
                    TargetParameterId = "AOSubstituteValue",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AORange", "AOFaultBehavior"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_AOSubstituteValue_Value
                },
                new Dependency
                {
                    TargetParameterId = "AOSubstituteValue",
                    TargetPropertyId = MinimumValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AORange"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_AOSubstituteValue_MinimumValue
                },
                new Dependency
                {
                    TargetParameterId = "AOSimulationValue",
                    TargetPropertyId = UnitPropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AORange"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_AOSimulationValue_Unit
                },
                new Dependency
                {
                    TargetParameterId = "AOSimulationValue",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AORange"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_AOSimulationValue_Value
                },
                new Dependency
                {
                    TargetParameterId = "HighHighAlarmState",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = false,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AlarmAndRelayStatus"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_HighHighAlarmState_Value_Online
                },
                new Dependency
                {
                    TargetParameterId = "HighHighLimitAlarmLevel",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AIRange"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_HighHighLimitAlarmLevel_Value
                },
                new Dependency
                {
                    TargetParameterId = "HighHighLimitAlarmLevel",
                    TargetPropertyId = MinimumValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AIMeasuringMethod"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_HighHighLimitAlarmLevel_MinimumValue
                },
                new Dependency
                {
                    TargetParameterId = "HighAlarmState",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = false,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AlarmAndRelayStatus"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_HighAlarmState_Value_Online
                },
                new Dependency
                {
                    TargetParameterId = "HighLimitAlarmLevel",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AIRange"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_HighLimitAlarmLevel_Value
                },
                new Dependency
                {
                    TargetParameterId = "HighLimitAlarmLevel",
                    TargetPropertyId = MinimumValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AIMeasuringMethod"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_HighLimitAlarmLevel_MinimumValue
                },
                new Dependency
                {
                    TargetParameterId = "LowAlarmState",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = false,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AlarmAndRelayStatus"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_LowAlarmState_Value_Online
                },
                new Dependency
                {
                    TargetParameterId = "LowLimitAlarmLevel",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AIRange"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_LowLimitAlarmLevel_Value
                },
                new Dependency
                {
                    TargetParameterId = "LowLimitAlarmLevel",
                    TargetPropertyId = MinimumValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AIMeasuringMethod"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_LowLimitAlarmLevel_MinimumValue
                },
                new Dependency
                {
                    TargetParameterId = "LowLowAlarmState",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = false,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AlarmAndRelayStatus"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_LowLowAlarmState_Value_Online
                },
                new Dependency
                {
                    TargetParameterId = "LowLowLimitAlarmLevel",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AIRange"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_LowLowLimitAlarmLevel_Value
                },
                new Dependency
                {
                    TargetParameterId = "LowLowLimitAlarmLevel",
                    TargetPropertyId = MinimumValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AIMeasuringMethod"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_LowLowLimitAlarmLevel_MinimumValue
                },
                new Dependency
                {
                    TargetParameterId = "AIThresholdValue",
                    TargetPropertyId = RawValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AIRange"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_AIThresholdValue_Value
                },
                new Dependency
                {
                    TargetParameterId = "AIThresholdValue",
                    TargetPropertyId = MinimumValuePropertyId,
                    IsOfflineDependency = true,
                    IsOnlineDependency = true,
                    SourceParameterIds = new[] {"AIMeasuringMethod"},
                    State = changeInfo,
                    Action = dependencyImplementationFacade.Update_AIThresholdValue_MinimumValue
                }
            };
        }
    }
}
