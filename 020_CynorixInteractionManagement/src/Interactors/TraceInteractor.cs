/*
 * Wraps an ITrace object and forwards both TraceEvent overloads synchronously, each through a new
 * synchronous call interactor from InfrastructureService; no Begin/End pairing or disposal is
 * involved.
 */
using System;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Cynorix.Dtm.Ui;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Fdt.Frame;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
using System.Runtime.Serialization;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type ITrace.
    /// </summary>
    internal class TraceInteractor : Interactor<ITrace>, ITrace
    {
#region ITrace Members
        public void TraceEvent(TraceEventType eventType, String classification, String message, ISerializable[] data)
        {
            // The explicit type arguments pick the four-argument TraceEvent with the serializable
            // data array, which is passed on as received, null included.
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<TraceEventType, String, String, ISerializable[]>(WrappedObject.TraceEvent, eventType, classification, message, data);
        }

        public void TraceEvent(TraceEventType eventType, String classification, String message)
        {
            // The three-argument overload carries no data array.
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<TraceEventType, String, String>(WrappedObject.TraceEvent, eventType, classification, message);
        }


#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {

        }

        protected override void RemoveEventHandlers()
        {

        }
        #endregion
    }
}
