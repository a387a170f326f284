// Stand-in for Cynorix.Communication.CommunicationErrors, a enum of the FDT 2 standard (only what the parts call).
namespace Cynorix.Communication
{
    public enum CommunicationErrors
    {
        Abort,
        Busy,
        Canceled,
        DtmSpecificError,
        InvalidRef,
        NoConnections,
        NoParallelServices,
        NoPendingRequests,
        Other,
        Timeout,
        IllegalRequest,
        UnknownError
    }
}
