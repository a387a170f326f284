/*
 * Contract for loading data from the device and storing data to it.
 */
namespace Telsarel.Dtm.Common.BusinessLogic
{
    public interface ISyncService
    {
        void LoadDataFromDevice();

        void StoreDataToDevice();
    }
}
