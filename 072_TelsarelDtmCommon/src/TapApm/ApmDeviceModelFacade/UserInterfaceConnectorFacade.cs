/*
 * Adapts a task-based IUserInterfaceConnectorAsync core to the APM-style IUserInterfaceConnector
 * interface. For message processing, Begin starts Core.ProcessMessagesAsync through TaskToApm and
 * returns an IAsyncResult. The caller must pass that IAsyncResult to EndProcessMessages to get the
 * responses, or to CancelProcessMessages to stop the work. Registration calls and
 * KnownMessageTypes forward straight to the core without wrapping.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.Reporting;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    /// <summary>
    /// Implements the APM interface <see cref="IUserInterfaceConnector"/> and delegates calls to 
    /// the task based core implementation <see cref="IUserInterfaceConnectorAsync"/>.
    /// </summary>
    public class UserInterfaceConnectorFacade : Facade<IUserInterfaceConnectorAsync>, IUserInterfaceConnector
    {
        public UserInterfaceConnectorFacade(IUserInterfaceConnectorAsync userInterfaceConnectorAsync)
            : base(userInterfaceConnectorAsync)
        {
        }

        #region IUserInterfaceConnector implementation

        #region APM methods

        /// <summary>
        /// The request messages and progress callback reach the core task unchanged; callback and
        /// asyncState follow the APM convention of a completion callback and a caller-owned state
        /// object.
        /// </summary>
        public IAsyncResult BeginProcessMessages(IEnumerable<DtmRequestMessage> requestMessages,
            ProgressCallback<FdtList<DtmResponseMessage>> progressCallback, AsyncCallback callback, object asyncState)
        {
            // APM is implemented with TAP
            return TaskToApm.Begin(Core.ProcessMessagesAsync,
                requestMessages, progressCallback,
                callback, asyncState);
        }

        public void CancelProcessMessages(IAsyncResult asyncResult)
        {
            TaskToApm.Cancel(asyncResult);
        }

        public IEnumerable<DtmResponseMessage> EndProcessMessages(IAsyncResult asyncResult)
        {
            // APM is implemented with TAP
            return TaskToApm.End<IEnumerable<DtmResponseMessage>>(asyncResult);
        }

        #endregion

        public void RegisterUserInterface(int functionId, Guid invokeId)
        {
            // Registration runs synchronously on the core; an entry registered with a function id
            // and invoke id is later removed by the invoke id alone.
            Core.RegisterUserInterface(functionId, invokeId);
        }

        public void UnregisterUserInterface(Guid invokeId)
        {
            Core.UnregisterUserInterface(invokeId);
        }

        public IEnumerable<Type> KnownMessageTypes
        {
            get
            {
                return Core.KnownMessageTypes;
            }
        }

        #endregion IUserInterfaceConnector implementation
    }
}
