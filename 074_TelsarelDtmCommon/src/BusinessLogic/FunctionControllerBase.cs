/*
 * Builds the DTM's function list from the device model definition and passes it to the DTM
 * component. The constructor caches the user level and the ids of the online parameterization,
 * offline parameterization and diagnosis functions. UpdateFunctions then decides each function's
 * availability from the online state, user level and UI state, wraps it as a command or UI
 * function item, and sets a default function id. Both methods use the level cached at
 * construction.
 */
using Fdt;
using Cynorix.Dtm;
using Fdt.UserInfo;
using SydaRio.DtmManager.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.CommonComponent.Contract;
using System;
using System.Linq;
using System.Collections.Generic;
using Resources = Telsarel.Dtm.Common.Resources;

namespace Telsarel.Dtm.Common.BusinessLogic
{
    /// <summary>
    /// Controls which functions are available for the DTM.
    /// </summary>
    public class FunctionControllerBase : IFunctionController
    {
        private readonly CommunicationProviderBase _communicationProvider;
        private readonly IDeviceModelDefinition _deviceModelDefinition;
        /// <summary>
        /// GetFunctionId returns int?, and GetDefaultFunctionId returns these ids unchanged, so a
        /// null id here becomes a null default function id.
        /// </summary>
        private readonly int? _diagnosisId;
        private readonly IDtmComponent _dtmComponent;
        private readonly int? _offlineParameterizeId;
        private readonly int? _onlineParameterizeId;
        private readonly UserInterfaceConnector _userInterfaceConnector;
        private readonly UserLevel _userLevel;
 
        public FunctionControllerBase(CommunicationProviderBase communicationProvider, IDtmComponent dtmComponent, UserInterfaceConnector userInterfaceConnector, IDeviceModelDefinition deviceModelDefinition)
        {
            _communicationProvider = communicationProvider;
            _dtmComponent = dtmComponent;
            _userInterfaceConnector = userInterfaceConnector;
            _deviceModelDefinition = deviceModelDefinition;
            // Read once here; UpdateFunctions and GetDefaultFunctionId never read the user level
            // again.
            _userLevel = dtmComponent.RuntimeInformation.UserInfo.Level;
            _onlineParameterizeId = _deviceModelDefinition.Functions.GetFunctionId(ApplicationId.OnlineParameterization);
            _offlineParameterizeId = _deviceModelDefinition.Functions.GetFunctionId(ApplicationId.OfflineParameterization);
            _diagnosisId = _deviceModelDefinition.Functions.GetFunctionId(ApplicationId.Diagnosis);
        }

        public virtual void UpdateFunctions()
        {
            FunctionInfo functionInfo = new FunctionInfo
            {
                FunctionItems = new FdtList<FunctionItem>()
            };

            // Queried once per update, so every item and the default id are based on the same
            // online state.
            bool dtmIsOnline = _communicationProvider.IsDtmOnline();

            foreach(FunctionItemInfo function in _deviceModelDefinition.Functions)
            {
                bool available = false;
                // Three gates in order: online, or usable offline; then the user level is at least
                // the function's level; then the function type. For example, while offline, a
                // function that is not AvailableOffline stays unavailable at any user level.
                if(dtmIsOnline || function.AvailableOffline)
                {
                    if(_userLevel >= function.UserLevel)
                    {
                        // Command functions need to be available if they are "disabled" in the UI or not.
                        // Normal functions need to be available only if the function is not in the UI.
                        if(function.IsCommandFunction)
                        {
                            available = true;
                        }
                        else
                        {
                            // A UI function becomes unavailable once the connector reports it
                            // executed, and becomes available again when it no longer does.
                            available = !_userInterfaceConnector.HasUiFunctionExecuted(function.FunctionId);
                        }
                    }
                }

                FunctionItem functionItem;
                if(function.IsCommandFunction)
                {
                    functionItem = new CommandFunction(function.FunctionId, function.Label, available, function.IsHidden);
                }
                else
                {
                    functionItem = new UiFunction(function.FunctionId, function.Label, available, function.IsHidden)
                    {
                        ApplicationId = function.ApplicationId
                    };
                }

                // Every defined function gets an item, including unavailable ones, which are sent
                // with available set to false.
                functionInfo.FunctionItems.Add(functionItem);
            }

            functionInfo.DefaultFunctionId = GetDefaultFunctionId(_deviceModelDefinition.Functions, dtmIsOnline);
            _dtmComponent.Functions.SetFunctions(functionInfo);
        }

        /// <summary>
        /// Gets the id of the default function from the available functions.
        /// </summary>
        /// <param name="functions">The functions.</param>
        /// <param name="dtmIsOnline">A value indicating whether the dtm is online.</param>
        /// <returns>The default function id.</returns>
        protected virtual int? GetDefaultFunctionId(IEnumerable<FunctionItemInfo> functions, bool dtmIsOnline)
        {
            if(dtmIsOnline)
            {
                // Online, diagnosis is the default for any user level except Engineer. For
                // example, an Engineer with a diagnosis id gets the online parameterization id
                // instead.
                if(_diagnosisId != null && _userLevel != UserLevel.Engineer)
                {
                    return _diagnosisId;
                }

                return _onlineParameterizeId;
            }

            // Offline always defaults to offline parameterization, whatever the user level.
            return _offlineParameterizeId;
        }
	}
}
