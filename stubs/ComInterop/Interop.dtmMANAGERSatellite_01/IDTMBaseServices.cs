// Stands in for the COM interface Interop.dtmMANAGERSatellite_01.IDTMBaseServices (the base services a DTM offers its own user interfaces; the item and info members come with IDtm).
namespace Interop.dtmMANAGERSatellite_01
{
    public interface IDTMBaseServices : Jigfdt.Fdt100.IDtm
    {
        /// <summary>Registers a user interface; true when the caller now holds the lock on the data set.</summary>
        bool RegisterActiveXControl(string progId, string invokeId, object control, bool lockDataSet);

        void UnregisterActiveXControl(string invokeId, bool unlockDataSet);

        void CloseRequest(string invokeId);
    }
}
