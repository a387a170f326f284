// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): state of a parameter, page or view. Ordered by weight, so the
// highest state of a set is the one to show; names of one meaning share a value.
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public enum ParameterState
    {
        Neutral = 0,
        Normal = Neutral,
        Ok = Neutral,
        IsOK = Neutral,
        Valid = Neutral,
        Available = Neutral,
        Loaded = Neutral,
        DataAccepted = Neutral,
        Ignored = Neutral,
        Hidden = Neutral,

        Cleared = 5,

        DynamicValue = 10,
        Updating = DynamicValue,
        Loading = 11,
        Saving = 12,
        Download = 13,

        /// <summary>A control is being edited; the value is not taken yet.</summary>
        Edited = 20,

        ValueIsChangedByUser = 21,
        Modified = ValueIsChangedByUser,
        Changed = ValueIsChangedByUser,
        Dirty = ValueIsChangedByUser,

        InsecureValue = 30,
        NotAvailable = InsecureValue,
        ActionRequired = InsecureValue,

        InvalidValue = 40,
        Invalid = InvalidValue,
        Error = InvalidValue,
        DataError = InvalidValue,

        /// <summary>A page could not load its data; its controls are not available.</summary>
        LoadError = 41
    }
}
