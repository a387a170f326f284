namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.BusMapping
{
    /// <summary>
    /// This delegate is used to denote the method of convert to target data type.
    /// </summary>
    /// <typeparam name="TOriginalType">The type of the original data.</typeparam>
    /// <param name="value">The value of the data.<see cref="TOriginalType"/></param>
    /// <param name="length">The length of the data.</param>
    /// <returns>The target data with the target type.</returns>
    public delegate byte[] ConvertFromTargetType<in TOriginalType>(TOriginalType value, uint length);
}
