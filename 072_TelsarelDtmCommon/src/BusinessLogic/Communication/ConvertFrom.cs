namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    /// This delegate is used to denote the method of converting a value to register data.
    /// </summary>
    /// <typeparam name="T">The type of the value.</typeparam>
    /// <param name="value">The value to convert.</param>
    /// <param name="bitPosition">The bit position of the data.</param>
    /// <param name="bitLength">The bit length of the data.</param>
    /// <returns>The converted register data.</returns>
    public delegate ushort[] ConvertFrom<in T>(T value, int bitPosition, int bitLength);
}
