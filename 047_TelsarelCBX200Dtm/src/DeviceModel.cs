/*
 * Builds and registers the parts of the CBX200 device DTM through the DeviceModelBase override
 * hooks. Each Create method constructs its objects, passing this model to them, and hands them to
 * the base class with the matching Set call. CreateCommunicationObjects sets up the serial port
 * access, the child communication channel and the channel handler, and it also sets
 * ActiveChildConnections. CreateOfflineDataset sets ChildList, which LoadOfflineDataset and
 * MapChildren use later. CustomInitialize loads the identification XML from the DTM root folder
 * into the shared list.
 */
using System;
using System.Collections.Generic;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Custom;
using Fdt;
using Fdt.Frame;
using Cynorix.Dtm;
using SydaRio.DtmManager.ParameterExposure;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model;
using Cynorix.Dtm.Network;
using Cynorix.Communication;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Telsarel.CBX200.Dtm.ParameterExposure;
using System.Windows;
using Telsarel.CBX200.Dtm.Communication;
using ApplicationId = Fdt.ApplicationId;
using UiFunction = Cynorix.Dtm.Functions.UiFunction;

namespace Telsarel.CBX200.Dtm
{
    [DtmDeviceModel]
    public class DeviceModel : DeviceModelBase
    {
        /// <summary>
        /// Used both as the id of the only UI function offered and as the default function id.
        /// </summary>
        private const int ConfigurationFunctionId = 8;

        #region Public Members

        public SerialPortAccess SerialPortAccessor;
        /// <summary>
        /// Null until CreateCommunicationObjects runs. ConnectionCount reads its Count, so reading
        /// ConnectionCount before then throws NullReferenceException.
        /// </summary>
        public Dictionary<Guid, AbortCallback> ActiveChildConnections;
        public bool CommunicationAborted;

        #endregion

        #region Public Properties

        public int ConnectionCount
        {
            get
            {
                return this.ActiveChildConnections.Count;
            }
        }

        /// <summary>
        /// Set only in CreateOfflineDataset. LoadOfflineDataset and MapChildren dereference it, so
        /// they need that hook to have run first.
        /// </summary>
        public CustomChildList<ProtocolDeviceAddress, CustomChildDtmInfo<ProtocolDeviceAddress>> ChildList { get; private set; }

        #endregion Public Properties

        #region DeviceModelBase Members
        protected override void CreateCommunicationObjects()
        {
            SerialPortAccessor = new SerialPortAccess(DtmComponent.Logger);
            // The three child helpers each get this model and are grouped into one channel, which
            // handles child communication, sub-topology and scanning.
            var ChildCommunicationChannel = new Cynorix.Dtm.CommonComponent.Contract.Topology.ChildCommunicationChannel
                (
                    new Telsarel.CBX200.Dtm.Communication.ChildCommunication(this),
                    new Telsarel.CBX200.Dtm.Communication.ChildSubTopology(this),
                    new Telsarel.CBX200.Dtm.Communication.ChildScanning(this)
                );
            SetChildCommunicationChannel(ChildCommunicationChannel);
            var ChildDtmEvents = new Telsarel.CBX200.Dtm.Communication.ChildDtmEvents(this);
            SetChildDtmEvents(ChildDtmEvents);
            Telsarel.CBX200.Dtm.Communication.CommunicationHandler channelHandler = new Telsarel.CBX200.Dtm.Communication.CommunicationHandler(this);
            // The handler's channel configurations are published to the component before the
            // handler itself is registered.
            DtmComponent.Channels.SetCommunicationChannels(channelHandler.GetChannelConfigurations());
            SetCommunicationHandler(channelHandler);
            // Communication state is reset to no child connections and not aborted each time this
            // hook runs.
            this.ActiveChildConnections = new Dictionary<Guid, AbortCallback>();
            this.CommunicationAborted = false;
        }

        protected override void CreateDtmMessagingConnector()
        {
        }

        protected override void CreateIOConfigObjects()
        {
            var processImage = new Telsarel.CBX200.Dtm.Communication.ProcessImage(this);
            SetProcessImage(processImage);

            var networkInfoValidation = new Telsarel.CBX200.Dtm.Communication.NetworkInfoValidation(this);
            SetNetworkInfoValidation(networkInfoValidation);
        }

        protected override void CreateOfflineDataset()
        {
            var datasetModel = new Telsarel.CBX200.Dtm.OfflineDataset(this);
            // Parameters are set up before the dataset is handed to the base class.
            datasetModel.SetupParameters();

            SetOfflineDataset(datasetModel);
            // The child list wraps the component's dataset, so ChildList.Load and Map work on data
            // stored there.
            ChildList = new CustomChildList<ProtocolDeviceAddress, CustomChildDtmInfo<ProtocolDeviceAddress>>(DtmComponent.Dataset);
        }

        protected override void CreateOnlineDataset()
        {
        }

        protected override void CreateParameterExposureObjects()
        {
            var hardwareInformation = new Telsarel.CBX200.Dtm.Communication.HardwareInformation(this);
            SetHardwareInformation(hardwareInformation);

            var instanceData = new Telsarel.CBX200.Dtm.ParameterExposure.InstanceData(this);

            // The instance data is marked as modifiable inside the DTM before it is registered.
            instanceData.SetInstanceDataState(Cynorix.Dtm.DataAccess.ModificationInDtm.ModificationInDtmSupported);
            SetInstanceData(instanceData);
            var cbxReporting = new Telsarel.CBX200.Dtm.ParameterExposure.CbxReporting(this);
            SetReporting(cbxReporting);
        }

        protected override void CreatePorts()
        {
            var portsProvider = new Telsarel.CBX200.Dtm.Ports.PortsProvider(this);
            SetPorts(portsProvider);
        }

        protected override void CreateResources()
        {
            ResXResourceTranslator resourceTranslator = new ResXResourceTranslator("", typeof(Telsarel.CBX200.Dtm.Shared.CBX200TextResources));

            AddResourceTranslator(resourceTranslator);
        }

        protected override void CreateUiAdapter()
        {
            var userInterfaceConnector = new Telsarel.CBX200.Dtm.ParameterExposure.UserInterfaceConnector(this);
            SetUserInterfaceAdapter(userInterfaceConnector);
        }

        protected override void CustomInitialize()
        {
            var DeviceDetail = new DeviceIdentificationInformationDetails();
            // The details object is discarded, but the entries it loads go into the static list,
            // so later lookups through any instance see them. Each run of this hook adds the
            // file's devices again.
            DeviceDetail.LoadDeviceIdentificationInformation(System.IO.Path.Combine(DtmComponent.RuntimeInformation.DtmRootPath, "CbxDtmIdentification.xml"));
            this.SetSupportedAuditTrail(SupportedAuditTrail.NotSupported);
        }

        protected override void CreateCommandFunctions()
        {
            
        }

        /// <summary>
        /// Publishes a single engineering UI function with Configuration as its title and makes it
        /// the default. Its enabled state comes from GetOfflineUiFunctionState when this method
        /// runs.
        /// </summary>
        protected override void InitializeFunctionInfo()
        {
            FunctionInfo functionInfo = new FunctionInfo { FunctionItems = new FdtList<FunctionItem>() };
            bool uiFunctionState = this.GetOfflineUiFunctionState(ConfigurationFunctionId);
            UiFunction uiFunction = new UiFunction(
                ConfigurationFunctionId,
                Telsarel.CBX200.Dtm.Shared.CBX200TextResources.Configuration,
                uiFunctionState, false ) { ApplicationId = ApplicationId.Engineering };
       
            functionInfo.FunctionItems.Add(uiFunction);
            functionInfo.DefaultFunctionId = ConfigurationFunctionId;
            SetFunctionInfo(functionInfo);

        }

        protected override void LoadOfflineDataset()
        {
            // The base dataset is loaded first, so ChildList.Load reads the loaded dataset.
            base.LoadOfflineDataset();
            ChildList.Load();
        }

        /// <summary>
        /// Returns true while the UI adapter reports that the function has not yet run, so the
        /// configuration function is enabled only before its first execution.
        /// </summary>
        private bool GetOfflineUiFunctionState(int functionId)
        {
            return !this.UserInterfaceAdapter.HasUiFunctionExecuted(functionId);
        }
        #endregion

        #region Child Handling
        protected override void MapChildren(FdtList<ChangedTopologyNodes> newChildTopology)
        {
            // Passes the changed topology nodes straight to the child list, which needs
            // CreateOfflineDataset to have run.
            ChildList.Map(newChildTopology);
        }
        #endregion Child Handling
    }
}
