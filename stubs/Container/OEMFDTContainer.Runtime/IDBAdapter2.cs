// Stands in for the container's IDBAdapter2: the project database an environment hands on (none of its members is called here).
namespace OEMFDTContainer.Runtime
{
    public interface IDBAdapter2
    {
    }
}
