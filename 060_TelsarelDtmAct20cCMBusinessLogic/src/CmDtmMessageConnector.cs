/*
 * Answers DTM request messages by building lists of MappingInfo entries, each placing an object
 * index and subindex into a data section with a bit width; the Modbus variant also adds labels,
 * descriptions, data types and value-range comments. ProcessMessages walks the requests in order
 * and hands each to ProcessMessage, which accepts only GetBusMappingInfoRequest. While the
 * response is built, ProcessMessage switches the static resource cultures to English. A
 * ProcessDataRangeEnd of -1 selects a bare fixed layout; any other value selects the annotated
 * table, whose analog comments are computed from offline parameters and the device type captured
 * in the constructor. The resource cultures are static, so every other reader of those resources
 * shares them while a request is in progress.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Telsarel.CANopen.DataTypes.PrivateMessages;
using Telsarel.Dtm.Act20cCM.BusinessLogic.Model;
using Telsarel.Dtm.Act20cCM.Configuration;
using Telsarel.Dtm.Act20cCM.Shared.Definitions;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Act20cCM.Shared.Resources;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using SydaRio.DtmManager.Parameter.Model;
using Cynorix.Dtm;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic
{
	/// <summary>
	/// Holds no mutable fields: both instance fields are set once in the constructor, and every
	/// call builds a fresh response list.
	/// </summary>
	public sealed class CmDtmMessageConnector : IDtmMessageConnectorAsync
	{
		/// <summary>
		/// Exposed through KnownMessageTypes and lists four types, but ProcessMessage handles only
		/// GetBusMappingInfoRequest. Any request that is not one comes back as a task faulted with
		/// ArgumentException.
		/// </summary>
		private static readonly IEnumerable<Type> KnownMessages = new[]
		                                                         {
			                                                         typeof(GetBusMappingInfoRequest),
			                                                         typeof(GetBusMappingInfoResponse),
			                                                         typeof(BlockReconnectionsRequest),
			                                                         typeof(BlockReconnectionsResponse)
		                                                         };

		/// <summary>
		/// Neutral English culture applied to both resource classes while a bus-mapping response is
		/// built, so resource-backed labels and descriptions come out in English whatever the UI
		/// culture. It is created once and reused for every request.
		/// </summary>
		private static readonly CultureInfo EnglishCulture = new CultureInfo("en");
		/// <summary>
		/// Source of the AIRange, AIMeasuringMethod and AORange parameter values. Its
		/// ParameterAccess is fetched each time a range comment is built rather than being stored
		/// in a field here.
		/// </summary>
		private readonly OfflineParameterModel _offlineDataset;
		/// <summary>
		/// Device type read at construction. It decides which enum the AIRange value is cast to. A
		/// value matching none of the three compared constants makes every Modbus-table request
		/// throw NotSupportedException.
		/// </summary>
		private readonly Guid _activeDeviceType;

		#region Datatype definitions

		/// <summary>
		/// These strings go into MappingInfo.DataType in the Modbus table only; the comm-speed
		/// layout sets no data type. The widths used with them are: Int16 and UInt16 with 16 bits,
		/// UInt32 with 32, UInt4 with 4, Bool with 1, both string types with 256, and Bit array
		/// with 8 or 3.
		/// </summary>
		private const string DatatypeInt16 = "Int16";
		private const string DatatypeUInt16 = "UInt16";
		private const string DatatypeUInt32 = "UInt32";
		private const string DatatypeStringAscii = "String";
		private const string DatatypeStringUtf8 = "String (UTF-8)";
		private const string DatatypeBitArray = "Bit array";
		private const string DatatypeUInt4 = "UInt4";
		private const string DatatypeBool = "Bool";

		#endregion

		/// <summary>
		/// Only RuntimeInformation.ActiveDeviceType is taken from the component, and the component
		/// itself is not kept. The Guid is copied into a readonly field, so this instance keeps the
		/// device type it saw at construction.
		/// </summary>
		public CmDtmMessageConnector(Telsarel.Dtm.Common.TapApm.TapDtmComponent.IDtmComponentAsync dtmComponentAsync,
			OfflineParameterModel offlineDataset)
		{
			// A null component, or one whose RuntimeInformation is null, fails here with
			// NullReferenceException before anything is stored.
			_activeDeviceType = dtmComponentAsync.RuntimeInformation.ActiveDeviceType;
			// Stored without a null check. A null dataset shows up only later, when the first
			// Modbus-table request reads ParameterAccess; comm-speed requests never touch it.
			_offlineDataset = offlineDataset;
		}

		/// <summary>
		/// Initialised from the static array, so every instance exposes the same four-type
		/// sequence.
		/// </summary>
		public IEnumerable<Type> KnownMessageTypes { get; } = KnownMessages;

		/// <summary>
		/// Processes the requests strictly one after another and returns one response per request
		/// in the same order; an empty sequence yields an empty list. A failure for any single
		/// request faults the whole returned task, and the responses already built for earlier
		/// requests are discarded with it.
		/// </summary>
		public async Task<IEnumerable<DtmResponseMessage>> ProcessMessages(IEnumerable<DtmRequestMessage> requestMessages,
			IProgress<Fdt.ProgressInfo<Fdt.FdtList<DtmResponseMessage>>> progress, CancellationToken cancellationToken)
		{
			var responseMessages = new Fdt.FdtList<DtmResponseMessage>();
			// A null sequence throws on enumeration before any request is processed, which faults
			// the returned task.
			foreach (var message in requestMessages)
			{
				// Each response is awaited before the next message starts, so processing never
				// overlaps and response i matches request i. ProcessMessage fails in one of two
				// ways: it throws synchronously while building, or it returns a faulted task for
				// an unknown type. Both surface as the exception of this method's task.
				var response = await ProcessMessage(message).ConfigureAwait(false);
				responseMessages.Add(response);
			}

			return responseMessages;
		}

		#region Message processing

		/// <summary>
		/// Completes synchronously in every case. The response is built on the calling thread and
		/// wrapped with Task.FromResult, and an unrecognised request gets a task that is already
		/// faulted. Exceptions raised while building, such as NotSupportedException for an unknown
		/// device type, are thrown directly instead of being returned in a task.
		/// </summary>
		private Task<DtmResponseMessage> ProcessMessage(DtmRequestMessage requestMessage)
		{
			// Pattern match on the runtime type. A null request fails the match and falls through
			// to the ArgumentException task.
			if (requestMessage is GetBusMappingInfoRequest m)
			{
				// The previous culture is saved from GeneratedResources only. The finally block
				// restores GroupHeadings to this same value, not to whatever GroupHeadings held
				// before.
				var cultureInfo = GeneratedResources.Culture;
				GeneratedResources.Culture = EnglishCulture;
				// GroupHeadings supplies the Identification group label used by the serial number
				// and device tag entries, so it is switched together with GeneratedResources.
				GroupHeadings.Culture = EnglishCulture;
				// The try covers the whole synchronous build, so the cultures are restored even
				// when building throws. Because the result is fully created before the finally
				// runs, every resource string in it has already been read under English.
				try
				{
					// The cast to the base type is needed because Task<T> is invariant. Without it
					// Task.FromResult would produce Task<GetBusMappingInfoResponse>, which cannot
					// be returned as Task<DtmResponseMessage>.
					return Task.FromResult((DtmResponseMessage)ProcessGetBusMappingInfoRequest(m));
				}
				finally
				{
					// Restores the saved culture for both classes. Until this line runs, any other
					// thread reading these static resources also receives English text.
					GeneratedResources.Culture = cultureInfo;
					GroupHeadings.Culture = cultureInfo;
				}
			}

			// Returned rather than thrown, so the caller sees the error only when awaiting. The
			// parameter name given matches this method's argument.
			return Task.FromException<DtmResponseMessage>(new ArgumentException("Unknown request type.", "requestMessage"));
		}

		/// <summary>
		/// Only the exact value -1 takes the short path. Every other value, including 0 and other
		/// negatives, builds the annotated table and is printed as the upper bound of the Modbus
		/// ranges.
		/// </summary>
		private GetBusMappingInfoResponse ProcessGetBusMappingInfoRequest(GetBusMappingInfoRequest request)
		{
			//"Process Data Range End" is set to -1 for the communication speed dialog.
			if (request.ProcessDataRangeEnd == -1)
				return GetBusMappingInfoForCommSpeed();

			return GetBusMappingInfoForModbusTable(request);
		}

		/// <summary>
		/// Returns fifteen entries with position data only: index, subindex, data section and bit
		/// width, with no labels, types or comments. Summed per section, the widths are RxPdo 32
		/// bits, RxPdo2 16, RxPdo4 32, TxPdo 176 and TxPdo1CmSpecific 8. TxPdo holds seven 16-bit
		/// entries plus two 32-bit ones: 7 × 16 + 2 × 32 = 176. Nothing here depends on the
		/// request, the device type or the offline parameters.
		/// </summary>
		private GetBusMappingInfoResponse GetBusMappingInfoForCommSpeed()
		{
			return new GetBusMappingInfoResponse()
			       {
				       MappingInfos = new List<MappingInfo>()
				                      {
					                      new MappingInfo()
					                      {
						                      // Index 0x2030 appears twice in this list, subindex
						                      // 1 in RxPdo2 and subindex 6 in RxPdo4, so the index
						                      // alone does not identify an entry. Each pair here
						                      // also appears in the Modbus table with the same
						                      // section and width, except 0x2030 subindex 6, which
						                      // the table splits into smaller fields.
						                      Index = 0x2100,
						                      SubIndex = 1,
						                      DataSection = DataSection.RxPdo,
						                      NumberOfBits = 16
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2300,
						                      SubIndex = 1,
						                      DataSection = DataSection.RxPdo,
						                      NumberOfBits = 16
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2030,
						                      SubIndex = 1,
						                      DataSection = DataSection.RxPdo2,
						                      NumberOfBits = 8
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2080,
						                      SubIndex = 1,
						                      DataSection = DataSection.RxPdo2,
						                      NumberOfBits = 8
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2030,
						                      SubIndex = 6,
						                      DataSection = DataSection.RxPdo4,
						                      NumberOfBits = 32
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2501,
						                      SubIndex = 1,
						                      DataSection = DataSection.TxPdo,
						                      NumberOfBits = 16
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2511,
						                      SubIndex = 1,
						                      DataSection = DataSection.TxPdo,
						                      NumberOfBits = 16
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2521,
						                      SubIndex = 1,
						                      DataSection = DataSection.TxPdo,
						                      NumberOfBits = 16
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2531,
						                      SubIndex = 1,
						                      DataSection = DataSection.TxPdo,
						                      NumberOfBits = 16
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2541,
						                      SubIndex = 1,
						                      DataSection = DataSection.TxPdo,
						                      NumberOfBits = 16
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2503,
						                      SubIndex = 1,
						                      DataSection = DataSection.TxPdo,
						                      NumberOfBits = 16
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2533,
						                      SubIndex = 1,
						                      DataSection = DataSection.TxPdo,
						                      NumberOfBits = 16
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2545,
						                      SubIndex = 1,
						                      DataSection = DataSection.TxPdo,
						                      NumberOfBits = 32
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2020,
						                      SubIndex = 0,
						                      DataSection = DataSection.TxPdo,
						                      NumberOfBits = 32
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2090,
						                      SubIndex = 1,
						                      DataSection = DataSection.TxPdo1CmSpecific,
						                      NumberOfBits = 8
					                      }
				                      }
			       };
		}

		/// <summary>
		/// Builds thirty-one annotated entries. The request contributes only ProcessDataRangeEnd,
		/// which feeds the two analog range comments. The RxPdo4 space at 0x2030 subindex 6 is
		/// described as seven pairs of a 3-bit classification and a 1-bit status: 7 × (3 + 1) = 28
		/// bits. The diagnosis status at 0x2030 subindex 1 appears twice, as a hidden 8-bit RxPdo2
		/// entry matching the comm-speed layout and as a visible 4-bit RxPdo3 entry.
		/// Resource-backed labels and descriptions are read here, under the English culture set by
		/// the caller.
		/// </summary>
		private GetBusMappingInfoResponse GetBusMappingInfoForModbusTable(GetBusMappingInfoRequest request)
		{
			// Both comments are computed once and shared by several entries. The input comment
			// goes on the analog input value and on the High High maximum and Low Low minimum
			// entries; the output comment goes only on the analog output value. The input call
			// runs first and throws NotSupportedException for an unknown device type, in which
			// case no response is returned.
			string analogInputRelatedComment = BuildAnalogInputRelatedComment(request.ProcessDataRangeEnd);
			string analogOutputRelatedComment = BuildAnalogOutputRelatedComment(request.ProcessDataRangeEnd);

			// Both strings are empty and shared. The out-of-specification one fills the
			// Description of all seven 3-bit classification entries, and the failure-limit one
			// fills the Comment of all seven 1-bit status entries.
			string statusAtFailureLimit = String.Empty;
			string statusAtOutOfSpecificationLimit = String.Empty;

			return new GetBusMappingInfoResponse()
			       {
				       MappingInfos = new List<MappingInfo>()
				                      {
					                      new MappingInfo()
					                      {
						                      // Compared with the comm-speed entry for the same
						                      // object, this one adds a group, label, description,
						                      // data type and the range comment built above.
						                      // Labels composed with string.Format embed a
						                      // resource label read under the English culture.
						                      Index = 0x2100,
						                      SubIndex = 1,
						                      DataSection = DataSection.RxPdo,
						                      GroupLabel = "Analog Input",
						                      Label = "Analog Input Value",
						                      Description = GeneratedResources.AIValue_Description,
						                      NumberOfBits = 16,
						                      DataType = DatatypeInt16,
						                      Comment = analogInputRelatedComment
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2300,
						                      SubIndex = 1,
						                      DataSection = DataSection.RxPdo,
						                      GroupLabel = "Analog Output",
						                      Label = "Analog Output Value",
						                      Description = GeneratedResources.AOValue_Description,
						                      NumberOfBits = 16,
						                      DataType = DatatypeInt16,
						                      Comment = analogOutputRelatedComment
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2030,
						                      SubIndex = 1,
						                      DataSection = DataSection.RxPdo2,
						                      NumberOfBits = 8,
						                      IsHidden = true
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2080,
						                      SubIndex = 1,
						                      DataSection = DataSection.RxPdo2,
						                      GroupLabel = "Alarms",
						                      Label = "Alarm and Relay Status",
						                      Description = "Bit Array containing status flags",
						                      NumberOfBits = 8,
						                      DataType = DatatypeBitArray,
						                      Comment = "Bit 7: LL Alarm, Bit 6: L Alarm, Bit 5: H Alarm, Bit 4: HH Alarm, Bit 3: Relay"
					                      },
					// 0x2030
					                      new MappingInfo()
					                      {
						                      Index = 0x2030,
						                      SubIndex = 1,
						                      DataSection = DataSection.RxPdo3,
						                      GroupLabel = "Diagnosis",
						                      Label = GeneratedResources.NE107DeviceStatus_Label,
						                      Description = GeneratedResources.NE107DeviceStatus_Label,
						                      NumberOfBits = 4,
						                      DataType = DatatypeUInt4,
						                      Comment = "0: Diagnosis Active, 1: Maintenance Required, 2: Out of Specification, 3: Function Check, 4: Failure, 5: Diagnosis Passive, 6: Address slot is unused, 7: Module is missing, 8: Invalid Module, 9: New Module (not part of station configuration)"
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2030,
						                      SubIndex = 6,
						                      DataSection = DataSection.RxPdo4,
						                      GroupLabel = "Diagnosis",
						                      Label = string.Format("NE107 Classification '{0}'",
							                      GeneratedResources.NE107PrimDiagSetup01OutOfRange_Label),
						                      Description = statusAtOutOfSpecificationLimit,
						                      NumberOfBits = 3,
						                      DataType = DatatypeBitArray,
						                      Comment =
							                      "1: Maintenance Required, 2: Out of Specification, 3: Function Check, 4: Failure, 5: Diagnosis Passive"
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2030,
						                      SubIndex = 6,
						                      DataSection = DataSection.RxPdo4,
						                      GroupLabel = "Diagnosis",
						                      Label = String.Format("Status '{0}'",
							                      GeneratedResources.NE107PrimDiagSetup01OutOfRange_Label),
						                      Description = GeneratedResources.NE107PrimDiagSetup01OutOfRange_Description,
						                      NumberOfBits = 1,
						                      DataType = DatatypeBool,
						                      Comment = statusAtFailureLimit
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2030,
						                      SubIndex = 6,
						                      DataSection = DataSection.RxPdo4,
						                      GroupLabel = "Diagnosis",
						                      Label = string.Format("NE107 Classification '{0}'",
							                      GeneratedResources.NE107PrimDiagSetup02SimulationActiveAtAI_Label),
						                      Description = statusAtOutOfSpecificationLimit,
						                      NumberOfBits = 3,
						                      DataType = DatatypeBitArray,
						                      Comment =
							                      "1: Maintenance Required, 2: Out of Specification, 3: Function Check, 4: Failure, 5: Diagnosis Passive"
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2030,
						                      SubIndex = 6,
						                      DataSection = DataSection.RxPdo4,
						                      GroupLabel = "Diagnosis",
						                      Label = string.Format("Status '{0}'",
							                      GeneratedResources.NE107PrimDiagSetup02SimulationActiveAtAI_Label),
						                      Description =
							                      GeneratedResources.NE107PrimDiagSetup02SimulationActiveAtAI_Description,
						                      NumberOfBits = 1,
						                      DataType = DatatypeBool,
						                      Comment = statusAtFailureLimit
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2030,
						                      SubIndex = 6,
						                      DataSection = DataSection.RxPdo4,
						                      GroupLabel = "Diagnosis",
						                      Label = string.Format("NE107 Classification '{0}'",
							                      GeneratedResources.NE107PrimDiagSetup03SimulationActiveAtAO_Label),
						                      Description = statusAtOutOfSpecificationLimit,
						                      NumberOfBits = 3,
						                      DataType = DatatypeBitArray,
						                      Comment =
							                      "1: Maintenance Required, 2: Out of Specification, 3: Function Check, 4: Failure, 5: Diagnosis Passive"
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2030,
						                      SubIndex = 6,
						                      DataSection = DataSection.RxPdo4,
						                      GroupLabel = "Diagnosis",
						                      Label = string.Format("Status '{0}'",
							                      GeneratedResources.NE107PrimDiagSetup03SimulationActiveAtAO_Label),
						                      Description =
							                      GeneratedResources.NE107PrimDiagSetup03SimulationActiveAtAO_Description,
						                      NumberOfBits = 1,
						                      DataType = DatatypeBool,
						                      Comment = statusAtFailureLimit
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2030,
						                      SubIndex = 6,
						                      DataSection = DataSection.RxPdo4,
						                      GroupLabel = "Diagnosis",
						                      Label = string.Format("NE107 Classification '{0}'",
							                      GeneratedResources.NE107PrimDiagSetup04SimulationActiveAtRelay_Label),
						                      Description = statusAtOutOfSpecificationLimit,
						                      NumberOfBits = 3,
						                      DataType = DatatypeBitArray,
						                      Comment =
							                      "1: Maintenance Required, 2: Out of Specification, 3: Function Check, 4: Failure, 5: Diagnosis Passive"
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2030,
						                      SubIndex = 6,
						                      DataSection = DataSection.RxPdo4,
						                      GroupLabel = "Diagnosis",
						                      Label = string.Format("Status '{0}'",
							                      GeneratedResources.NE107PrimDiagSetup04SimulationActiveAtRelay_Label),
						                      Description =
							                      GeneratedResources.NE107PrimDiagSetup04SimulationActiveAtRelay_Description,
						                      NumberOfBits = 1,
						                      DataType = DatatypeBool,
						                      Comment = statusAtFailureLimit
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2030,
						                      SubIndex = 6,
						                      DataSection = DataSection.RxPdo4,
						                      GroupLabel = "Diagnosis",
						                      Label = string.Format("NE107 Classification '{0}'",
							                      GeneratedResources.NE107PrimDiagSetup05InternalError_Label),
						                      Description = statusAtOutOfSpecificationLimit,
						                      NumberOfBits = 3,
						                      DataType = DatatypeBitArray,
						                      Comment =
							                      "1: Maintenance Required, 2: Out of Specification, 3: Function Check, 4: Failure, 5: Diagnosis Passive"
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2030,
						                      SubIndex = 6,
						                      DataSection = DataSection.RxPdo4,
						                      GroupLabel = "Diagnosis",
						                      Label = string.Format("Status '{0}'",
							                      GeneratedResources.NE107PrimDiagSetup05InternalError_Label),
						                      Description = GeneratedResources.NE107PrimDiagSetup05InternalError_Description,
						                      NumberOfBits = 1,
						                      DataType = DatatypeBool,
						                      Comment = statusAtFailureLimit
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2030,
						                      SubIndex = 6,
						                      DataSection = DataSection.RxPdo4,
						                      GroupLabel = "Diagnosis",
						                      Label = string.Format("NE107 Classification '{0}'",
							                      GeneratedResources.NE107PrimDiagSetup06BusCommDisturbed_Label),
						                      Description = statusAtOutOfSpecificationLimit,
						                      NumberOfBits = 3,
						                      DataType = DatatypeBitArray,
						                      Comment =
							                      "1: Maintenance Required, 2: Out of Specification, 3: Function Check, 4: Failure, 5: Diagnosis Passive"
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2030,
						                      SubIndex = 6,
						                      DataSection = DataSection.RxPdo4,
						                      GroupLabel = "Diagnosis",
						                      Label = string.Format("Status '{0}'",
							                      GeneratedResources.NE107PrimDiagSetup06BusCommDisturbed_Label),
						                      Description = GeneratedResources.NE107PrimDiagSetup06BusCommDisturbed_Description,
						                      NumberOfBits = 1,
						                      DataType = DatatypeBool,
						                      Comment = statusAtFailureLimit
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2030,
						                      SubIndex = 6,
						                      DataSection = DataSection.RxPdo4,
						                      GroupLabel = "Diagnosis",
						                      Label = string.Format("NE107 Classification '{0}'",
							                      GeneratedResources.NE107PrimDiagSetup07DipSwitchChanged_Label),
						                      Description = statusAtOutOfSpecificationLimit,
						                      NumberOfBits = 3,
						                      DataType = DatatypeBitArray,
						                      Comment =
							                      "1: Maintenance Required, 2: Out of Specification, 3: Function Check, 4: Failure, 5: Diagnosis Passive"
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2030,
						                      SubIndex = 6,
						                      DataSection = DataSection.RxPdo4,
						                      GroupLabel = "Diagnosis",
						                      Label = string.Format("Status '{0}'",
							                      GeneratedResources.NE107PrimDiagSetup07DipSwitchChanged_Label),
						                      Description = GeneratedResources.NE107PrimDiagSetup07DipSwitchChanged_Description,
						                      NumberOfBits = 1,
						                      DataType = DatatypeBool,
						                      Comment = statusAtFailureLimit
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2001,
						                      SubIndex = 0,
						                      DataSection = DataSection.TxPdo2,
						                      GroupLabel = GroupHeadings.ParameterizeUi_Identification_GroupHeading,
						                      Label = GeneratedResources.SerialNumber_Label,
						                      Description = GeneratedResources.SerialNumber_Description,
						                      NumberOfBits = 256,
						                      DataType = DatatypeStringAscii
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2010,
						                      SubIndex = 0,
						                      DataSection = DataSection.TxPdo3,
						                      GroupLabel = GroupHeadings.ParameterizeUi_Identification_GroupHeading,
						                      Label = GeneratedResources.DeviceTag_Label,
						                      Description = GeneratedResources.DeviceTag_Description,
						                      NumberOfBits = 256,
						                      DataType = DatatypeStringUtf8
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2501,
						                      SubIndex = 1,
						                      DataSection = DataSection.TxPdo,
						                      GroupLabel = "Condition Monitoring",
						                      Label = "Alarms Count High High",
						                      Description = GeneratedResources.HighHighLimitAlarmsCount_Description,
						                      NumberOfBits = 16,
						                      DataType = DatatypeUInt16
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2511,
						                      SubIndex = 1,
						                      DataSection = DataSection.TxPdo,
						                      GroupLabel = "Condition Monitoring",
						                      Label = "Alarms Count High",
						                      Description = GeneratedResources.HighLimitAlarmsCount_Description,
						                      NumberOfBits = 16,
						                      DataType = DatatypeUInt16
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2521,
						                      SubIndex = 1,
						                      DataSection = DataSection.TxPdo,
						                      GroupLabel = "Condition Monitoring",
						                      Label = "Alarms Count Low",
						                      Description = GeneratedResources.LowLimitAlarmsCount_Description,
						                      NumberOfBits = 16,
						                      DataType = DatatypeUInt16
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2531,
						                      SubIndex = 1,
						                      DataSection = DataSection.TxPdo,
						                      GroupLabel = "Condition Monitoring",
						                      Label = "Alarms Count Low Low",
						                      Description = GeneratedResources.LowLowLimitAlarmsCount_Description,
						                      NumberOfBits = 16,
						                      DataType = DatatypeUInt16
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2541,
						                      SubIndex = 1,
						                      DataSection = DataSection.TxPdo,
						                      GroupLabel = "Condition Monitoring",
						                      Label = "Connected Device - Number of Starts",
						                      Description = GeneratedResources.ConnectedDeviceStartsCount_Description,
						                      NumberOfBits = 16,
						                      DataType = DatatypeUInt16
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2503,
						                      SubIndex = 1,
						                      DataSection = DataSection.TxPdo,
						                      GroupLabel = "Condition Monitoring",
						                      Label = "Alarms High High Max Value",
						                      Description = GeneratedResources.LimitAlarmMaxValue_Description,
						                      NumberOfBits = 16,
						                      DataType = DatatypeInt16,
						                      Comment = analogInputRelatedComment
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2533,
						                      SubIndex = 1,
						                      DataSection = DataSection.TxPdo,
						                      GroupLabel = "Condition Monitoring",
						                      Label = "Alarms Low Low Min Value",
						                      Description = GeneratedResources.LimitAlarmMinValue_Description,
						                      NumberOfBits = 16,
						                      DataType = DatatypeInt16,
						                      Comment = analogInputRelatedComment
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2545,
						                      SubIndex = 1,
						                      DataSection = DataSection.TxPdo,
						                      GroupLabel = "Condition Monitoring",
						                      Label = "Connected Device - Operation Time",
						                      Description = GeneratedResources.ConnectedDeviceOperationTime_Description,
						                      NumberOfBits = 32,
						                      DataType = DatatypeUInt32,
						                      Comment = "Unit: Hours, Range: 0..180000 h"
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2020,
						                      SubIndex = 0,
						                      DataSection = DataSection.TxPdo,
						                      GroupLabel = "Condition Monitoring",
						                      Label = GeneratedResources.DeviceOperationTime_Label,
						                      Description = GeneratedResources.DeviceOperationTime_Description,
						                      NumberOfBits = 32,
						                      DataType = DatatypeUInt32,
						                      Comment = "Unit: Hours, Range: 0..180000 h"
					                      },
					                      new MappingInfo()
					                      {
						                      Index = 0x2090,
						                      SubIndex = 1,
						                      DataSection = DataSection.TxPdo1CmSpecific,
						                      GroupLabel = "Condition Monitoring",
						                      Label = "Statistics Reset Register",
						                      Description =
							                      "Can be used to reset statistics. Writing the register resets statistics according to the bits set to 1.",
						                      NumberOfBits = 8,
						                      DataType = DatatypeBitArray,
						                      Comment =
							                      "Bit 0: Operation Time of Connected Device, Bit 1: Number of Starts of Connected Device, Bit 2: HH Alarm Max, Bit 3: LL Alarm Min, Bit 4: HH Alarm Count, Bit 5: High Alarm Count, Bit 6: Low Alarm Count, Bit 7: LL Alarm Count,"
					                      }
				                      }
			       };
		}

		/// <summary>
		/// Builds the value-range text for analog-input entries from the AIRange and
		/// AIMeasuringMethod parameters and the device type. The physical bounds come from the
		/// second out value of GetScalingParameters, named rangePhysicalBottom here. It is printed
		/// as the upper end and, outside TrueRMS mode, negated as the lower end, and the Modbus
		/// bounds follow the same pattern. Example: with processDataRangeEnd 1000 and a second out
		/// value of 5, a non-TrueRMS method gives "Modbus Value Range: -1000..1000, Physical Value
		/// Range: -5..5 A", while TrueRMS gives "0..1000" and "0..5".
		/// </summary>
		private string BuildAnalogInputRelatedComment(int processDataRangeEnd)
		{
			// Read from the dataset on each call rather than kept in a field.
			var tempParAccess = _offlineDataset.ParameterAccess;
			// Read as a plain int and cast below to a different enum for each device type, so the
			// same number is interpreted through whichever enum the device selects.
			var aiRange = tempParAccess.GetParameterValue<int>("AIRange");
			// Compared only against TrueRMS. Every other value, including one outside the enum,
			// takes the symmetric branch.
			var aiMethod = tempParAccess.GetParameterValue<int>("AIMeasuringMethod");

			// Both variables are assigned by whichever overload the device type selects. The final
			// else throws, so no path reaches the format call with them unassigned.
			double rangePhysicalTop;
			double rangePhysicalBottom;
			// The device type fixed at construction picks the overload through the enum cast. A C#
			// enum cast does not check that the number is a defined member, so any int is passed
			// on.
			if (_activeDeviceType == Constants.Cmt60DeviceTypeId)
			{
				// Each branch hands the same integer to a different overload, chosen only by the
				// enum type in the cast.
				ScalingDependenciesCore.GetScalingParameters((AIRanges60A)aiRange, out rangePhysicalTop, out rangePhysicalBottom);
			}
			else if (_activeDeviceType == Constants.Cmt10DeviceTypeId)
			{
				ScalingDependenciesCore.GetScalingParameters((AIRanges)aiRange, out rangePhysicalTop, out rangePhysicalBottom);
			}
			else if (_activeDeviceType == Constants.Cml10DeviceTypeId)
			{
				ScalingDependenciesCore.GetScalingParameters((AIRangesCml10A)aiRange, out rangePhysicalTop, out rangePhysicalBottom);
			}
			else
			{
				// Thrown synchronously on the Modbus-table path. ProcessMessage's finally still
				// restores the resource cultures, and the task from ProcessMessages faults with
				// this exception.
				throw new NotSupportedException("unknown device type");
			}

			double physicalStartValue;
			int modbusStartValue;
			// TrueRMS yields a one-sided range starting at zero; any other method yields a range
			// symmetric around zero for both the Modbus and the physical values.
			if (aiMethod == (int)AIMeasuringMethods.TrueRMS)
			{
				physicalStartValue = 0; // start start of RMS range is always 0
				modbusStartValue = 0; // same for Modbus
			}
			else
			{
				physicalStartValue = rangePhysicalBottom * -1; // for TruRMS we need to invert the start (lower limit) of the range
				modbusStartValue = processDataRangeEnd * -1; // same for Modbus
			}

			// The integers use the D specifier, which for an int prints the plain decimal with a
			// leading minus when negative. The doubles use default formatting with the current
			// thread culture, not the English resource culture, so their decimal separator follows
			// the caller's locale. The unit is fixed as A.
			return
				String.Format("Modbus Value Range: {0:D}..{1:D}, Physical Value Range: {2}..{3} A", modbusStartValue, processDataRangeEnd,
					physicalStartValue, rangePhysicalBottom);
		}

		/// <summary>
		/// Builds the range text for the analog-output entry from the AORange parameter alone.
		/// Unlike the input comment it does not branch on device type; the flag from
		/// GetScalingParameters alone decides between a symmetric and a one-sided range.
		/// </summary>
		private string BuildAnalogOutputRelatedComment(int processDataRangeEnd)
		{
			var tempParAccess = _offlineDataset.ParameterAccess;
			// Cast below to AORanges for both the unit lookup and the scaling call, again without
			// any check that the value is a defined member.
			var aoRange = tempParAccess.GetParameterValue<int>("AORange");

			// get physical units and ranges for AO
			var aoUnit = DependencyImplementationCore.GetUnitForAoRange((AORanges)aoRange).ConstantValue;

			// Produces three results: a default limit, the range maximum and a flag. The flag
			// decides whether the lower physical bound is the negated maximum or the default
			// limit, and whether the Modbus range starts at its negated end or at 0.
			ScalingDependenciesCore.GetScalingParameters((AORanges)aoRange, out double aoDefaultLimit, out double physicalValueRangeMax, out bool isUpperDefaultAO);

			// inverse (negative version) of "default limit" or maximum of range if no default limit is available AO
			var physicalValueRangeMin = isUpperDefaultAO
				? physicalValueRangeMax * -1
				: aoDefaultLimit;

			// Follows the same flag as the physical minimum, so the two ranges are either both
			// symmetric or both start at their low value. Example: with processDataRangeEnd 1000,
			// a maximum of 20 and a default limit of 4, a set flag gives "Modbus Value Range:
			// -1000..1000, Physical Value Range: -20..20" plus the unit, and a clear flag gives
			// "0..1000" and "4..20". The doubles are formatted with the current thread culture, as
			// in the input comment.
			var modbusStartValue = isUpperDefaultAO
				? processDataRangeEnd * -1
				: 0;

			// Modbus Value Range: [-range <...> range] / [0 <...> Range]
			// Physical Value Range: [Signed Default AO limit] / [0 mA] <...> ["Range" or "Default AO Limit"] mA
			return
				String.Format("Modbus Value Range: {0:D}..{1:D}, Physical Value Range: {2}..{3} {4}", modbusStartValue,
					processDataRangeEnd, physicalValueRangeMin, physicalValueRangeMax, aoUnit);
		}

		#endregion
	}
}
