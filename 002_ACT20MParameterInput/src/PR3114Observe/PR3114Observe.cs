/*
 * Holds a view model whose single Update property stores an UpdateReason and hands each new value
 * to the base class's SetProperty along with the constant name from PropertyNames. Also declares
 * an XML entity class that adds nothing to GenericViewInfo.
 */
using System.Windows.Forms;
using ACT20MParameterInput.DtmIntegration.Mapping;
using ACT20MParameterInput.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace ACT20MParameterInput.PR3114Observe
{
    public class PR3114ObserveViewModel : MyApplicationViewViewModel
    {
        private UpdateReason _update;

        public UpdateReason Update
        {
            get { return _update; }
            set { SetProperty(ref _update, value, PropertyNames.Update); }
        }

        public PR3114ObserveViewModel()
        {
        }

        public enum UpdateReason
        {
            UpdateInput,
            UpdateOutput,
            UpdateAll,
            Done
        }

        /// <summary>
        /// Holds the property name as a compile-time constant, the same string passed to
        /// SetProperty in the Update setter.
        /// </summary>
        public static class PropertyNames
        {
            public const string Update = "Update";
        }
    }

    public class PR3114ObserveXmlEntity : GenericViewInfo
    {
    }
}
