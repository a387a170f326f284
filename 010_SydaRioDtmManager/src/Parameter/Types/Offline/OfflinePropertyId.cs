using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
    /// <summary>
    /// Ids of the properties every offline parameter holds (the values of PropertyIds).
    /// </summary>
    public enum OfflinePropertyId : ushort
    {
        /// <summary>
        /// Each member takes the number of the matching PropertyIds constant, so casting between
        /// the two keeps the meaning. Every constant used here must fit in a ushort.
        /// </summary>
        IsEditable = PropertyIds.IsEditable,
        Label = PropertyIds.Label,
        Unit = PropertyIds.Unit,
        DisplayFormat = PropertyIds.DisplayFormat,
        EditFormat = PropertyIds.EditFormat,
        Description = PropertyIds.Description,
        Visible = PropertyIds.Visible,
        IsValid = PropertyIds.IsValid,
        ValidationError = PropertyIds.ValidationError,
        MinimumLength = PropertyIds.MinimumLength,
        MaximumLength = PropertyIds.MaximumLength,
        Value = PropertyIds.Value,
        DefaultValue = PropertyIds.DefaultValue,
        MinimumValue = PropertyIds.MinimumValue,
        MaximumValue = PropertyIds.MaximumValue,
        DistinctValues = PropertyIds.DistinctValues
    }
}
