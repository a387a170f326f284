namespace Telsarel.Core.DataAccess.Interfaces
{
    using Shared;

    /// <summary>
    /// Wrapper interface for a data backend.
    /// </summary>
    public interface ICoreDataContext
    {
        /// <summary>
        /// Reads data from the given data source.
        /// </summary>
        /// <returns>Data object, if no data could be been read null returned.</returns>
        object ReadData(DataSource source, ICoreData data);

        /// <summary>
        /// Writes data to the dataobject.
        /// </summary>
        bool WriteData(DataSource source, ICoreData data);
    }
}
