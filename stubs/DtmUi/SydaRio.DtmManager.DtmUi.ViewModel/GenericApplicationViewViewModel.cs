// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): a view built from layout XML.
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class GenericApplicationViewViewModel : ApplicationViewViewModel
    {
        public bool AutoSizeLabels { get; set; }

        public LayoutManager LayoutManager { get; set; }

        public bool VerticalDivider { get; set; }
    }
}
