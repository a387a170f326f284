// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): how a generic view places its controls.
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public enum LayoutManager
    {
        /// <summary>Controls stacked top to bottom, in columns by their Column.</summary>
        Column,
        /// <summary>Controls placed at their LocationX/LocationY.</summary>
        Absolute,
        /// <summary>Controls side by side; NewRow starts a new row.</summary>
        Flow
    }
}
