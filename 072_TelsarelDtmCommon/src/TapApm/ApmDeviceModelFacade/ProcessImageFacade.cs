/*
 * Exposes an IProcessImageAsync core through the APM-style IProcessImage interface, holding the
 * core through the Facade base. Bus master information lives in a property of the facade itself
 * rather than being read from the core.
 */
using System;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
using Fdt;
using Cynorix.Dtm.ProcessImage;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    public class ProcessImageFacade : Facade<IProcessImageAsync>, IProcessImage
    {
        /// <summary>
        /// The core is handed to the Facade base, whose Core property the other facades in this
        /// namespace use to forward their calls.
        /// </summary>
        public ProcessImageFacade(IProcessImageAsync core)
            : base(core)
        {
        }

        #region IProcessImage implementation

        #region APM methods

        public IAsyncResult BeginGetProcessImageInfo(string masterId, ProgressCallback progress,
                                                     AsyncCallback callback, object asyncState)
        {
            throw new NotImplementedException();
        }

        public void CancelGetProcessImageInfo(IAsyncResult asyncResult)
        {
            throw new NotImplementedException();
        }

        public ProcessImageInfo EndGetProcessImageInfo(IAsyncResult asyncResult)
        {
            throw new NotImplementedException();
        }

        public void SetIOSignalInfo(string id, string frameApplicationTag, bool isLocked)
        {
            throw new NotImplementedException();
        }

        public IAsyncResult BeginSetProcessImageInfo(string masterId, ProcessImageInfo processImageDescription, 
            ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            throw new NotImplementedException();
        }

        public void EndSetProcessImageInfo(IAsyncResult asyncResult)
        {
            throw new NotImplementedException();
        }

        #endregion APM methods

        /// <summary>
        /// Plain auto-property: values set here are stored on the facade and are not passed to the
        /// core.
        /// </summary>
        public FdtList<BusMasterInfo> BusMasterInfo { get; set; }
        /// <summary>
        /// Empty accessors drop subscriptions, so handlers attached here are never invoked.
        /// </summary>
        public event ProcessImageChangedEventHandler ProcessImageChanged { add { } remove { } }

        #endregion IProcessImage implementation
    }
}
