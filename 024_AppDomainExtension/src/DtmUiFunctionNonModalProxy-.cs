/*
 * Declares the non-modal UI function proxy and its three local event delegates, each null while no
 * caller has subscribed.
 */
using Cynorix.Dtm.Ui;

namespace AppDomainExtension
{
    internal partial class DtmUiFunctionNonModalProxy : DtmUiControlFunctionProxy, IDtmUiFunctionNonModal
    {
        private DataSourceChangedHandler _dataSourceChangedHandler;
        private ParametersSummaryStateChangedHandler _parametersSummaryStateChangedHandler;
        private ServiceModeActiveChangedHandler _serviceModeActiveChangedHandler;
    }
}
