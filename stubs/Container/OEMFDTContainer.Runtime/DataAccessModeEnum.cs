// Stand-in for the container's data access mode: how a project file or record is opened.
namespace OEMFDTContainer.Runtime
{
    public enum DataAccessModeEnum
    {
        DataAccessModeNoAccess,
        DataAccessModeReadOnly,
        DataAccessModeReadWrite,
        DataAccessModeReadMultiple
    }
}
