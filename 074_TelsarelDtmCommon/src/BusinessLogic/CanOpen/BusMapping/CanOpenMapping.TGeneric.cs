namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.BusMapping
{
    /// <summary>
    /// Represents the Parameter to device direction Mapping.
    /// </summary>
    public class CanOpenMapping<T> : CanOpenMapping
    {
        #region Properties

        /// <summary>
        /// Gets or sets the convert to target type.
        /// </summary>
        public ConvertToTargetType<T> ConvertToTargetType { get; set; }

        /// <summary>
        /// Gets or sets the convert from target type.
        /// </summary>
        public ConvertFromTargetType<T> ConvertFromTargetType { get; set; }

        #endregion Properties
    }
}
