namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.BusMapping
{
    /// <summary>
    /// This delegate is used to denote the method of convert a data.
    /// </summary>
    /// <typeparam name="TTargetType">The type of converted data.</typeparam>
    /// <param name="rawData">The raw data which will be converted.</param>
    public delegate TTargetType ConvertToTargetType<out TTargetType>(byte[] rawData);
}
