// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm
{
    /// <summary>Hardware information a DTM reads from its device.</summary>
    public interface IHardwareInformation
    {
    }
}
