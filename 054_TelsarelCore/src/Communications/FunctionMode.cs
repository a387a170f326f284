namespace Telsarel.Core.Communications
{
    /// <summary>
    /// Describes the FunctionMode of the Gateway.
    /// </summary>
    public enum FunctionMode
    {
        /// <summary>
        /// The values 0 and 1 are fixed explicitly, so reordering the members does not change them.
        /// </summary>
        Read = 0,
        Write = 1
    }
}
