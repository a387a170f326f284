/*
 * Proxies a DTM's function interface. FunctionInfo is read through the property interactor, and
 * the wrapped object's FunctionsChanged event is relayed to this interactor's own subscribers. The
 * relay is hooked on Initialize and unhooked on Terminate.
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

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type IFunction.
    /// </summary>
    internal class FunctionInteractor : Interactor<IFunction>, IFunction
    {
#region IFunction Members
        public FunctionInfo FunctionInfo
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<FunctionInfo>("FunctionInfo", () => WrappedObject.FunctionInfo); }
        }

        public event FunctionsChangedEventHandler FunctionsChanged;


#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {
            // Subscribed only when Initialize receives a non-null wrapped object, so an interactor
            // wrapping null never relays.
            WrappedObject.FunctionsChanged += new FunctionsChangedEventHandler(InvokeFunctionsChanged);

        }

        protected override void RemoveEventHandlers()
        {
            WrappedObject.FunctionsChanged -= new FunctionsChangedEventHandler(InvokeFunctionsChanged);

        }
        #endregion
        #region IFunction event invocation

        private void InvokeFunctionsChanged(Guid dtmSystemTag, FunctionInfo functions)
        {
            // Passing the field's current value means a raise with no subscribers queues nothing.
            // Both arguments, the DTM system tag and the new function info, are passed on in that
            // order.
            InfrastructureService.CreateEventInteractor(this).EventInvoke<Guid, FunctionInfo>("FunctionsChanged", FunctionsChanged, dtmSystemTag, functions);
        }

        #endregion
    }
}
