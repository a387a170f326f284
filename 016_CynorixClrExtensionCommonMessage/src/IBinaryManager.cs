namespace Cynorix.ClrExtension.Common.Messages
{
    /// <summary>
    /// Provides methods to store and load binary data.
    /// </summary>
    public interface IBinaryManager
    {
        /// <summary>
        /// Saves the binary data.
        /// </summary>
        /// <param name="data">The binary data to be saved.</param>
        /// <returns>An identifier with which the data can be retrieved again.</returns>
        int SaveBinary(byte[] data);

        /// <summary>
        /// Returns the data for the given identifier.
        /// </summary>
        /// <param name="index">
        /// The identifier under which the data was originally saved.
        /// </param>
        /// <returns>The binary data.</returns>
        byte[] LoadBinary(int index);
    }
}
