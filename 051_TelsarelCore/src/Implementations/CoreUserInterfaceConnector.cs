/*
 * Routes messages from user interfaces to the message handler of the function each interface
 * belongs to. RegisterUserInterface records a function id with its invoke id and the handler from
 * the device model's FunctionMessageHandlers, and disables that function while the interface is
 * open. UnregisterUserInterface removes the record by invoke id and enables the function again.
 * BeginProcessMessages finds the record by invoke id and runs its handler through the component's
 * DtmOperation, and EndProcessMessages collects the responses. Messages therefore reach a handler
 * only between the matching register and unregister calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.Implementations
{
    public class CoreUserInterfaceConnector : IUserInterfaceConnector
    {
        private readonly ICoreDeviceModel _coreDeviceModel;
        /// <summary>
        /// Keyed by function id, so at most one interface per function is recorded; lookups by
        /// invoke id scan the values.
        /// </summary>
        private readonly Dictionary<int, FunctionHandler> _activatedUis;

        public CoreUserInterfaceConnector(ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;

            // List of message types this Dtm handles.
            KnownMessageTypes = new List<Type>
            {
                // Known message types are used at the gui/Dtm interface to wrap message objects and unpack them at the Dtm
                typeof(CoreRequestMessage),
                // Also response messages are wrapped (and thus known types have to be specified).
                typeof(CoreResponseMessage),
                typeof(CoreDtmEventMessage)
            };

            _activatedUis = new Dictionary<int, FunctionHandler>();
        }

        public IAsyncResult BeginProcessMessages(IEnumerable<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback, AsyncCallback callback, object asyncState)
        {
            // The messages are handled by the message handler of the function whose invoke id the first message carries.
            try
            {
                // Messages that are not ICoreRequestMessage are dropped. All remaining ones go to
                // the handler chosen by the first message's invoke id, whatever ids the later ones
                // carry. With no core messages, Guid.Empty is used as the lookup id.
                var coreMessages = requestMessages.OfType<ICoreRequestMessage>().ToList();
                var invokeId = coreMessages.FirstOrDefault()?.FunctionInvokeId ?? Guid.Empty;
                var messageHandler = _activatedUis.Values.FirstOrDefault(v => v.InvokeId == invokeId)?.MessageHandler;

                // This is caught below, logged and rethrown, so the caller gets
                // FdtInvalidValueException directly from BeginProcessMessages.
                if (messageHandler == null)
                    throw new FdtInvalidValueException("Invalid function invoke id or no message handler found.");

                return _coreDeviceModel.DtmComponent.DtmOperation.Execute(
                        (c, t) => messageHandler.HandleMessage(coreMessages).Cast<DtmResponseMessage>(),
                        callback,
                        asyncState);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, nameof(BeginProcessMessages));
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
            catch (Exception ex)
            {
                Logger.Error(ex, nameof(EndProcessMessages));
                throw;
            }
        }

        /// <summary>
        /// A second registration for a function id already present only logs a warning and leaves
        /// the first record and the function state untouched.
        /// </summary>
        public void RegisterUserInterface(int functionId, Guid invokeId)
        {
            if (_activatedUis.ContainsKey(functionId))
            {
                Logger.Warning(
                    $"Invalid operation detected. Function '{functionId}' was invoked by another instance.",
                    nameof(RegisterUserInterface));

                return;
            }

            try
            {
                _activatedUis.Add(functionId, new FunctionHandler
                {
                    FunctionId = functionId,
                    InvokeId = invokeId,
                    MessageHandler = _coreDeviceModel.FunctionMessageHandlers[functionId]
                });
            }
            catch (Exception ex)
            {
                // If building the record throws, for example when the handler lookup fails,
                // nothing is recorded and the error is only logged. The function is still disabled
                // below, and with no record UnregisterUserInterface cannot enable it again.
                Logger.Error("Check if you have registered a message handler for this function. Add your message handler to the CoreDeviceModel's FunctionMessageHandlers.", ex, nameof(RegisterUserInterface));
            }

            _coreDeviceModel.EnableFunction(functionId, false);
        }

        /// <summary>
        /// Unknown invoke ids are ignored; otherwise the record is removed and its function enabled
        /// again, undoing RegisterUserInterface.
        /// </summary>
        public void UnregisterUserInterface(Guid invokeId)
        {
            var handler = _activatedUis.Values.FirstOrDefault(i => i.InvokeId == invokeId);

            if (handler == null)
                return;

            _activatedUis.Remove(handler.FunctionId);

            _coreDeviceModel.EnableFunction(handler.FunctionId, true);
        }

        public IEnumerable<Type> KnownMessageTypes { get; }
        private static readonly ICoreLogger Logger = LogManager<CoreUserInterfaceConnector>.GetLogger();
    }

    /// <summary>
    /// Record of one open interface: the function it serves, the invoke id its messages carry and
    /// the handler they are passed to.
    /// </summary>
    internal class FunctionHandler
    {
        public int FunctionId;
        public Guid InvokeId;
        public ICoreMessageHandler MessageHandler;
    }
}
