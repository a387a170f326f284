// Stands in for the container's DataAccessModeEnum: whether a project or catalogue is opened for reading only.
namespace OEMFDTContainer.Runtime
{
    public enum DataAccessModeEnum
    {
        dataModeReadOnly,
        dataModeReadWrite,
        DataAccessModeNoAccess,
        DataAccessModeReadOnly,
        DataAccessModeReadWrite,
        DataAccessModeReadMultiple
    }
}
