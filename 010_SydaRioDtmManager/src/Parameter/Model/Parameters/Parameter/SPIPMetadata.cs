using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.Parameter
{
    /// <summary>
    /// The metadata a validation rule writes on a parameter.
    /// </summary>
    public static class SPIPMetadata
    {
        /// <summary>
        /// The property ids of that metadata.
        /// </summary>
        public enum SPIPParameterMetadataID : ushort
        {
            Valid = PropertyIds.IsValid,
            ValidationError = PropertyIds.ValidationError,
        }
    }
}
