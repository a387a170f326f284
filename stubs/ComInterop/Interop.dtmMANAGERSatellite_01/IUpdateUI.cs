// Stands in for the COM interface Interop.dtmMANAGERSatellite_01.IUpdateUI (the DTM tells a registered user interface to refresh).
namespace Interop.dtmMANAGERSatellite_01
{
    public interface IUpdateUI
    {
        void UpdateUI(int reason, object details);
    }
}
