// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): state of a parameter, page or view. Ordered by weight, so the
// highest state of a set is the one to show.
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public enum ParameterState
    {
        Neutral = 0,

        Cleared = 5,

        DynamicValue = 10,
        Loading = 11,
        Saving = 12,
        Download = 13,

        /// <summary>A control is being edited; the value is not taken yet.</summary>
        Edited = 20,

        ValueIsChangedByUser = 21,

        InsecureValue = 30,

        InvalidValue = 40,

        /// <summary>A page could not load its data; its controls are not available.</summary>
        LoadError = 41
    }
}
