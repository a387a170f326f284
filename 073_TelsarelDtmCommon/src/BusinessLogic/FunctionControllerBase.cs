namespace Telsarel.Dtm.Common.BusinessLogic
{
    using System;

    using Fdt;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract;
    using Cynorix.Dtm.Functions;

    using SydaRio.DtmManager.Communication;

    using Telsarel.Dtm.Common.BusinessLogic.Model;
    using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

    /// <summary>
    /// An implementation of <see cref="IFunctionController"/> that uses the simple <see cref="FunctionInfo" /> and updates its
    /// functions items based on connection state.
    /// The list of functions must be provided by the devices <see cref="IDeviceModelDefinition" />.
    /// Functions are updated on the <see cref="IUserInformationNotifier.RuntimeConfigurationChanged" /> and <see cref="IUserInformationNotifier.RuntimeGlobalConfigurationChanged" />.
    /// </summary>
    public class FunctionControllerBase : IFunctionController
    {
        private readonly CommunicationProviderBase _communicationProvider;
        private readonly IDtmComponent _dtmComponent;
        private readonly UserInterfaceConnector _userInterfaceConnector;
        private readonly IDeviceModelDefinition _deviceModelDefinition;

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionControllerBase" /> class.
        /// </summary>
        /// <param name="communicationProvider">The communication provider.</param>
        /// <param name="dtmComponent">The DTM component.</param>
        /// <param name="userInterfaceConnector">The user interface connector.</param>
        /// <param name="deviceModelDefinition">The device model definition.</param>
        public FunctionControllerBase(CommunicationProviderBase communicationProvider, IDtmComponent dtmComponent, UserInterfaceConnector userInterfaceConnector, IDeviceModelDefinition deviceModelDefinition)
        {
            _communicationProvider = communicationProvider;
            _dtmComponent = dtmComponent;
            _userInterfaceConnector = userInterfaceConnector;
            _deviceModelDefinition = deviceModelDefinition;
        }

        /// <summary>
        /// Updates the functions based on the online state of the device.
        /// </summary>
        public virtual void UpdateFunctions()
        {
            // A new list is built on every call and replaces the whole function set, so items left
            // out of the definition disappear from the menu.
            var info = new FunctionInfo { FunctionItems = new FdtList<FunctionItem>() };
            // TechParamOnline is the default. Only an IoData item, while the DTM is online and the
            // user is Expert, changes it.
            var defaultFunctionId = (int)FunctionNames.TechParamOnline;
            var paramUserLevel = _dtmComponent.RuntimeInformation.UserInfo;

            foreach (var functionItem in _deviceModelDefinition.Functions)
            {
                // Items available offline are enabled unless they have already executed, whatever
                // the connection state. All other items also need the DTM to be online.
                // AvailableOnline is not read here.
                var isFunctionEnabled = functionItem.AvailableOffline
                                  ? this.GetOfflineUiFunctionState(functionItem.FunctionId)
                                  : this.GetOnlineUiFunctionState(functionItem.FunctionId);

                // if the user level is the lowest one then disable firmware update and addressing
                if (paramUserLevel.Level == UserInfo.UserLevel.Low)
                {
                    if (functionItem.FunctionId == (int)FunctionNames.AutoAddressingOnline || functionItem.FunctionId == (int)FunctionNames.FirmwareWizard
                        || functionItem.FunctionId == (int)FunctionNames.SetAddressOnline)
                    {
                        isFunctionEnabled = false;
                    }
                }

                var fc = new UiFunction(functionItem.FunctionId, functionItem.Label, isFunctionEnabled, false) { ApplicationId = functionItem.ApplicationId };

                if (functionItem.FunctionId == (int)FunctionNames.TechParamOnline)
                {
                    if (!this._communicationProvider.IsDtmOnline())
                    {
                        // setting Online functions to default when device is offline
                        defaultFunctionId = functionItem.FunctionId;
                    }
                }
                else if (functionItem.FunctionId == (int)FunctionNames.IoData && this._communicationProvider.IsDtmOnline() && paramUserLevel.Level == UserInfo.UserLevel.Expert)
                {
                    // setting Process data online(Only ExportLevel) functions to default when device is online
                    defaultFunctionId = functionItem.FunctionId;
                }

                info.FunctionItems.Add(fc);
            }

            // A zero id is treated as no default, and DefaultFunctionId is left unset.
            if (defaultFunctionId != 0)
            {
                info.DefaultFunctionId = defaultFunctionId;
            }

            this._dtmComponent.Functions.SetFunctions(info);
        }

        /// <summary>
        /// Gets the offline UI function state.
        /// </summary>
        /// <param name="functionId">The function id.</param>
        /// <returns>True if the function is available, of false otherwise.</returns>
        protected bool GetOfflineUiFunctionState(int functionId)
        {
            // An executed function stays disabled for as long as HasUiFunctionExecuted reports it.
            return !_userInterfaceConnector.HasUiFunctionExecuted(functionId);
        }

        /// <summary>
        /// Gets the online UI function state.
        /// </summary>
        /// <param name="functionId">The function id.</param>
        /// <returns>True if the function is available, of false otherwise.</returns>
        protected bool GetOnlineUiFunctionState(int functionId)
        {
            // Offline always disables the function, before the executed check runs.
            if (!_communicationProvider.IsDtmOnline())
            {
                return false;
            }

            if (_userInterfaceConnector.HasUiFunctionExecuted(functionId))
            {
               return false;
            }

            return true;
        }
    }
}
