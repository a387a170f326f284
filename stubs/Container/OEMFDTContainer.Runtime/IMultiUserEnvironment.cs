// Stands in for the container's IMultiUserEnvironment: asks the user when a DTM's data changed elsewhere.
namespace OEMFDTContainer.Runtime
{
    public interface IMultiUserEnvironment
    {
        bool DTMDataSynchronizationFailed(string dtmID);
    }
}
