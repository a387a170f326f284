// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm
{
    /// <summary>Notifications a parent DTM receives about its child DTMs.</summary>
    public interface IChildDtmEvents
    {
    }
}
