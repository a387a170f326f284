using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Cynorix.Datatypes.Modbus;
using Fdt;
using ApplicationId = Fdt.ApplicationId;
using static Fdt.UserInfo;
using SydaRio.DtmManager.Parameter.Dependencies;
using Telsarel.Dtm.Act20cGwt1.Shared.Definitions;
using Telsarel.Dtm.Act20cGwt1.Shared.Resources;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Resources;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Model
{
    /// <summary>
    /// Implementation of <see cref="IDeviceModelDefinition"/>.
    /// </summary>
    class DeviceModelDefinition : IDeviceModelDefinition
    {
        public DeviceModelDefinition(IDependencyImplementationFacade dependencyImplementationFacade)
        {
            Parameters = ParameterModel.CreateParameters();
            ModifyParameters();

            Dependencies = CreateDependencies(dependencyImplementationFacade);
            ModifyDependencies();

            Functions = CreateFunctionsDefinition();

            ValidationRules = CreateValidationRules();
        }

        /// <summary>
        /// Gets the parameter definitions.
        /// </summary>
        public IEnumerable<ParameterDefinition> Parameters
        {
            get; private set;
        }

        /// <summary>
        /// Gets the dependency definitions.
        /// </summary>
        public IEnumerable<Dependency> Dependencies
        {
            get; private set;
        }

        /// <summary>
        /// Gets the function definitions.
        /// </summary>
        public IEnumerable<FunctionItemInfo> Functions
        {
            get; private set;
        }

        /// <summary>
        /// Gets the validation rule definitions.
        /// </summary>
        public IEnumerable<ValidationRule> ValidationRules
        {
            get; private set;
        }

        public static string DetermineModuleType(uint productCode)
        {
            switch (productCode)
            {
                case 0:
                    return null;
                case 151024:
                    return "ACT20C-CMT-10-AO-RC";
                case 154999:
                    return "ACT20C-CMT-10-AO-RC";
                case 155003:
                    return "ACT20C-CMT-30-AO-RC";
                case 155004:
                    return "ACT20C-CMT-30-AO-RC";
                case 151042:
                    return "ACT20C-CMT-60-AO-RC";
                case 155002:
                    return "ACT20C-CMT-60-AO-RC";
                case 204484:
                    return "ACT20C-CML-10-AO-RC";
                default:
                    return BusinessLogicResources.UnknownModuleType;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by constructor.")]
        private static IEnumerable<ValidationRule> CreateValidationRules()
        {
            return new[]
            {
                new ValidationRule
                {
                    Action = ValidationActions.ValidateDeviceTag,
                    IsOfflineRule = true,
                    IsOnlineRule = true,
                    SourceParameterProperties = new[]
                    {
                        ParameterProperties.CreateValueProperty("DeviceTag")
                    },
                    TargetParameterId = "DeviceTag"
                },
                new ValidationRule
                {
                    Action = ValidationActions.ValidateTcpPort,
                    IsOfflineRule = true,
                    IsOnlineRule = true,
                    SourceParameterProperties = new[]
                    {
                        ParameterProperties.CreateValueProperty("TCPPort")
                    },
                    TargetParameterId = "TCPPort"
                },
                new ValidationRule
                {
                    Action = ValidationActions.ValidateSubnetMask,
                    IsOfflineRule = true,
                    IsOnlineRule = true,
                    SourceParameterProperties = new[]
                    {
                        ParameterProperties.CreateValueProperty("IPv4SubnetMask")
                    },
                    TargetParameterId = "IPv4SubnetMask"
                },
                new ValidationRule
                {
                    Action = ValidationActions.ValidateIpAddress,
                    IsOfflineRule = true,
                    IsOnlineRule = true,
                    SourceParameterProperties = new[]
                    {
                        ParameterProperties.CreateValueProperty("IPv4DefaultGateway")
                    },
                    TargetParameterId = "IPv4DefaultGateway"
                },
                new ValidationRule
                {
                    Action = ValidationActions.ValidateIpAddress,
                    IsOfflineRule = true,
                    IsOnlineRule = true,
                    SourceParameterProperties = new[]
                    {
                        ParameterProperties.CreateValueProperty("IPv4Address")
                    },
                    TargetParameterId = "IPv4Address"
                },
            };
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by constructor.")]
        private static IEnumerable<FunctionItemInfo> CreateFunctionsDefinition()
        {
            return new[] {
                new FunctionItemInfo() {
                    FunctionId = 10,
                    ApplicationId = ApplicationId.OnlineParameterization,
                    AvailableOffline = false,
                    AvailableOnline = true,
                    Label = UserInterfaceLabels.DtmFunction_OnlineParameterize_Label },
                new FunctionItemInfo() {
                    FunctionId = 8,
                    ApplicationId = ApplicationId.OfflineParameterization,
                    AvailableOffline = true,
                    AvailableOnline = true,
                    Label = UserInterfaceLabels.DtmFunction_OfflineParameterize_Label },
                new FunctionItemInfo() {
                    FunctionId = 4,
                    ApplicationId = ApplicationId.Diagnosis,
                    AvailableOffline = false,
                    AvailableOnline = true,
                    Label = UserInterfaceLabels.DtmFunction_Diagnosis_Label },
                new FunctionItemInfo() {
                    FunctionId = DefinedConstants.UpdateStationConfigurationDialogFunctionId,
                    AvailableOffline = false,
                    AvailableOnline = true,
                    IsHidden = false,
                    Label = BusinessLogicResources.UiFunction_UpdateStationConfig_Label + "...",
                    UserLevel = UserLevel.Maintenance },
                new FunctionItemInfo() {
                    FunctionId = DefinedConstants.RestoreFactoryDefaultsDialogFunctionId,
                    AvailableOffline = false,
                    AvailableOnline = true,
                    IsHidden = false,
                    Label = UserInterfaceLabels.DtmFunction_RestoreFactoryDefaults_Label + "...",
                    UserLevel = UserLevel.Maintenance },
                new FunctionItemInfo() {
                    FunctionId = DefinedConstants.FirmwareUpdateFunctionId,
                    AvailableOffline = false,
                    AvailableOnline = true,
                    IsHidden = false,
                    Label = UserInterfaceLabels.DtmFunction_FirmwareUpdate_Label + "...",
                    UserLevel = UserLevel.Maintenance },
                new FunctionItemInfo() {
                    FunctionId = DefinedConstants.LocalizeDeviceFunctionId,
                    AvailableOffline = false,
                    AvailableOnline = true,
                    IsHidden = false,
                    Label = BusinessLogicResources.UiFunction_LocalizeDevice_Label + "...",
                    UserLevel = UserLevel.Maintenance },
                new FunctionItemInfo() {
                    FunctionId = DefinedConstants.ExportModbusTableCommandFunctionId,
                    AvailableOffline = true,
                    AvailableOnline = true,
                    IsHidden = false,
                    Label = BusinessLogicResources.Function_ExportModbusTable_Label + "...",
                    IsCommandFunction = true,
                    UserLevel = UserLevel.Maintenance },
            };
        }

        private void ModifyParameters()
        {
            var orderNumberDefinition = (ValueParameterDefinition<string>)Parameters.First(definition => definition.Id == "OrderNumber");
            orderNumberDefinition.DefaultValue = BusinessLogicResources.OrderNumber_Value;
        }

        private void ModifyDependencies()
        {
            foreach (Dependency dependency in Dependencies.Where(dependency => dependency.TargetPropertyId == 14 && dependency.TargetParameterId == "ActiveIPv4Address"))
            {
                dependency.IsOnlineDependency = false;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("T4", "x")]
        private static IEnumerable<Dependency> CreateDependencies(IDependencyImplementationFacade dependencyImplementationFacade)
        {
            var parameterDependencyState = new ChangeInfo();

            return new[] {
                new Dependency {
                     TargetParameterId = "IPv4Address",
                     TargetPropertyId = 20,
                     IsOfflineDependency = true,
                     IsOnlineDependency = true,
                     SourceParameterIds = new[] { "IPv4AddressAssignmentMode" },
                     State = parameterDependencyState,
                     Action = dependencyImplementationFacade.Update_IPv4Address_Visible
                },
                new Dependency {
                     TargetParameterId = "IPv4Address",
                     TargetPropertyId = 14,
                     IsOfflineDependency = true,
                     IsOnlineDependency = true,
                     SourceParameterIds = new[] { "IPv4AddressAssignmentMode", "ActiveIPv4Address" },
                     State = parameterDependencyState,
                     Action = dependencyImplementationFacade.Update_IPv4Address_Value
                },
                new Dependency {
                     TargetParameterId = "IPv4SubnetMask",
                     TargetPropertyId = 20,
                     IsOfflineDependency = true,
                     IsOnlineDependency = true,
                     SourceParameterIds = new[] { "IPv4AddressAssignmentMode" },
                     State = parameterDependencyState,
                     Action = dependencyImplementationFacade.Update_IPv4SubnetMask_Visible
                },
                new Dependency {
                     TargetParameterId = "IPv4SubnetMask",
                     TargetPropertyId = 14,
                     IsOfflineDependency = true,
                     IsOnlineDependency = true,
                     SourceParameterIds = new[] { "IPv4AddressAssignmentMode" },
                     State = parameterDependencyState,
                     Action = dependencyImplementationFacade.Update_IPv4SubnetMask_Value
                },
                new Dependency {
                     TargetParameterId = "IPv4DefaultGateway",
                     TargetPropertyId = 20,
                     IsOfflineDependency = true,
                     IsOnlineDependency = true,
                     SourceParameterIds = new[] { "IPv4AddressAssignmentMode" },
                     State = parameterDependencyState,
                     Action = dependencyImplementationFacade.Update_IPv4DefaultGateway_Visible
                },
                new Dependency {
                     TargetParameterId = "IPv4DefaultGateway",
                     TargetPropertyId = 14,
                     IsOfflineDependency = true,
                     IsOnlineDependency = true,
                     SourceParameterIds = new[] { "IPv4AddressAssignmentMode" },
                     State = parameterDependencyState,
                     Action = dependencyImplementationFacade.Update_IPv4DefaultGateway_Value
                },
                new Dependency {
                     TargetParameterId = "ActiveIPv4Address",
                     TargetPropertyId = 20,
                     IsOfflineDependency = true,
                     IsOnlineDependency = true,
                     SourceParameterIds = new[] { "IPv4AddressAssignmentMode" },
                     State = parameterDependencyState,
                     Action = dependencyImplementationFacade.Update_ActiveIPv4Address_Visible
                },
                new Dependency {
                     TargetParameterId = "ActiveIPv4Address",
                     TargetPropertyId = 14,
                     IsOfflineDependency = true,
                     IsOnlineDependency = true,
                     SourceParameterIds = new[] { "IPv4AddressAssignmentMode", "IPv4Address" },
                     State = parameterDependencyState,
                     Action = dependencyImplementationFacade.Update_ActiveIPv4Address_Value
                },
                new Dependency {
                     TargetParameterId = "ActiveIPv4SubnetMask",
                     TargetPropertyId = 20,
                     IsOfflineDependency = true,
                     IsOnlineDependency = true,
                     SourceParameterIds = new[] { "IPv4AddressAssignmentMode" },
                     State = parameterDependencyState,
                     Action = dependencyImplementationFacade.Update_ActiveIPv4SubnetMask_Visible
                },
                new Dependency {
                     TargetParameterId = "ActiveIPv4DefaultGateway",
                     TargetPropertyId = 20,
                     IsOfflineDependency = true,
                     IsOnlineDependency = true,
                     SourceParameterIds = new[] { "IPv4AddressAssignmentMode" },
                     State = parameterDependencyState,
                     Action = dependencyImplementationFacade.Update_ActiveIPv4DefaultGateway_Visible
                }
            };
        }
    }
}
