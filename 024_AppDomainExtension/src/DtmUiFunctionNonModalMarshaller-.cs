/*
 * Declares the non-modal UI function marshaller and holds one remoteable delegate per forwarded
 * event, each null until a subscriber is added.
 */
using Cynorix.Dtm.Ui;

namespace AppDomainExtension
{
    internal partial class DtmUiFunctionNonModalMarshaller : DtmUiControlFunctionMarshaller, IDtmUiFunctionNonModalRemoteable
    {        
        private DataSourceChangedHandlerRemoteable _dataSourceChangedHandlerRemoteable;
        private ParametersSummaryStateChangedHandlerRemoteable _parametersSummaryStateChangedHandlerRemoteable;
        private ServiceModeActiveChangedHandlerRemoteable _serviceModeActiveChangedHandlerRemoteable;
    }
}
