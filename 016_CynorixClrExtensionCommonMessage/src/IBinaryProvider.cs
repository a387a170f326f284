namespace Cynorix.ClrExtension.Common.Messages
{
    /// <summary>
    /// Provides methods to save and load large binary data on both sides of the remoting connection.
    /// </summary>
    public interface IBinaryProvider
    {
        /// <summary>
        /// Saves the binary data into the binary manager.
        /// </summary>
        /// <param name="manager">The binary manager.</param>
        void SaveBinary(IBinaryManager manager);

        /// <summary>
        /// Loads the binary data from the binary manager.
        /// </summary>
        /// <param name="manager">The binary manager.</param>
        void LoadBinary(IBinaryManager manager);
    }
}
