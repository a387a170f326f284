/*
 * Sends read and write requests through the DTM user interface component and turns the responses
 * into a payload or a success flag. Both methods follow the same path: pick a topic and a payload
 * from the data source, run the request as an exclusive asynchronous DTM operation, collect the
 * response messages, then interpret them. Every exception is logged and swallowed, so callers get
 * null or false instead of an error.
 */
using System;
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.DataAccess
{
    /// <summary>
    /// Handles data interaction between device and instance dataset.
    /// </summary>
    public class CoreDataContext: ICoreDataContext
    {
        /// <summary>
        /// One logger is shared by all instances, and each method logs under its own name.
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<CoreDataContext>.GetLogger();
        private readonly IUserInterfaceFunctionComponent _userInterfaceFunctionComponent;

        /// <summary>
        /// Constructor for CoreDataContext.
        /// </summary>
        /// <param name="userInterfaceFunctionComponent">User interface function component.</param>
        public CoreDataContext(IUserInterfaceFunctionComponent userInterfaceFunctionComponent)
        {
            _userInterfaceFunctionComponent = userInterfaceFunctionComponent;
        }

        /// <summary>
        /// Reads the data from device or instance dataset based on the data source. 
        /// </summary>
        /// <param name="dataSource">Source to fetch data.</param>
        /// <param name="data">Data to fetch.</param>
        /// <returns>Response message returned based on data fetch operation.</returns>
        public object ReadData(DataSource dataSource, ICoreData data)
        {
            try
            {
                // These defaults cover the Comparison case and any other enum value. The data
                // object goes out without a cast, so it need not implement ICoreParameterData.
                object coreParameterIdValues = data;
                Topic topic = Topics.ReadOfflineDataTopic;
                switch (dataSource)
                {
                    case DataSource.Online:
                        // Online and Offline cast data to ICoreParameterData, and a failed cast
                        // ends in the catch with null. An online read filters with Filter.Online,
                        // and an offline read uses Filter.All.
                        coreParameterIdValues = ((ICoreParameterData)data).GetParameterDataIdAndValues(Filter.Online);
                        topic = Topics.ReadOnlineDataTopic;
                        break;
                    case DataSource.Offline:
                        coreParameterIdValues = ((ICoreParameterData)data).GetParameterDataIdAndValues(Filter.All);
                        topic = Topics.ReadOfflineDataTopic;
                        break;
                    case DataSource.Comparison:
                        topic = Topics.ReadOnlineDeviceComparisonDataTopic;
                        break;
                }
                // The delegate ignores its context and cancellation token and only captures topic
                // and payload. End yields the list of response messages.
                var response = DtmOperation<FdtList<DtmResponseMessage>>.End(
                        _userInterfaceFunctionComponent.DtmOperation
                            .Execute(
                                (dtmContext, cancelToken) =>
                                    _userInterfaceFunctionComponent.ExecuteRequestAsync(topic, coreParameterIdValues),
                                null, null,
                                DtmOperationExecutionType.AsynchronousExecutionExclusive,
                                DtmOperationThreadType.ExecutionThreadInterface, 
                                nameof(ReadData), nameof(ReadData)))
                    .Cast<CoreResponseMessage>()
                    .FirstOrDefault();
                // Only the first response is used. With an empty list, FirstOrDefault gives null,
                // reading Payload throws, and the catch returns null.
                return response.Payload;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, nameof(ReadData));
                return null;
            }
        }

        /// <summary>
        /// Writes the given parameter data to instance dataset or device.
        /// </summary>
        /// <param name="dataSource">Target to write data.</param>
        /// <param name="data">Data to be written.</param>
        /// <returns>True if the write operation on instance dataset is successful; Otherwise false.</returns>
        public bool WriteData(DataSource dataSource, ICoreData data)
        {
            try
            {
                object coreParameterIdValues = data;
                Topic topic = Topics.WriteOfflineDataTopic;
                switch (dataSource)
                {
                    case DataSource.Online:
                        // Unlike in ReadData, an online write sends every parameter (Filter.All),
                        // and an offline write keeps only Filter.WritableUnlocked entries.
                        coreParameterIdValues = ((ICoreParameterData)data).GetParameterDataIdAndValues(Filter.All);
                        topic = Topics.WriteOnlineDataTopic;
                        break;
                    case DataSource.Offline:
                        coreParameterIdValues = ((ICoreParameterData)data).GetParameterDataIdAndValues(Filter.WritableUnlocked);
                        topic = Topics.WriteOfflineDataTopic;
                        break;
                    case DataSource.Comparison:
                        // Comparison data cannot be written. This exception goes straight to the
                        // catch, so the caller gets false.
                        throw new ApplicationException("Invalid data source for write operation.");
                }

                // Success needs every response to have a null or empty Error. All over an empty
                // list is true, so no responses counts as success, while one error makes it false.
                var response = DtmOperation<FdtList<DtmResponseMessage>>.End(
                        _userInterfaceFunctionComponent.DtmOperation
                            .Execute(
                                (dtmContext, cancelToken) =>
                                    _userInterfaceFunctionComponent.ExecuteRequestAsync(topic, coreParameterIdValues),
                                null, null,
                                DtmOperationExecutionType.AsynchronousExecutionExclusive,
                                DtmOperationThreadType.ExecutionThreadInterface, nameof(WriteData), nameof(WriteData)))
                    .Cast<CoreResponseMessage>().All(r => string.IsNullOrEmpty(r.Error));

                return response;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, nameof(WriteData));
                return false;
            }
        }
    }
}
