/*
 * Wraps an IDtmInfoBuilder and derives from RootInteractor, where the other interactors here
 * derive from Interactor. Supported types are fetched asynchronously through an async call
 * interactor returned as the IAsyncResult. Device ident info, DTM info, bitmaps, icons and Init go
 * through synchronous call interactors, and StaticFunctions goes through a property interactor.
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
using Fdt;
using System.Drawing;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type IDtmInfoBuilder.
    /// </summary>
    internal class DtmInfoBuilderInteractor : RootInteractor<IDtmInfoBuilder>, IDtmInfoBuilder
    {
        public IAsyncResult BeginGetSupportedTypes(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            // The returned interactor must be passed back to EndGetSupportedTypes, which recovers
            // it with CheckAsyncResult and disposes it once the type list is read.
            interactor.BeginXyzPa(WrappedObject.BeginGetSupportedTypes, progress, callback, asyncState);
            return interactor;
        }

        public FdtList<TypeInfo> EndGetSupportedTypes(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            FdtList<TypeInfo> result = interactor.EndXyz<FdtList<TypeInfo>>(WrappedObject.EndGetSupportedTypes);
            interactor.Dispose();
            return result;
        }

        public FdtList<DeviceIdentInfo> GetDeviceIdentInfo(Guid typeId, BusCategory busCategory)
        {
            // The type id and bus category are forwarded in that order. The ident list comes back
            // as the wrapped method returns it.
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Guid, BusCategory, FdtList<DeviceIdentInfo>>(WrappedObject.GetDeviceIdentInfo, typeId, busCategory);
        }

        public DtmInfo GetDtmInfo()
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<DtmInfo>(WrappedObject.GetDtmInfo);
        }

        public Bitmap GetFdtBitmap(string id)
        {
            // Bitmaps and icons are looked up by the string id and returned as the wrapped object
            // gives them. This interactor does not dispose them.
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<string, Bitmap>(WrappedObject.GetFdtBitmap, id);
        }

        public Icon GetFdtIcon(string id)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<string, Icon>(WrappedObject.GetFdtIcon, id);
        }

#region IDtmInfoBuilder Members
        public void Init(string dtmRootPath, string dtmInitData, ITrace trace)
        {
            // The root path, init data and trace object are forwarded unchanged; the ITrace
            // reference is not wrapped here.
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<string, string, ITrace>(WrappedObject.Init, dtmRootPath, dtmInitData, trace);
        }

        public IStaticFunctionInformation StaticFunctions
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IStaticFunctionInformation>("StaticFunctions", () => WrappedObject.StaticFunctions); }
        }


#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {

        }

        protected override void RemoveEventHandlers()
        {

        }

        /// <summary>
        /// Disposing the interactor disposes the wrapped object too, when it is disposable.
        /// </summary>
        protected override void Dispose()
        {
            // The as cast yields null for a builder that does not implement IDisposable, and in
            // that case nothing is called.
            var disposable = WrappedObject as IDisposable;
            if (disposable != null)
            {
                // The wrapped Dispose runs through a synchronous call interactor, like the other
                // synchronous calls in this class, rather than being invoked directly.
                InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(disposable.Dispose);
            }
        }
        #endregion
    }
}
