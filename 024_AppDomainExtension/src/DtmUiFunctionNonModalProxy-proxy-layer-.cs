/*
 * Caller-facing events of the non-modal UI function proxy. Each keeps a local multicast delegate
 * and holds one subscription to the matching marshaller event exactly while that delegate is
 * non-null: the first add subscribes the Raise method, and the removal that empties the delegate
 * unsubscribes it. The marshaller hooks the real object only while it has handlers. With this
 * proxy as its only subscriber, the chain down to the real object exists only while some caller
 * listens.
 */
using AppDomainExtension.Carriers.Parameter;
using Cynorix.Dtm.Ui;

namespace AppDomainExtension
{
    internal partial class DtmUiFunctionNonModalProxy
    {
        public event DataSourceChangedHandler DataSourceChanged
        {
            add
            {
                // Tested before adding, so the marshaller subscription is made once rather than
                // once per handler.
                if (null == _dataSourceChangedHandler)
                {
                    ((IDtmUiFunctionNonModalRemoteable)this.Marshaller).DataSourceChanged += new DataSourceChangedHandlerRemoteable(this.RaiseDataSourceChanged);
                }
                _dataSourceChangedHandler += value;
            }
            remove
            {
                _dataSourceChangedHandler -= value;
                // The unsubscribe uses a fresh delegate, which equals the one added because
                // delegates compare by target and method.
                if (null == _dataSourceChangedHandler)
                {
                    ((IDtmUiFunctionNonModalRemoteable)this.Marshaller).DataSourceChanged -= new DataSourceChangedHandlerRemoteable(this.RaiseDataSourceChanged);
                }
            }
        }
        public event ParametersSummaryStateChangedHandler ParametersSummaryStateChanged
        {
            add
            {
                if (null == _parametersSummaryStateChangedHandler)
                {
                    ((IDtmUiFunctionNonModalRemoteable)this.Marshaller).ParametersSummaryStateChanged += new ParametersSummaryStateChangedHandlerRemoteable(this.RaiseParametersSummaryStateChanged);
                }
                _parametersSummaryStateChangedHandler += value;
            }
            remove
            {
                _parametersSummaryStateChangedHandler -= value;
                if (null == _parametersSummaryStateChangedHandler)
                {
                    ((IDtmUiFunctionNonModalRemoteable)this.Marshaller).ParametersSummaryStateChanged -= new ParametersSummaryStateChangedHandlerRemoteable(this.RaiseParametersSummaryStateChanged);
                }
            }
        }
        public event ServiceModeActiveChangedHandler ServiceModeActiveChanged
        {
            add
            {
                // A second handler only joins the local delegate. The marshaller still calls
                // RaiseServiceModeActiveChanged once per event, and that one call reaches both
                // handlers.
                if (null == _serviceModeActiveChangedHandler)
                {
                    ((IDtmUiFunctionNonModalRemoteable)this.Marshaller).ServiceModeActiveChanged += new ServiceModeActiveChangedHandlerRemoteable(this.RaiseServiceModeActiveChanged);
                }
                _serviceModeActiveChangedHandler += value;
            }
            remove
            {
                _serviceModeActiveChangedHandler -= value;
                if (null == _serviceModeActiveChangedHandler)
                {
                    ((IDtmUiFunctionNonModalRemoteable)this.Marshaller).ServiceModeActiveChanged -= new ServiceModeActiveChangedHandlerRemoteable(this.RaiseServiceModeActiveChanged);
                }
            }
        }
    }
}
