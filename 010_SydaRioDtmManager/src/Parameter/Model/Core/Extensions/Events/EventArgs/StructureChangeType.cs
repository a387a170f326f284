namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events.EventArgs
{
    /// <summary>
    /// Specifies the type of structure change that has occurred to cause this event
    /// </summary>
    public enum StructureChangeType
    {
        /// <summary>
        /// Node and value changes are reported separately, with Clear for the whole model.
        /// </summary>
        InsertNode,
        RemoveNode,
        AddValue,
        RemoveValue,
        Clear,
    }
}
