// Stands in for the COM interface Interop.dtmMANAGERSatellite_01.IPrivateActiveXRegistration (a DTM's own registration of its user interfaces,
// preferred to IDTMBaseServices when releasing).
namespace Interop.dtmMANAGERSatellite_01
{
    public interface IPrivateActiveXRegistration
    {
        void UnregisterActiveXControl(string invokeId, bool unlockDataSet);
    }
}
