namespace Cynorix.ClrExtension
{
    /// <summary>
    /// Occurs when the host window requests to close the DTM user interface.
    /// </summary>
    /// <param name="hostWindowReference">Reference to the host window which requests to close the user interface.</param>
    public delegate void HostWindowCloseRequest(HostWindowReference hostWindowReference);
}
