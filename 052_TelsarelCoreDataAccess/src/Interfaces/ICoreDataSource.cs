/*
 * Contract for a parameter source with synchronous connect and disconnect and asynchronous reads
 * and writes of parameter id/value sets and dataset state.
 */
namespace Telsarel.Core.DataAccess.Interfaces
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface ICoreDataSource
    {
        bool Connect();

        bool Disconnect();

        Task<Dictionary<string, string>> ReadData(ICoreParameterDataIdValue data);

        Task<bool> WriteData(ICoreParameterDataIdValue data);

        Task<bool> ReadDataSetState();

        Task<bool> WriteInstanceDatasetState();
    }
}
