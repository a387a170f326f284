/*
 * Builds the list of functions that the frame shows for this device and hands it to the
 * common-component function controller. UpdateFunctions walks every function in the device model
 * definition and decides whether each one is enabled from the communication state, the user level
 * and, for UI functions, the open-UI check. It wraps each one as a command or UI function item. It
 * also picks a default function from three application ids that the constructor resolves once. The
 * whole list is rebuilt on every connection state change event, so the enabled flags follow the
 * device going online or offline.
 */
using System;
using System.Collections.Generic;
using Fdt;
using ApplicationId = Fdt.ApplicationId;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.Functions;
using static Fdt.UserInfo;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Common.BusinessLogic
{
    public class FunctionControllerBase : IFunctionController
    {
        private readonly IDeviceModelDefinition _deviceModelDefinition;
        private readonly Func<CommunicationState> _communicationStateGetter;
        private readonly Cynorix.Dtm.CommonComponent.Contract.IFunctionController _functionController;
        /// <summary>
        /// Called with a function id; a true result disables that UI function. It is never
        /// consulted for command functions.
        /// </summary>
        private readonly Func<int, bool> _openUiCheck;
        /// <summary>
        /// Resolved once in the constructor and nullable, so the chosen default function id can be
        /// null.
        /// </summary>
        private readonly int? _onlineParameterizeId;
        private readonly int? _offlineParameterizeId;
        private readonly int? _diagnosisId;
        private readonly UserLevel _userLevel;

        public FunctionControllerBase(Cynorix.Dtm.CommonComponent.Contract.IFunctionController functionController, Func<int, bool> openUiCheck, IDeviceModelDefinition deviceModelDefinition, Func<CommunicationState> communicationStateGetter, IEventAggregator eventAggregator, UserLevel userLevel)
        {
            _functionController = functionController;
            _openUiCheck = openUiCheck;
            _deviceModelDefinition = deviceModelDefinition;
            _communicationStateGetter = communicationStateGetter;
            _userLevel = userLevel;
            // Every connection state change triggers a full UpdateFunctions pass.
            eventAggregator.ConnectionStateChanged += HandleConnectionStateChanged;

            _onlineParameterizeId = _deviceModelDefinition.Functions.GetFunctionId(ApplicationId.OnlineParameterization);
            _offlineParameterizeId = _deviceModelDefinition.Functions.GetFunctionId(ApplicationId.OfflineParameterization);
            _diagnosisId = _deviceModelDefinition.Functions.GetFunctionId(ApplicationId.Diagnosis);

            _userLevel = userLevel;
        }

        public void UpdateFunctions()
        {
            var functionInfo = new FunctionInfo
            {
                FunctionItems = new FdtList<FunctionItem>()
            };
            var communicationState = _communicationStateGetter();
            // Disturbed counts as online just as Running does.
            var dtmIsOnline = communicationState == CommunicationState.Running || communicationState == CommunicationState.Disturbed;
            foreach (var functionItemInfo in _deviceModelDefinition.Functions)
            {
                var enabled = false;
                // An item is enabled only if the device is online or the function is available
                // offline, and the user level is at least the function's level. For example, when
                // offline, an item with AvailableOffline false is disabled whatever the user
                // level.
                if (dtmIsOnline || functionItemInfo.AvailableOffline)
                    if (_userLevel >= functionItemInfo.UserLevel)
                        if (functionItemInfo.IsCommandFunction)
                            enabled = true;
                        else
                            enabled = !_openUiCheck(functionItemInfo.FunctionId);
                FunctionItem functionItem;
                if (functionItemInfo.IsCommandFunction)
                    functionItem = new CommandFunction(functionItemInfo.FunctionId, functionItemInfo.Label, enabled, functionItemInfo.IsHidden);
                else
                    functionItem = new UiFunction(functionItemInfo.FunctionId, functionItemInfo.Label, enabled, functionItemInfo.IsHidden)
                    {
                        ApplicationId = functionItemInfo.ApplicationId
                    };
                functionInfo.FunctionItems.Add(functionItem);
            }
            functionInfo.DefaultFunctionId = GetDefaultFunctionId(_deviceModelDefinition.Functions, dtmIsOnline);
            _functionController.SetFunctions(functionInfo);
        }

        private int? GetDefaultFunctionId(IEnumerable<FunctionItemInfo> functions, bool dtmIsOnline)
        {
	        // Online with the ParameterizationAndConfiguration level defaults to online
	        // parameterization, and online with any other level defaults to diagnosis. Offline
	        // always defaults to offline parameterization.
	        if (dtmIsOnline)
	        {
		        if (_userLevel != UserLevel.ParameterizationAndConfiguration)
			        return _diagnosisId;
		        return _onlineParameterizeId;
	        }
	        return _offlineParameterizeId;
        }

        private void HandleConnectionStateChanged(object sender, EventArgs e)
        {
            UpdateFunctions();
        }
    }
}
