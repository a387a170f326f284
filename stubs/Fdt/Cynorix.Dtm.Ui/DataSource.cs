// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.Ui
{
    /// <summary>Where a user interface page takes its data from.</summary>
    public enum DataSource
    {
        Offline,
        Online,
        Device,
        Comparison,
        DtmMemory,
        LastParametersFromDtm,
        LastParametersOnDevice,
        PreferOnline
    }
}
