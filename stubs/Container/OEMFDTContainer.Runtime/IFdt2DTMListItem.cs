// Stands in for the container's IFdt2DTMListItem: an FDT 2 DTM instance, started asynchronously.
namespace OEMFDTContainer.Runtime
{
    public interface IFdt2DTMListItem : IDTMListItem
    {
        void WaitForRunningState();
    }
}
