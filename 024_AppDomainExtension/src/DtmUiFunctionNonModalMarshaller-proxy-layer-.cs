/*
 * Remoteable events of the non-modal UI function marshaller. The first added handler subscribes
 * this marshaller's Raise method to the matching real event. The removal that leaves the delegate
 * null unsubscribes it. Through these accessors, the real object holds one subscription per event
 * exactly while the remoteable delegate is non-null.
 */
using Cynorix.Dtm.Ui;

namespace AppDomainExtension
{
    internal partial class DtmUiFunctionNonModalMarshaller
    {
        public event DataSourceChangedHandlerRemoteable DataSourceChanged
        {
            add
            {
                // The null test runs before the combine. Testing after it would never see null,
                // and the real event would never be hooked.
                if (this._dataSourceChangedHandlerRemoteable == null)
                {
                    ((IDtmUiFunctionNonModal)this.RealObject).DataSourceChanged += new DataSourceChangedHandler(this.RaiseDataSourceChanged);
                }
                _dataSourceChangedHandlerRemoteable += value;
            }
            remove
            {
                // Unsubscribing with a newly built delegate works because delegates compare by
                // target and method, so it equals the one added on the first subscribe.
                _dataSourceChangedHandlerRemoteable -= value;
                // Reached only when the last handler is gone. For example, after two adds and two
                // removes, the first remove leaves one handler and keeps the real subscription,
                // and the second drops it.
                if (this._dataSourceChangedHandlerRemoteable == null)
                {
                    ((IDtmUiFunctionNonModal)this.RealObject).DataSourceChanged -= new DataSourceChangedHandler(this.RaiseDataSourceChanged);
                }
            }
        }
        public event ParametersSummaryStateChangedHandlerRemoteable ParametersSummaryStateChanged
        {
            add
            {
                if (this._parametersSummaryStateChangedHandlerRemoteable == null)
                {
                    ((IDtmUiFunctionNonModal)this.RealObject).ParametersSummaryStateChanged += new ParametersSummaryStateChangedHandler(this.RaiseParametersSummaryStateChanged);
                }
                _parametersSummaryStateChangedHandlerRemoteable += value;
            }
            remove
            {
                _parametersSummaryStateChangedHandlerRemoteable -= value;
                if (this._parametersSummaryStateChangedHandlerRemoteable == null)
                {
                    ((IDtmUiFunctionNonModal)this.RealObject).ParametersSummaryStateChanged -= new ParametersSummaryStateChangedHandler(this.RaiseParametersSummaryStateChanged);
                }
            }
        }
        public event ServiceModeActiveChangedHandlerRemoteable ServiceModeActiveChanged
        {
            add
            {
                if (this._serviceModeActiveChangedHandlerRemoteable == null)
                {
                    ((IDtmUiFunctionNonModal)this.RealObject).ServiceModeActiveChanged += new ServiceModeActiveChangedHandler(this.RaiseServiceModeActiveChanged);
                }
                _serviceModeActiveChangedHandlerRemoteable += value;
            }
            remove
            {
                _serviceModeActiveChangedHandlerRemoteable -= value;
                if (this._serviceModeActiveChangedHandlerRemoteable == null)
                {
                    ((IDtmUiFunctionNonModal)this.RealObject).ServiceModeActiveChanged -= new ServiceModeActiveChangedHandler(this.RaiseServiceModeActiveChanged);
                }
            }
        }

    }
}
