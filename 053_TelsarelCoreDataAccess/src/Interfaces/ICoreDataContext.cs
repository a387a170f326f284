using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.Interfaces
{
    /// <summary>
    ///     Defines methods for reading / writing data from communication component.
    /// </summary>
    public interface ICoreDataContext
    {
        /// <summary>
        ///     Reads the data from DTM DataLayer  using specified DataCategory.
        /// </summary>
        object ReadData(Filter dataSetFilter, ICoreData data);

        /// <summary>
        ///     Writes the data to DTM DataLayer using specified DataCategory.
        /// </summary>
        bool WriteData(Filter dataSetFilter, ICoreData data);
    }
}
