namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    /// This delegate is used to denote the method of converting register data to a value.
    /// </summary>
    /// <typeparam name="T">The type of the converted value.</typeparam>
    /// <param name="rawData">The raw register data which will be converted.</param>
    /// <param name="bitPosition">The bit position of the data.</param>
    /// <param name="bitLength">The bit length of the data.</param>
    /// <returns>The converted value.</returns>
    public delegate T ConvertTo<out T>(ushort[] rawData, int bitPosition, int bitLength);
}
