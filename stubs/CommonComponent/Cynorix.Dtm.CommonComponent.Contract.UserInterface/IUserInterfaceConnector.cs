// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Contract.UserInterface
{
    /// <summary>Takes the messages of a DTM's user interfaces.</summary>
    public interface IUserInterfaceConnector
    {
    }
}
