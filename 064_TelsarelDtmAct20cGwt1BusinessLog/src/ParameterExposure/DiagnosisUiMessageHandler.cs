/*
 * Serves the diagnosis view of a gateway station. It answers an init request with a snapshot of
 * diagnosis and identification data, runs the update-station-configuration command, and pushes
 * fresh data to the UI when online parameters change. The constructor registers for cyclic updates
 * and subscribes to parameter-change events, and Unregister releases both along with the
 * connection handle that the init request opens. Diagnosis data is always built from the online
 * dataset in a fixed order: first the station module list, then the gateway diagnosis items, whose
 * text bodies list modules taken from that station list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using static Fdt.UserInfo;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.Model;
using Telsarel.Dtm.Act20cGwt1.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Act20cGwt1.Shared.Messages;
using Telsarel.Dtm.Act20cGwt1.Shared.Resources;
using Telsarel.Dtm.Common;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.Resources;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using DataSource = SydaRio.DtmManager.ParameterExposure.DataSource;
using DiagnosisItem = Telsarel.Dtm.Common.BusinessLogic.Messages.DiagnosisItem;
using CommandItem = Telsarel.Dtm.Common.BusinessLogic.Messages.CommandItem;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.ParameterExposure
{
   /// <summary>
   /// One instance serves one diagnosis UI instance, identified by the invoke id given at
   /// construction. The caller must call Unregister when that UI goes away, because the constructor
   /// already holds an event subscription and an update registration.
   /// </summary>
   internal class DiagnosisUiMessageHandler : IUiMessageHandler
   {
      /// <summary>
      /// The same id is put on every command item offered to the UI and is matched against incoming
      /// InvokeCommandRequest ids, so one constant keeps both sides consistent.
      /// </summary>
      private const int UpdateStationConfigurationCommandId = 1;

      private readonly IIdentificationDataService _identificationDataService;
      private readonly IInternalModbusCommunication _internalCommunication;
      private readonly IDtmComponentAsync _dtmComponent;
      private readonly OnlineParameterModel _onlineDataset;
      private readonly IDeviceCommunicationAsync _deviceCommunication;
      private readonly IEventAggregator _eventAggregator;

      /// <summary>
      /// Captured once at construction, so the commands offered follow the user level of that
      /// moment and not any later change.
      /// </summary>
      private readonly bool _userLevelIsEngineer;
      /// <summary>
      /// Registration returned by RegisterForUpdates, held only so that Unregister can dispose it.
      /// </summary>
      private readonly IDisposable _updateHandle;
      /// <summary>
      /// Used by StopCommunicationCallback to close exactly this handler's UI instance.
      /// </summary>
      private readonly Guid _invokeId;

      /// <summary>
      /// Set while the update-station-configuration dialog is open, so a repeated command request
      /// in that time returns a response without opening a second dialog.
      /// </summary>
      private bool _commandIsActive;
      /// <summary>
      /// Null until the first init request has opened a connection, which is why Unregister
      /// disposes it with a null check.
      /// </summary>
      private IConnectionHandle<ModbusTransactionRequest, ModbusTransactionResponse> _communicationHandle;

      /// <summary>
      /// Serves two purposes: these ids are refreshed from the device on init, and they filter
      /// parameter-change events in HandleParameterChanged. The gateway entries come first, then
      /// DeviceTag, then six entries for each of slots 01 to 32 (13 + 1 + 192 = 206 ids). Slot
      /// names must match the two-digit names built in GetStationDiagnosisInfo, e.g. slot 7 is read
      /// as "CCDeviceNE107DeviceStatus07", or those values are neither refreshed nor trigger
      /// updates.
      /// </summary>
      private static readonly string[] DiagnosisParameterIds = 
      {
         "NE107DeviceStatusGateway",
         "NE107PrimDiagStatus01NewCCDevice",
         "NE107PrimDiagStatus02MissingCCDevice",
         "NE107PrimDiagStatus03InvalidCCDevice",
         "NE107PrimDiagStatus04DuplicateCCDeviceAddress",
         "NE107PrimDiagStatus05GatewayFault",
         "NE107PrimDiagStatus06NoLinkAtRemoteBus",
         "NE107PrimDiagStatus07SyncInProgress",
         "NE107PrimDiagStatus08LocalBusCommDisturbed",
         "PowerStatusLEDStatus",
         "StationStatusLEDStatus",
         "DeviceOperationTime",
         "NE107StationStatus",

         "DeviceTag",

         "CCDeviceNE107DeviceStatus01",
         "ReferenceListIdString1Device01",
         "ReferenceListIdString2Device01",
         "ReferenceListIdString3Device01",
         "ReferenceListIdString4Device01",
         "ReferenceListProductCode01",
         "CCDeviceNE107DeviceStatus02",
         "ReferenceListIdString1Device02",
         "ReferenceListIdString2Device02",
         "ReferenceListIdString3Device02",
         "ReferenceListIdString4Device02",
         "ReferenceListProductCode02",
         "CCDeviceNE107DeviceStatus03",
         "ReferenceListIdString1Device03",
         "ReferenceListIdString2Device03",
         "ReferenceListIdString3Device03",
         "ReferenceListIdString4Device03",
         "ReferenceListProductCode03",
         "CCDeviceNE107DeviceStatus04",
         "ReferenceListIdString1Device04",
         "ReferenceListIdString2Device04",
         "ReferenceListIdString3Device04",
         "ReferenceListIdString4Device04",
         "ReferenceListProductCode04",
         "CCDeviceNE107DeviceStatus05",
         "ReferenceListIdString1Device05",
         "ReferenceListIdString2Device05",
         "ReferenceListIdString3Device05",
         "ReferenceListIdString4Device05",
         "ReferenceListProductCode05",
         "CCDeviceNE107DeviceStatus06",
         "ReferenceListIdString1Device06",
         "ReferenceListIdString2Device06",
         "ReferenceListIdString3Device06",
         "ReferenceListIdString4Device06",
         "ReferenceListProductCode06",
         "CCDeviceNE107DeviceStatus07",
         "ReferenceListIdString1Device07",
         "ReferenceListIdString2Device07",
         "ReferenceListIdString3Device07",
         "ReferenceListIdString4Device07",
         "ReferenceListProductCode07",
         "CCDeviceNE107DeviceStatus08",
         "ReferenceListIdString1Device08",
         "ReferenceListIdString2Device08",
         "ReferenceListIdString3Device08",
         "ReferenceListIdString4Device08",
         "ReferenceListProductCode08",
         "CCDeviceNE107DeviceStatus09",
         "ReferenceListIdString1Device09",
         "ReferenceListIdString2Device09",
         "ReferenceListIdString3Device09",
         "ReferenceListIdString4Device09",
         "ReferenceListProductCode09",
         "CCDeviceNE107DeviceStatus10",
         "ReferenceListIdString1Device10",
         "ReferenceListIdString2Device10",
         "ReferenceListIdString3Device10",
         "ReferenceListIdString4Device10",
         "ReferenceListProductCode10",
         "CCDeviceNE107DeviceStatus11",
         "ReferenceListIdString1Device11",
         "ReferenceListIdString2Device11",
         "ReferenceListIdString3Device11",
         "ReferenceListIdString4Device11",
         "ReferenceListProductCode11",
         "CCDeviceNE107DeviceStatus12",
         "ReferenceListIdString1Device12",
         "ReferenceListIdString2Device12",
         "ReferenceListIdString3Device12",
         "ReferenceListIdString4Device12",
         "ReferenceListProductCode12",
         "CCDeviceNE107DeviceStatus13",
         "ReferenceListIdString1Device13",
         "ReferenceListIdString2Device13",
         "ReferenceListIdString3Device13",
         "ReferenceListIdString4Device13",
         "ReferenceListProductCode13",
         "CCDeviceNE107DeviceStatus14",
         "ReferenceListIdString1Device14",
         "ReferenceListIdString2Device14",
         "ReferenceListIdString3Device14",
         "ReferenceListIdString4Device14",
         "ReferenceListProductCode14",
         "CCDeviceNE107DeviceStatus15",
         "ReferenceListIdString1Device15",
         "ReferenceListIdString2Device15",
         "ReferenceListIdString3Device15",
         "ReferenceListIdString4Device15",
         "ReferenceListProductCode15",
         "CCDeviceNE107DeviceStatus16",
         "ReferenceListIdString1Device16",
         "ReferenceListIdString2Device16",
         "ReferenceListIdString3Device16",
         "ReferenceListIdString4Device16",
         "ReferenceListProductCode16",
         "CCDeviceNE107DeviceStatus17",
         "ReferenceListIdString1Device17",
         "ReferenceListIdString2Device17",
         "ReferenceListIdString3Device17",
         "ReferenceListIdString4Device17",
         "ReferenceListProductCode17",
         "CCDeviceNE107DeviceStatus18",
         "ReferenceListIdString1Device18",
         "ReferenceListIdString2Device18",
         "ReferenceListIdString3Device18",
         "ReferenceListIdString4Device18",
         "ReferenceListProductCode18",
         "CCDeviceNE107DeviceStatus19",
         "ReferenceListIdString1Device19",
         "ReferenceListIdString2Device19",
         "ReferenceListIdString3Device19",
         "ReferenceListIdString4Device19",
         "ReferenceListProductCode19",
         "CCDeviceNE107DeviceStatus20",
         "ReferenceListIdString1Device20",
         "ReferenceListIdString2Device20",
         "ReferenceListIdString3Device20",
         "ReferenceListIdString4Device20",
         "ReferenceListProductCode20",
         "CCDeviceNE107DeviceStatus21",
         "ReferenceListIdString1Device21",
         "ReferenceListIdString2Device21",
         "ReferenceListIdString3Device21",
         "ReferenceListIdString4Device21",
         "ReferenceListProductCode21",
         "CCDeviceNE107DeviceStatus22",
         "ReferenceListIdString1Device22",
         "ReferenceListIdString2Device22",
         "ReferenceListIdString3Device22",
         "ReferenceListIdString4Device22",
         "ReferenceListProductCode22",
         "CCDeviceNE107DeviceStatus23",
         "ReferenceListIdString1Device23",
         "ReferenceListIdString2Device23",
         "ReferenceListIdString3Device23",
         "ReferenceListIdString4Device23",
         "ReferenceListProductCode23",
         "CCDeviceNE107DeviceStatus24",
         "ReferenceListIdString1Device24",
         "ReferenceListIdString2Device24",
         "ReferenceListIdString3Device24",
         "ReferenceListIdString4Device24",
         "ReferenceListProductCode24",
         "CCDeviceNE107DeviceStatus25",
         "ReferenceListIdString1Device25",
         "ReferenceListIdString2Device25",
         "ReferenceListIdString3Device25",
         "ReferenceListIdString4Device25",
         "ReferenceListProductCode25",
         "CCDeviceNE107DeviceStatus26",
         "ReferenceListIdString1Device26",
         "ReferenceListIdString2Device26",
         "ReferenceListIdString3Device26",
         "ReferenceListIdString4Device26",
         "ReferenceListProductCode26",
         "CCDeviceNE107DeviceStatus27",
         "ReferenceListIdString1Device27",
         "ReferenceListIdString2Device27",
         "ReferenceListIdString3Device27",
         "ReferenceListIdString4Device27",
         "ReferenceListProductCode27",
         "CCDeviceNE107DeviceStatus28",
         "ReferenceListIdString1Device28",
         "ReferenceListIdString2Device28",
         "ReferenceListIdString3Device28",
         "ReferenceListIdString4Device28",
         "ReferenceListProductCode28",
         "CCDeviceNE107DeviceStatus29",
         "ReferenceListIdString1Device29",
         "ReferenceListIdString2Device29",
         "ReferenceListIdString3Device29",
         "ReferenceListIdString4Device29",
         "ReferenceListProductCode29",
         "CCDeviceNE107DeviceStatus30",
         "ReferenceListIdString1Device30",
         "ReferenceListIdString2Device30",
         "ReferenceListIdString3Device30",
         "ReferenceListIdString4Device30",
         "ReferenceListProductCode30",
         "CCDeviceNE107DeviceStatus31",
         "ReferenceListIdString1Device31",
         "ReferenceListIdString2Device31",
         "ReferenceListIdString3Device31",
         "ReferenceListIdString4Device31",
         "ReferenceListProductCode31",
         "CCDeviceNE107DeviceStatus32",
         "ReferenceListIdString1Device32",
         "ReferenceListIdString2Device32",
         "ReferenceListIdString3Device32",
         "ReferenceListIdString4Device32",
         "ReferenceListProductCode32"
      };

      /// <summary>
      /// Subscribes to events and registers for cyclic updates right away, so the handler starts
      /// receiving parameter changes before any init request arrives.
      /// </summary>
      public DiagnosisUiMessageHandler(
         IDeviceCommunicationAsync deviceCommunication,
         ICyclicUpdatesController cyclicUpdatesController,
         IEventAggregator eventAggregator,
         IIdentificationDataService identificationDataService,
         IInternalModbusCommunication internalCommunication,
         UserLevel userLevel,
         IDtmComponentAsync dtmComponent,
         OnlineParameterModel onlineDataset,
         Guid invokeId)
      {
         _deviceCommunication = deviceCommunication;
         _eventAggregator = eventAggregator;
         _identificationDataService = identificationDataService;
         _internalCommunication = internalCommunication;
         _dtmComponent = dtmComponent;
         _onlineDataset = onlineDataset;
         _invokeId = invokeId;
         // Only the Engineer level gets command items; every other level gets none.
         _userLevelIsEngineer = userLevel == UserLevel.Engineer;
         _updateHandle = cyclicUpdatesController.RegisterForUpdates();
         // From here on, online parameter changes can push updates to the UI, using the online
         // dataset without needing the connection handle.
         RegisterEventHandler();
      }

      /// <summary>
      /// Dispatches on the runtime type of the request. An unknown type yields a faulted task
      /// rather than a synchronous throw, so callers see the error when they await.
      /// </summary>
      public Task<DtmResponseMessage> ProcessMessageAsync(DtmRequestMessage dtmRequestMessage, CancellationToken cancellationToken)
      {
         var diagnosisInitRequest = dtmRequestMessage as DiagnosisInitRequest;
         if (diagnosisInitRequest != null)
         {
            return ProcessDiagnosisInitRequestAsync();
         }

         var invokeCommandRequest = dtmRequestMessage as InvokeCommandRequest;
         if (invokeCommandRequest != null)
         {
            return ProcessInvokeCommandRequestAsync(invokeCommandRequest);
         }

         return Task.FromException<DtmResponseMessage>(new NotImplementedException());
      }

      /// <summary>
      /// Undoes the constructor's registrations. The connection handle is disposed only if an init
      /// request has opened one.
      /// </summary>
      public void Unregister()
      {
         UnregisterEventHandler();
         _updateHandle.Dispose();
         _communicationHandle?.Dispose();
      }

      /// <summary>
      /// Needs the station info already built, because the text bodies of the new, missing, invalid
      /// and duplicate items list modules taken from it. The eight items keep a fixed order; all
      /// are grouped under Configuration except the gateway fault, which goes under Hardware.
      /// </summary>
      private DeviceDiagnosisInfo GetDiagnosisInfo(IParameterAccess parameterAccess, StationDiagnosisInfo stationDiagnosisInfo)
      {
         DiagnosisItem[] itemlist =
         {
            CreateDiagnosisItem(parameterAccess, "NE107PrimDiagStatus01NewCCDevice", UserInterfaceLabels.DiagnosisGroupLabel_Configuration, GeneratedResources.NE107PrimDiagSetup01NewCCDevice_Label, stationDiagnosisInfo),
            CreateDiagnosisItem(parameterAccess, "NE107PrimDiagStatus02MissingCCDevice", UserInterfaceLabels.DiagnosisGroupLabel_Configuration, GeneratedResources.NE107PrimDiagSetup02MissingCCDevice_Label, stationDiagnosisInfo),
            CreateDiagnosisItem(parameterAccess, "NE107PrimDiagStatus03InvalidCCDevice", UserInterfaceLabels.DiagnosisGroupLabel_Configuration, GeneratedResources.NE107PrimDiagSetup03InvalidCCDevice_Label, stationDiagnosisInfo),
            CreateDiagnosisItem(parameterAccess, "NE107PrimDiagStatus04DuplicateCCDeviceAddress", UserInterfaceLabels.DiagnosisGroupLabel_Configuration, GeneratedResources.NE107PrimDiagSetup04DuplicateCCDeviceAddress_Label, stationDiagnosisInfo),
            CreateDiagnosisItem(parameterAccess, "NE107PrimDiagStatus05GatewayFault", UserInterfaceLabels.DiagnosisGroupLabel_Hardware, GeneratedResources.NE107PrimDiagSetup05GatewayFault_Label, stationDiagnosisInfo),
            CreateDiagnosisItem(parameterAccess, "NE107PrimDiagStatus06NoLinkAtRemoteBus", UserInterfaceLabels.DiagnosisGroupLabel_Configuration, GeneratedResources.NE107PrimDiagSetup06NoLinkAtRemoteBus_Label, stationDiagnosisInfo),
            CreateDiagnosisItem(parameterAccess, "NE107PrimDiagStatus07SyncInProgress", UserInterfaceLabels.DiagnosisGroupLabel_Configuration, GeneratedResources.NE107PrimDiagSetup07SyncInProgress_Label, stationDiagnosisInfo),
            CreateDiagnosisItem(parameterAccess, "NE107PrimDiagStatus08LocalBusCommDisturbed", UserInterfaceLabels.DiagnosisGroupLabel_Configuration, GeneratedResources.NE107PrimDiagSetup08LocalBusCommDisturbed_Label, stationDiagnosisInfo)
         };

         // The gateway status is read as an int and cast. GetStationDiagnosisInfo reads the same
         // parameter but casts it to the module status enum instead.
         var deviceStatus = (NE107Status)parameterAccess.GetParameterValue<int>("NE107DeviceStatusGateway");

         return new DeviceDiagnosisInfo()
         {
            DeviceStatusFlag = ToStatusFlag(deviceStatus),
            DiagnosisItems = itemlist
         };
      }

      /// <summary>
      /// Maps a status to the flag shown in the UI. Any value not listed, including unexpected raw
      /// ints from the device, yields null, i.e. no flag.
      /// </summary>
      private static StatusFlag? ToStatusFlag(NE107Status deviceStatus)
      {
         switch (deviceStatus)
         {
            case NE107Status.DiagnosisEnabled:
               return StatusFlag.Ok;
            case NE107Status.MaintenanceRequired:
               return StatusFlag.Maintenance;
            case NE107Status.FunctionCheck:
               return StatusFlag.FunctionCheck;
            case NE107Status.Failure:
               return StatusFlag.Failure;
            case NE107Status.OutOfSpecification:
               return StatusFlag.OutOfSpecification;
            default:
               return null;
         }
      }

      /// <summary>
      /// Builds the module list for the station view: the gateway itself, then every used slot,
      /// each with its status, tag, type, detail text and, for engineers, commands.
      /// </summary>
      private StationDiagnosisInfo GetStationDiagnosisInfo(IParameterAccess parameterAccess)
      {
         List<ModuleDiagnosisItem> moduleList = new List<ModuleDiagnosisItem>();

         // The gateway always takes address 1 with a fixed device type string, which is why slot
         // addresses below are shifted by one.
         moduleList.Add(new ModuleDiagnosisItem
         {
            Address = 1,
            DeviceStatus = (NE107CCDeviceStatus)parameterAccess.GetParameterValue<int>("NE107DeviceStatusGateway"),
            DeviceTag = parameterAccess.GetParameterValue<string>("DeviceTag"),
            DeviceType = "ACT20C-GTW-100-MTCP"
         });


         // Slots run 1 to 32 inclusive, and each is shown at address i + 1, so slot 1 appears as
         // address 2 and slot 32 as address 33. Unused slots are skipped, so the list may hold
         // only the gateway.
         for (var i = 1; i <= 32; i++)
         {
            var moduleStatus = (NE107CCDeviceStatus)parameterAccess.GetParameterValue<int>(
               $"CCDeviceNE107DeviceStatus{i:D2}");
            if (moduleStatus != NE107CCDeviceStatus.AddressSlotUnused)
            {
               var module = new ModuleDiagnosisItem { Address = i + 1, DeviceStatus = moduleStatus };

               // The product code is read as uint. The type is worked out for every used slot,
               // because the missing-device detail text embeds it even though new devices do not
               // show it.
               var deviceType = DeviceModelDefinition.DetermineModuleType(parameterAccess.GetParameterValue<uint>($"ReferenceListProductCode{i:D2}"));
               var deviceTag = parameterAccess.GetParameterValue<string>($"ReferenceListIdString1Device{i:D2}");
               // A new device keeps DeviceTag and DeviceType unset, so it is reported by address
               // only, matching the address-only list in CreateListOfNewModules.
               if (moduleStatus != NE107CCDeviceStatus.NewCCDevice)
               {
                  module.DeviceTag = deviceTag;
                  module.DeviceType = deviceType;
               }

               module.DetailedText = GetDetailedText(moduleStatus, deviceType);

               if (_userLevelIsEngineer)
               {
                  // Matches the three gateway items that get the command in GetDiagnosisCommands;
                  // a duplicate address gets no command.
                  if (moduleStatus == NE107CCDeviceStatus.NewCCDevice || moduleStatus == NE107CCDeviceStatus.MissingCCDevice || moduleStatus == NE107CCDeviceStatus.InvalidCCDevice)
                  {
                     module.SecondLevelCommands = new[] { CreateUpdateStationConfigurationCommand() };
                  }
               }

               moduleList.Add(module);
            }
         }

         // The station flag comes from its own parameter, not from the gateway or module statuses
         // gathered above.
         var stationStatus = (NE107Status)parameterAccess.GetParameterValue<int>("NE107StationStatus");

         return new StationDiagnosisInfo
         {
            StationStatusFlag = ToStatusFlag(stationStatus),
            Modules = moduleList
         };
      }

      /// <summary>
      /// Only the missing-device text takes an argument (the expected device type); the other three
      /// texts are fixed, and any other status gets no detail text.
      /// </summary>
      private static string GetDetailedText(NE107CCDeviceStatus moduleStatus, string deviceType)
      {
         switch (moduleStatus)
         {
            case NE107CCDeviceStatus.MissingCCDevice:
               return string.Format(BusinessLogicResources.Diagnosis_Station_MissingCCDevice_Details, deviceType);
            case NE107CCDeviceStatus.InvalidCCDevice:
               return BusinessLogicResources.Diagnosis_Station_InvalidCCDevice_Details;
            case NE107CCDeviceStatus.NewCCDevice:
               return BusinessLogicResources.Diagnosis_Station_NewCCDevice_Details;
            case NE107CCDeviceStatus.DuplicateAddress:
               return BusinessLogicResources.Diagnosis_Station_DuplicateAddress_Details;
            default:
               return null;
         }
      }

      /// <summary>
      /// Turns one status parameter into a UI item. Disabled diagnosis gets a fixed text, active
      /// items get a text body and possibly commands, and inactive items get neither.
      /// </summary>
      private DiagnosisItem CreateDiagnosisItem(IParameterAccess parameterAccess, string statusParameterId,
         string groupLabel, string label, StationDiagnosisInfo stationDiagnosisInfo)
      {
         var status = (NE107PrimDiagStatus)parameterAccess.GetParameterValue<int>(statusParameterId);

         // Relies on the numeric order of NE107PrimDiagStatus. Every value at or above
         // MaintenanceRequired_Signal (the signalled states) counts as active, except DiagnosisDisabled_Signal. Reordering the enum changes
         // which items show as active.
         var isActive = status >= NE107PrimDiagStatus.MaintenanceRequired_Signal && status != NE107PrimDiagStatus.DiagnosisDisabled_Signal;

         var item = new DiagnosisItem
         {
            Group = groupLabel,
            ConfiguredStatusFlag = GetConfiguredStatus(status),
            Id = statusParameterId,
            IsActive = isActive,
            Label = label
         };

         // Checked before isActive. DiagnosisDisabled_Signal is already excluded from isActive, so
         // a disabled item never carries commands.
         if (status == NE107PrimDiagStatus.DiagnosisDisabled_NoSignal || status == NE107PrimDiagStatus.DiagnosisDisabled_Signal)
         {
            item.TextBody = UserMessages.Diagnosis_DiagnosisDisabled_TextBody;
         }
         else
         {
            // Inactive items leave TextBody and Commands null.
            if (isActive)
            {
               item.TextBody = GetDiagnosisTextBody(statusParameterId, stationDiagnosisInfo);

               item.Commands = GetDiagnosisCommands(statusParameterId);
            }
         }

         return item;
      }

      /// <summary>
      /// The Signal and NoSignal forms of each status map to the same flag, so the configured flag
      /// shows the set severity whether or not it is currently signalled.
      /// </summary>
      private static StatusFlag? GetConfiguredStatus(NE107PrimDiagStatus status)
      {
         switch (status)
         {
            case NE107PrimDiagStatus.MaintenanceRequired_Signal:
            case NE107PrimDiagStatus.MaintenanceRequired_NoSignal:
               return StatusFlag.Maintenance;
            case NE107PrimDiagStatus.Failure_Signal:
            case NE107PrimDiagStatus.Failure_NoSignal:
               return StatusFlag.Failure;
            case NE107PrimDiagStatus.FunctionCheck_Signal:
            case NE107PrimDiagStatus.FunctionCheck_NoSignal:
               return StatusFlag.FunctionCheck;
            case NE107PrimDiagStatus.OutOfSpecification_Signal:
            case NE107PrimDiagStatus.OutOfSpecification_NoSignal:
               return StatusFlag.OutOfSpecification;
            default:
               return null;
         }
      }

      /// <summary>
      /// Returns null rather than an empty sequence both for non-engineers and for ids other than
      /// new, invalid or missing device.
      /// </summary>
      private IEnumerable<CommandItem> GetDiagnosisCommands(string statusParameterId)
      {
         if (!_userLevelIsEngineer)
         {
            return null;
         }

         if (statusParameterId == "NE107PrimDiagStatus01NewCCDevice" || statusParameterId == "NE107PrimDiagStatus03InvalidCCDevice" || statusParameterId == "NE107PrimDiagStatus02MissingCCDevice")
         {
            return new[] { CreateUpdateStationConfigurationCommand() };
         }

         return null;
      }

      /// <summary>
      /// Builds a fresh item on every call, so items in different lists do not share one instance.
      /// </summary>
      private static CommandItem CreateUpdateStationConfigurationCommand()
      {
         return new CommandItem
         {
            Id = UpdateStationConfigurationCommandId,
            Label = BusinessLogicResources.Diagnosis_UpdateStationConfigurationCommand_Label,
            Description = BusinessLogicResources.Diagnosis_UpdateStationConfigurationCommand_Description
         };
      }

      /// <summary>
      /// Picks the text by parameter id and fills in a module list from the station info. For
      /// example, new devices in slots 2 and 11 (addresses 03 and 12) produce "03, 12" in the
      /// new-device text. The gateway fault text is fixed, and every other id gets null.
      /// </summary>
      private static string GetDiagnosisTextBody(string statusParameterId, StationDiagnosisInfo stationDiagnosisInfo)
      {
         string modulelist;
         switch (statusParameterId)
         {
            case "NE107PrimDiagStatus01NewCCDevice":
               modulelist = CreateListOfNewModules(stationDiagnosisInfo);

               return string.Format(BusinessLogicResources.Diagnosis_Gateway_NewCCDevice_Details, modulelist);
            case "NE107PrimDiagStatus03InvalidCCDevice":
               modulelist = CreateListOfInvalidModules(stationDiagnosisInfo);

               return string.Format(BusinessLogicResources.Diagnosis_Gateway_InvalidCCDevice_Details, modulelist);
            case "NE107PrimDiagStatus02MissingCCDevice":
               modulelist = CreateListOfMissingModules(stationDiagnosisInfo);

               return string.Format(BusinessLogicResources.Diagnosis_Gateway_MissingCCDevice_Details, modulelist);
            case "NE107PrimDiagStatus04DuplicateCCDeviceAddress":
               modulelist = CreateListOfDuplicateAddresses(stationDiagnosisInfo);

               return string.Format(BusinessLogicResources.Diagnosis_Gateway_DuplicateAddresses_Details, modulelist);
            case "NE107PrimDiagStatus05GatewayFault":
               return BusinessLogicResources.Diagnosis_Gateway_GatewayFault_Details;
            default:
               return null;
         }
      }

      /// <summary>
      /// Lists addresses as two digits joined by ", ". The gateway entry at address 1 is in Modules
      /// too, so it passes the filter whenever its cast status equals DuplicateAddress.
      /// </summary>
      private static string CreateListOfDuplicateAddresses(StationDiagnosisInfo stationDiagnosisInfo)
      {
         return stationDiagnosisInfo.Modules
            .Where(item => item.DeviceStatus == NE107CCDeviceStatus.DuplicateAddress)
            .Select(item => $"{item.Address:D2}")
            .JoinStrings(", ");
      }

      /// <summary>
      /// One line per missing module, e.g. "Module 05: &lt;type&gt; (Device Tag: &lt;tag&gt;)".
      /// Type and tag come from the reference list values stored in GetStationDiagnosisInfo.
      /// </summary>
      private static string CreateListOfMissingModules(StationDiagnosisInfo stationDiagnosisInfo)
      {
         return stationDiagnosisInfo.Modules
            .Where(item => item.DeviceStatus == NE107CCDeviceStatus.MissingCCDevice)
            .Select(item => $"Module {item.Address:D2}: {item.DeviceType} (Device Tag: {item.DeviceTag})")
            .JoinStrings(Environment.NewLine);
      }

      /// <summary>
      /// Same line format as the missing list. Invalid modules keep their tag and type, because
      /// only new devices have them cleared.
      /// </summary>
      private static string CreateListOfInvalidModules(StationDiagnosisInfo stationDiagnosisInfo)
      {
         return stationDiagnosisInfo.Modules
            .Where(item => item.DeviceStatus == NE107CCDeviceStatus.InvalidCCDevice)
            .Select(item => $"Module {item.Address:D2}: {item.DeviceType} (Device Tag: {item.DeviceTag})")
            .JoinStrings(Environment.NewLine);
      }

      /// <summary>
      /// Addresses only, since new modules carry no tag or type; e.g. addresses 3 and 4 give "03,
      /// 04".
      /// </summary>
      private static string CreateListOfNewModules(StationDiagnosisInfo stationDiagnosisInfo)
      {
         return stationDiagnosisInfo.Modules
            .Where(item => item.DeviceStatus == NE107CCDeviceStatus.NewCCDevice)
            .Select(item => $"{item.Address:D2}")
            .JoinStrings(", ");
      }

      private static uint GetOperationHours(IParameterAccess parameterAccess)
      {
         return parameterAccess.GetParameterValue<uint>("DeviceOperationTime");
      }

      /// <summary>
      /// The raw ints of both LED parameters are cast to LEDStatus without a range check.
      /// </summary>
      private static GwtLedInfo GetLedInfo(IParameterAccess parameterAccess)
      {
         return new GwtLedInfo
         {
            PwrLed = (LEDStatus)parameterAccess.GetParameterValue<int>("PowerStatusLEDStatus"),
            SstatLed = (LEDStatus)parameterAccess.GetParameterValue<int>("StationStatusLEDStatus")
         };
      }

      /// <summary>
      /// Only the update-station-configuration id opens the dialog, and only when none is already
      /// open. Any other id, or a repeat while open, still gets an empty InvokeCommandResponse.
      /// </summary>
      private async Task<DtmResponseMessage> ProcessInvokeCommandRequestAsync(InvokeCommandRequest request)
      {
         if (request.CommandId == UpdateStationConfigurationCommandId && !_commandIsActive)
         {
            _commandIsActive = true;

            var ui = _dtmComponent.FrameApplication.FrameUi;

            var function = new UiFunction
            {
               FunctionId = Shared.Definitions.DefinedConstants.UpdateStationConfigurationDialogFunctionId,
               Label = BusinessLogicResources.UiFunction_UpdateStationConfig_Label,
            };

            // The flag stays set for the whole time the modal dialog is open, because this await
            // resumes only after the dialog call finishes.
            await ui.OpenDtmUiModalAsync(function).ConfigureAwait(false);

            _commandIsActive = false;
         }

         return new InvokeCommandResponse();
      }

      /// <summary>
      /// Opens a connection, refreshes the listed parameters from the device, then builds the
      /// snapshot from the online dataset. The refresh must finish first, or the snapshot would
      /// show stale values. No cancellation token is passed on, so the init cannot be cancelled
      /// here.
      /// </summary>
      private async Task<DtmResponseMessage> ProcessDiagnosisInitRequestAsync()
      {
         // Overwrites any handle from an earlier init request. The handle kept here is the one
         // Unregister disposes.
         _communicationHandle = await _internalCommunication.OpenConnectionAsync(StopCommunicationCallback, null, CancellationToken.None, "Diagnosis UI").ConfigureAwait(false);

         await _deviceCommunication.RefreshOnlineDatasetFromDeviceAsync(_communicationHandle, DiagnosisParameterIds).ConfigureAwait(false);

         var diagnosisData = GetDiagnosisData();

         var identificationData = GetIdentificationData();

         return new DiagnosisInitResponse(diagnosisData, identificationData);
      }

      /// <summary>
      /// Given to OpenConnectionAsync as the stop callback; when it is called, it closes the UI
      /// instance that belongs to this handler.
      /// </summary>
      private Task StopCommunicationCallback()
      {
         var ui = _dtmComponent.FrameApplication.FrameUi;

         return ui.CloseDtmUiAsync(new InvokeId(_invokeId));
      }

      private IdentificationData GetIdentificationData()
      {
         var parameterAccess = _onlineDataset.ParameterAccess;
         return _identificationDataService.GetIdentificationData(parameterAccess);
      }

      /// <summary>
      /// Builds station info first and passes it into GetDiagnosisInfo, so both parts come from the
      /// same read of the online dataset.
      /// </summary>
      private GwtDiagnosisData GetDiagnosisData()
      {
         var parameterAccess = _onlineDataset.ParameterAccess;

         var stationDiagnosisInfo = GetStationDiagnosisInfo(parameterAccess);

         return new GwtDiagnosisData
         {
            DiagnosisInfo = GetDiagnosisInfo(parameterAccess, stationDiagnosisInfo),
            StationDiagnosisInfo = stationDiagnosisInfo,
            LedInfo = GetLedInfo(parameterAccess),
            TotalOperationHours = GetOperationHours(parameterAccess)
         };
      }

      private void UnregisterEventHandler()
      {
         _eventAggregator.ParameterChanged -= HandleParameterChanged;
      }

      private void RegisterEventHandler()
      {
         _eventAggregator.ParameterChanged += HandleParameterChanged;
      }

      /// <summary>
      /// Ignores offline data and events where no value actually changed. A null ChangedParameters
      /// is taken to mean that anything may have changed, so both updates are sent.
      /// </summary>
      private void HandleParameterChanged(object sender, ParameterChangedEventArgs e)
      {
         if (e.DataSource != DataSource.Online || !e.ParameterValueChanged)
         {
            return;
         }

         // DeviceTag is also in DiagnosisParameterIds, so a tag change sends a diagnosis update as
         // well as an identification update.
         if (e.ChangedParameters == null || e.ChangedParameters.Intersect(DiagnosisParameterIds).Any())
         {
            SendDiagnosisDataUpdateToUi();
         }

         if (e.ChangedParameters == null || e.ChangedParameters.Contains("DeviceTag"))
         {
            SendIdentificationDataUpdateToUi();
         }
      }

      /// <summary>
      /// Rebuilds identification data from the online dataset and pushes it as a UI function event;
      /// no device read happens here.
      /// </summary>
      private void SendIdentificationDataUpdateToUi()
      {
         var identificationData = GetIdentificationData();

         var identificationDataUpdateEventMessage = new IdentificationDataUpdateEventMessage(identificationData);

         _dtmComponent.Functions.SendUiFunctionEvent(identificationDataUpdateEventMessage);
      }

      /// <summary>
      /// Rebuilds the full diagnosis snapshot for every matching change, even if only one parameter
      /// changed, and pushes it as a UI function event.
      /// </summary>
      private void SendDiagnosisDataUpdateToUi()
      {
         var diagnosisData = GetDiagnosisData();

         var diagnosisUpdateEventMessage = new DiagnosisUpdateEventMessage(diagnosisData);

         _dtmComponent.Functions.SendUiFunctionEvent(diagnosisUpdateEventMessage);
      }
   }
}
