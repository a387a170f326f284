/*
 * Marshaller side of the non-modal UI function. RealObject is cast to IDtmUiFunctionNonModal in
 * every member, and the cast holds for instances built by the constructor here, which takes that
 * interface. Getters wrap state values in carriers and action sets in new marshallers. The private
 * Raise methods turn events from the real object into calls on the stored remoteable delegates.
 */
using AppDomainExtension.Carriers.Parameter;
using Cynorix.Dtm.Ui;

namespace AppDomainExtension
{
    internal partial class DtmUiFunctionNonModalMarshaller
    {
        internal DtmUiFunctionNonModalMarshaller(Cynorix.Dtm.Ui.IDtmUiFunctionNonModal realObject)
            : base(realObject)
        {
        }

        public ParameterCarrier<UiOperationMode> OperationMode
        {
            get { return ParameterCarrierFactory.Create<UiOperationMode>(((IDtmUiFunctionNonModal)this.RealObject).OperationMode); }
        }
        public ParameterCarrier<ParametersSummaryState> CurrentParameterSummaryState
        {
            get { return ParameterCarrierFactory.Create<ParametersSummaryState>(((IDtmUiFunctionNonModal)this.RealObject).CurrentParameterSummaryState); }
        }
        public ParameterCarrier<DataSource> CurrentDataSource
        {
            get { return ParameterCarrierFactory.Create<DataSource>(((IDtmUiFunctionNonModal)this.RealObject).CurrentDataSource); }
        }
        public IApplicationSpecificActionsRemoteable CustomActions 
		{ 
			// CustomActions is read twice: a null gives null, and otherwise each read builds a new
			// ApplicationSpecificActionsMarshaller.
			get { return null == ((IDtmUiFunctionNonModal)this.RealObject).CustomActions? null : new ApplicationSpecificActionsMarshaller(((IDtmUiFunctionNonModal)this.RealObject).CustomActions); }
		}
        public IStandardActionsRemoteable StandardActions 
		{ 
			get { return null == ((IDtmUiFunctionNonModal)this.RealObject).StandardActions? null : new StandardActionsMarshaller(((IDtmUiFunctionNonModal)this.RealObject).StandardActions); }
		}

        /// <summary>
        /// Hooked to the real DataSourceChanged only while a remoteable handler exists. The null
        /// check still guards the call, and the new value is wrapped in a carrier before every
        /// remoteable subscriber is invoked.
        /// </summary>
        private void RaiseDataSourceChanged(DataSource newDataSource)
        {
            if (_dataSourceChangedHandlerRemoteable != null)
            {
                _dataSourceChangedHandlerRemoteable(ParameterCarrierFactory.Create<DataSource>(newDataSource));
            }
        }
        private void RaiseParametersSummaryStateChanged(ParametersSummaryState newSummaryState)
        {
            if (_parametersSummaryStateChangedHandlerRemoteable != null)
            {
                _parametersSummaryStateChangedHandlerRemoteable(ParameterCarrierFactory.Create<ParametersSummaryState>(newSummaryState));
            }
        }
        /// <summary>
        /// Each argument gets its own carrier, in the same order as the real event's parameters.
        /// </summary>
        private void RaiseServiceModeActiveChanged(bool serviceModeIsActive, string descriptor)
        {
            if (_serviceModeActiveChangedHandlerRemoteable != null)
            {
                _serviceModeActiveChangedHandlerRemoteable(ParameterCarrierFactory.Create<bool>(serviceModeIsActive), ParameterCarrierFactory.Create<string>(descriptor));
            }
        }
    }
}
