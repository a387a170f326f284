/*
 * Proxy side of the non-modal UI function. The marshaller is cast to
 * IDtmUiFunctionNonModalRemoteable, which the constructor's parameter type guarantees for
 * instances built here. State getters unwrap carriers with SafeGet, and action getters wrap
 * non-null remoteables in new proxies. The Raise methods receive carrier arguments from the
 * marshaller's events, unwrap them and call the local handlers.
 */
using AppDomainExtension.Carriers.Parameter;
using Cynorix.Dtm.Ui;
using Fdt;

namespace AppDomainExtension
{
    internal partial class DtmUiFunctionNonModalProxy
    {
        internal DtmUiFunctionNonModalProxy(IDtmUiFunctionNonModalRemoteable marshaller) : base(marshaller)
        {
        }

        public UiOperationMode OperationMode
        {
            get { return this.SafeGet<UiOperationMode>(((IDtmUiFunctionNonModalRemoteable)this.Marshaller).OperationMode); }
        }

        public ParametersSummaryState CurrentParameterSummaryState
        {
            get { return this.SafeGet<ParametersSummaryState>(((IDtmUiFunctionNonModalRemoteable)this.Marshaller).CurrentParameterSummaryState); }
        }

        public DataSource CurrentDataSource
        {
            get { return this.SafeGet<DataSource>(((IDtmUiFunctionNonModalRemoteable)this.Marshaller).CurrentDataSource); }
        }

        public IApplicationSpecificActions CustomActions 
		{ 
			// The remoteable is read once into a local, so the null test and the new proxy see the
			// same object; a null yields null.
			get { var marshaller = ((IDtmUiFunctionNonModalRemoteable)this.Marshaller).CustomActions; return null != marshaller ? new ApplicationSpecificActionsProxy(marshaller) : null; } 
		}
        public IStandardActions StandardActions 
		{
            get { var marshaller = ((IDtmUiFunctionNonModalRemoteable)this.Marshaller).StandardActions; return null != marshaller ? new StandardActionsProxy(marshaller) : null; } 
		}

        private void RaiseDataSourceChanged(ParameterCarrier<DataSource> newDataSource)
        {
            if (null != _dataSourceChangedHandler)
            {
                _dataSourceChangedHandler(this.SafeGet<DataSource>(newDataSource));
            }
        }
        private void RaiseParametersSummaryStateChanged(ParameterCarrier<ParametersSummaryState> newSummaryState)
        {
            if (null != _parametersSummaryStateChangedHandler)
            {
                _parametersSummaryStateChangedHandler(this.SafeGet<ParametersSummaryState>(newSummaryState));
            }
        }
        /// <summary>
        /// Each carrier is unwrapped separately before the local handler runs, so it gets plain
        /// values in the marshaller's argument order.
        /// </summary>
        private void RaiseServiceModeActiveChanged(ParameterCarrier<bool> serviceModeIsActive, ParameterCarrier<string> descriptor)
        {
            if (null != _serviceModeActiveChangedHandler)
            {
                _serviceModeActiveChangedHandler(this.SafeGet<bool>(serviceModeIsActive), this.SafeGet<string>(descriptor));
            }
        }
    }
}
