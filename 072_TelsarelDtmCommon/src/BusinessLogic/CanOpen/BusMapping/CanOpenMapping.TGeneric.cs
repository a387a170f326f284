namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.BusMapping
{
    /// <summary>
    /// Represents a typed mapping between CANopen data and the parameters.
    /// </summary>
    /// <typeparam name="T">The type of the parameter value.</typeparam>
    public class CanOpenMapping<T> : CanOpenMapping
    {
        /// <summary>
        /// Gets or sets the method converting the raw data to the target type.
        /// </summary>
        public ConvertToTargetType<T> ConvertToTargetType { get; set; }

        /// <summary>
        /// Gets or sets the method converting the target type to raw data.
        /// </summary>
        public ConvertFromTargetType<T> ConvertFromTargetType { get; set; }
    }
}
