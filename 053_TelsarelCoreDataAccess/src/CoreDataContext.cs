/*
 * Sends read and write requests for device data over the DTM user-interface messaging, choosing
 * the message topic and payload from the function id of the injected UI component. Both methods
 * build one CoreRequestMessage, run it through the component's DtmOperation as a shared operation
 * with the waiting-thread type, and block on the send result. ReadData returns the payload of the
 * first response, and WriteData reports success when no response carries an error. Any exception
 * is logged and becomes null or false instead of being rethrown.
 */
using System;
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.DataAccess
{
    public class CoreDataContext : Telsarel.Core.DataAccess.Interfaces.ICoreDataContext
    {
        private static readonly ICoreLogger Logger = LogManager<CoreDataContext>.GetLogger();

        /// <summary>
        /// Supplies the function id that selects the topic, plus the DtmOperation and
        /// DtmUiMessaging used to send each request.
        /// </summary>
        private readonly IUserInterfaceFunctionComponent _userInterfaceFunctionComponent;

        public CoreDataContext(IUserInterfaceFunctionComponent userInterfaceFunctionComponent)
        {
            _userInterfaceFunctionComponent = userInterfaceFunctionComponent;
        }

        /// <summary>
        /// Function ids 0 and 8 read offline data, and 1, 27, 3 and 5 read online data, each
        /// sending the id/value pairs that data yields for the filter. For these ids data must
        /// implement ICoreParameterData, or the cast throws and null is returned. Ids 2, 4 and 9
        /// send data itself as the payload. Any other id keeps the offline read topic and sends
        /// data unchanged.
        /// </summary>
        public object ReadData(Filter dataSetFilter, DataAccess.Interfaces.ICoreData data)
        {
            try
            {
                Topic topic = Topics.ReadOfflineDataTopic;
                object coreParameterIdValues = data;

                switch (_userInterfaceFunctionComponent.Function.FunctionId)
                {
                    case 0:
                    case 8:
                        coreParameterIdValues = ((Interfaces.ICoreParameterData)data).GetParameterDataIdAndValues(dataSetFilter);
                        topic = Topics.ReadOfflineDataTopic;
                        break;

                    case 1:
                    case 27:
                        coreParameterIdValues = ((Interfaces.ICoreParameterData)data).GetParameterDataIdAndValues(dataSetFilter);
                        topic = Topics.ReadOnlineDataTopic;
                        break;

                    // Device comparison sends the data object as is, with no filtering by
                    // dataSetFilter.
                    case 2:
                        topic = Topics.ReadOnlineDeviceComparisonDataTopic;
                        break;

                    case 3:
                    case 5:
                        coreParameterIdValues = ((Interfaces.ICoreParameterData)data).GetParameterDataIdAndValues(dataSetFilter);
                        topic = Topics.ReadOnlineDataTopic;
                        break;

                    case 4:
                        topic = Topics.GetChildDeviceAddressDataTopic;
                        break;

                    case 9:
                        topic = Topics.GetChildDtmListTopic;
                        break;
                }

                // The lambda sends a one-element request list and waits on Result. Only the first
                // response is used: if none comes back, FirstOrDefault yields null and the Payload
                // access throws, which the catch turns into null. Cast also throws if any response
                // is not a CoreResponseMessage.
                return DtmOperation<FdtList<DtmResponseMessage>>.End(_userInterfaceFunctionComponent.DtmOperation
                    .Execute(
                        (DtmOperationContext ctx, DtmOperationCancellationToken cancel) => _userInterfaceFunctionComponent.DtmUiMessaging.SendTopics(new FdtList<DtmRequestMessage> { new CoreRequestMessage(topic, _userInterfaceFunctionComponent) { Payload = coreParameterIdValues } }).Result, null, null,
                        DtmOperationExecutionType.Shared, DtmOperationThreadType.WaitingThread,
                        "ReadData", "ReadData"))
                    .Cast<CoreResponseMessage>().FirstOrDefault().Payload;
            }
            catch (Exception ex)
            {
                // The cast, the send and an empty reply all end here, and a caller cannot tell
                // this null from a null payload.
                Logger.Error(ex, "ReadData");
                return null;
            }
        }

        /// <summary>
        /// Only ids 1 and 27 (online) and 0 and 8 (offline) may write. Any other id throws before
        /// anything is sent, and the catch turns that into false.
        /// </summary>
        public bool WriteData(Filter dataSetFilter, DataAccess.Interfaces.ICoreData data)
        {
            try
            {
                // Every branch that does not throw replaces this topic and payload.
                Topic topic = Topics.WriteOfflineDataTopic;
                object coreParameterIdValues = data;

                switch (_userInterfaceFunctionComponent.Function.FunctionId)
                {
                    case 1:
                    case 27:
                        coreParameterIdValues = ((Interfaces.ICoreParameterData)data).GetParameterDataIdAndValues(dataSetFilter);
                        topic = Topics.WriteOnlineDataTopic;
                        break;
                    case 0:
                    case 8:
                        coreParameterIdValues = ((Interfaces.ICoreParameterData)data).GetParameterDataIdAndValues(dataSetFilter);
                        topic = Topics.WriteOfflineDataTopic;
                        break;

                    default:
                        throw new ApplicationException("Invalid data source for write operation.");
                }

                // Success means each response has a null or empty Error. All is true for an empty
                // list, so a call that gets no responses counts as written.
                return DtmOperation<FdtList<DtmResponseMessage>>.End(_userInterfaceFunctionComponent.DtmOperation.Execute(
                        (DtmOperationContext ctx, DtmOperationCancellationToken cancel) => _userInterfaceFunctionComponent.DtmUiMessaging.SendTopics(new FdtList<DtmRequestMessage> { new CoreRequestMessage(topic, _userInterfaceFunctionComponent) { Payload = coreParameterIdValues } }).Result, null, null,
                        DtmOperationExecutionType.Shared, DtmOperationThreadType.WaitingThread,
                        "WriteData", "WriteData"))
                    .Cast<CoreResponseMessage>()
                    .All(r => string.IsNullOrEmpty(r.Error)
                    );
            }
            catch (Exception ex)
            {
                // Logged and reported as false, the same result as a device-side error.
                Logger.Error(ex, "WriteData");
                return false;
            }
        }
    }
}
