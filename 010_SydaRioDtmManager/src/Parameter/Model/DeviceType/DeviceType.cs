using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Model.DeviceType
{
    /// <summary>
    /// Names of a device type's parameter properties as the reports read them.
    /// </summary>
    public static class DeviceType
    {
        /// <summary>
        /// Property ids by report column; those a parameter template adds have the values of
        /// <see cref="PropertyIds"/>, the rest are set by DTM-specific templates.
        /// </summary>
        public static class Strings
        {
            public const ushort Property_Id = PropertyIds.Id;

            public const ushort Property_ShortId = PropertyIds.Label;

            public const ushort Property_Value = PropertyIds.Value;

            public const ushort Property_Description = PropertyIds.Description;

            public const ushort Property_MinValue = PropertyIds.MinimumValue;

            public const ushort Property_MaxValue = PropertyIds.MaximumValue;

            public const ushort Property_DisplayFormat = PropertyIds.DisplayFormat;

            public const ushort Property_EditFormat = PropertyIds.EditFormat;

            public const ushort Property_IsValid = PropertyIds.IsValid;

            public const ushort Property_MaxLength = PropertyIds.MaximumLength;

            public const ushort Property_MinLength = PropertyIds.MinimumLength;

            public const ushort Property_EnumerationSet = PropertyIds.Entries;

            public const ushort Property_IsReadOnly = 40;

            public const ushort Property_IsHidden = 41;

            public const ushort Property_IsFixed = 42;

            public const ushort Property_IsLocallyDisplayed = 43;

            public const ushort Property_IsRemotelyDisplayed = 44;

            public const ushort Property_ParameterIdentifier = 45;

            public const ushort Property_GroupId = 46;

            public const ushort Property_IsDownloadOnChangeHost = 47;

            public const ushort Property_ParameterType = 48;
        }
    }
}
