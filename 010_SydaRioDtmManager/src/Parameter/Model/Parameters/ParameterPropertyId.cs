using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Model.Parameters
{
    /// <summary>
    /// Parameter property ids under the names dependency rules and their actions use; the standard
    /// ones have the values of <see cref="PropertyIds"/>.
    /// </summary>
    public static class ParameterPropertyId
    {
        public const ushort Label = PropertyIds.Label;
        public const ushort Unit = PropertyIds.Unit;
        public const ushort DisplayUnit = PropertyIds.Unit;
        public const ushort DisplayFormat = PropertyIds.DisplayFormat;
        public const ushort MaximumLength = PropertyIds.MaximumLength;
        public const ushort Value = PropertyIds.Value;
        public const ushort MaximumValue = PropertyIds.MaximumValue;
        public const ushort MinimumValue = PropertyIds.MinimumValue;
        public const ushort DefaultValue = PropertyIds.DefaultValue;
        public const ushort Visible = PropertyIds.Visible;

        /// <summary>
        /// The visibility a dependency rule takes part in.
        /// </summary>
        public const ushort VisibilityParticipant0 = PropertyIds.Visible;

        /// <summary>
        /// Editability in offline mode only; a parameter has it only where its template adds it.
        /// </summary>
        public const ushort OfflineEditable = 0x100;

        /// <summary>
        /// The mark of a value the user changed; a parameter has it only where its template adds it.
        /// </summary>
        public const ushort IsModified = 0x101;
    }
}
