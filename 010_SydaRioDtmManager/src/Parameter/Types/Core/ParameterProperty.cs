namespace SydaRio.DtmManager.Parameter.Types.Core
{
    /// <summary>
    /// Property ids under the names the UI mapping reads them by. Those a parameter template adds
    /// have the values of <see cref="PropertyIds"/>; the rest are set by DTM-specific templates.
    /// </summary>
    public static class ParameterProperty
    {
        public const ushort Enabled = PropertyIds.IsEditable;

        public const ushort Writeable = PropertyIds.IsWriteable;

        public const ushort Visible = PropertyIds.Visible;

        public const ushort Unit = PropertyIds.Unit;

        public const ushort Valid = PropertyIds.IsValid;

        public const ushort ValidationErrorMessage = PropertyIds.ValidationError;

        public const ushort Label = PropertyIds.Label;

        public const ushort Description = PropertyIds.Description;

        public const ushort DisplayFormat = PropertyIds.DisplayFormat;

        public const ushort EditFormat = PropertyIds.EditFormat;

        public const ushort Value = PropertyIds.Value;

        public const ushort DistinctValues = PropertyIds.DistinctValues;

        public const ushort EnumerationValues = PropertyIds.Entries;

        public const ushort NotAvailable = 28;

        public const ushort InRefreshState = 29;

        public const ushort SemanticErrorMessage = 30;

        /// <summary>
        /// Flag a dependency resets after it updated a parameter; only parameters whose template
        /// declares it carry it (HasProperty guards each write).
        /// </summary>
        public const ushort UpdateComplete = 31;

        /// <summary>
        /// Highlight flag a dependency resets after it changed a parameter's visibility; only
        /// parameters whose template declares it carry it (HasProperty guards each write).
        /// </summary>
        public const ushort Foreground = 35;
    }
}
