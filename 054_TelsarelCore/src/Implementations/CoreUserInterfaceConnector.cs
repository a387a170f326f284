/*
 * Routes request messages from user interface instances to the message handler of the function
 * each instance has open. RegisterUserInterface binds a function id to an invoke id and that
 * function's handler in _activatedUis, and marks the function disabled. BeginProcessMessages finds
 * the handler by the invoke id on the incoming messages and runs it as a background DTM operation.
 * UnregisterUserInterface removes the binding and enables the function again. A UI therefore has
 * to be registered before its messages can be processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.Implementations
{
    /// <summary>
    /// Links an opened function to the UI invoke id that owns it and the handler that answers its
    /// messages.
    /// </summary>
    internal class FunctionHandler
    {
        public int FunctionId;
        public Guid InvokeId;
        public DataAccess.Interfaces.ICoreMessageHandler MessageHandler;
    }

    /// <summary>
    /// The UserInterface component is the part of the frame application that need to be extended by any derived DTM.
    /// This provides a sample how to process different request and return response
    /// </summary>
    public class CoreUserInterfaceConnector : IUserInterfaceConnector
    {
        private readonly ICoreDeviceModel _coreDeviceModel;

        public CoreUserInterfaceConnector(ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;
            // Lists the request, response and event message types this connector declares.
            KnownMessageTypes = new List<Type> { typeof(CoreRequestMessage), typeof(CoreResponseMessage), typeof(CoreDtmEventMessage) };

            _activatedUis = new Dictionary<int, FunctionHandler>();
        }

        /// <summary>
        /// Keyed by function id, so each function has at most one registered UI; lookups by invoke
        /// id scan all the values.
        /// </summary>
        private readonly Dictionary<int, FunctionHandler> _activatedUis;

        private static readonly ICoreLogger Logger = LogManager<CoreUserInterfaceConnector>.GetLogger();

        #region IUserInterfaceConnector Members
        public IAsyncResult BeginProcessMessages(IEnumerable<DtmRequestMessage> requestMessages,
            ProgressCallback<FdtList<DtmResponseMessage>> progressCallback, AsyncCallback callback, object asyncState)
        {
            try
            {
                // Messages that do not implement ICoreRequestMessage are dropped, and the invoke
                // id comes from the first remaining message. With none left, it is Guid.Empty,
                // which matches only a UI registered under Guid.Empty.
                var coreMessages = requestMessages.OfType<DataAccess.Interfaces.ICoreRequestMessage>().ToList();
                var invokeId = coreMessages.FirstOrDefault()?.FunctionInvokeId ?? Guid.Empty;

                var handler = _activatedUis.Values.FirstOrDefault(v => v.InvokeId == invokeId)?.MessageHandler;

                if (handler == null)
                {
                    // Thrown before any operation starts, then logged and rethrown by the catch
                    // below.
                    throw new FdtInvalidValueException("Invalid function invoke id or no message handler found.");
                }

                // The handler processes the whole batch on a background thread, and its responses
                // are cast to DtmResponseMessage for EndProcessMessages.
                return _coreDeviceModel.DtmComponent.DtmOperation.Execute(
                    (c, t) => handler.HandleMessage(coreMessages).Cast<DtmResponseMessage>(),
                    callback, asyncState, DtmOperationExecutionType.Asynchronous, DtmOperationThreadType.Background,
                    "BeginProcessMessages", "BeginProcessMessages");
            }
            catch (Exception e)
            {
                Logger.Error(e, MethodBase.GetCurrentMethod()?.Name);
                throw;
            }
        }

        public void CancelProcessMessages(IAsyncResult asyncResult)
        {
            DtmOperation.Cancel(asyncResult);
        }

        public IEnumerable<DtmResponseMessage> EndProcessMessages(IAsyncResult asyncResult)
        {
            try
            {
                return DtmOperation<IEnumerable<DtmResponseMessage>>.End(asyncResult);
            }
            catch (Exception e)
            {
                Logger.Error(e, MethodBase.GetCurrentMethod()?.Name);
                throw;
            }
        }

        public void RegisterUserInterface(int functionId, Guid invokeId)
        {
            // A second registration for a function that is already registered only logs a warning:
            // the first invoke id keeps the function, and EnableFunction is not called.
            if (_activatedUis.ContainsKey(functionId))
            {
                Logger.Warning(
                    $"Invalid operation detected. Function '{functionId}' was invoked by another instance.",
                    MethodBase.GetCurrentMethod()?.Name);
                return;
            }
            else
            {
                try
                {
                    // The handler indexer fails when no handler is registered for the function. In
                    // that case the catch logs the error and no entry is added, but the function
                    // is still disabled below.
                    _activatedUis.Add(functionId, new FunctionHandler
                    {
                        FunctionId = functionId,
                        InvokeId = invokeId,
                        MessageHandler = _coreDeviceModel.FunctionMessageHandlers[functionId]
                    });
                }
                catch (Exception e)
                {
                    Logger.Error(
                        "Check if you have registered a message handler for this function. Add your message handler to the CoreDeviceModel's FunctionMessageHandlers.", e, MethodBase.GetCurrentMethod()?.Name);
                }
            }

            // The function stays disabled until UnregisterUserInterface is called with the same
            // invoke id.
            _coreDeviceModel.EnableFunction(functionId, false);
        }

        public void UnregisterUserInterface(Guid invokeId)
        {
            // An invoke id that is unknown or already unregistered leaves everything unchanged.
            var functionHandler = _activatedUis.Values.FirstOrDefault(i => i.InvokeId == invokeId);

            if (functionHandler == null)
            {
                return;
            }

            // Removing the entry first lets the function be registered again once it is enabled.
            _activatedUis.Remove(functionHandler.FunctionId);

            _coreDeviceModel.EnableFunction(functionHandler.FunctionId, true);
        }

        public IEnumerable<Type> KnownMessageTypes { get; }
        #endregion
    }
}
