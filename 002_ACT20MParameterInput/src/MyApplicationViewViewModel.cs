/*
 * Application view model that also carries a MyDtmController, stored in a field and exposed
 * through an internal read-write property.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace ACT20MParameterInput
{
    public class MyApplicationViewViewModel : ApplicationViewViewModel
    {
        private MyDtmController _DtmController; // Hold a reference to the DtmController

        internal MyDtmController myDtmController
        {
            get { return _DtmController; }
            set { _DtmController = value; }
        }
    }
}
