/*
 * Declares a data store contract with synchronous Connect and Disconnect, plus asynchronous read
 * and write pairs for parameter values, dataset state, network information and the child DTM list.
 */
namespace Telsarel.Core.Interfaces
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;
	using Fdt;
	using Cynorix.Dtm;
	using Cynorix.Dtm.Network;
	using Telsarel.Core.DataAccess.Interfaces;

	public interface ICoreDataSource
	{
		bool Connect();
		bool Disconnect();

		/// <summary>
		/// Read results come back as string key and value pairs rather than typed values.
		/// </summary>
		Task<Dictionary<string, string>> ReadData(ICoreParameterDataIdValue data);
		Task<bool> WriteData(ICoreParameterDataIdValue data);
		Task<bool> ReadDataSetState();
		Task<bool> WriteInstanceDatasetState();
		Task<Tuple<FdtList<BusCategory>, IDictionary<Guid, AddressInfo>>> ReadNetworkDataInfo();
		Task<bool> WriteNetworkDataInfo();
		Task<List<CoreChildDtmInfo>> ReadChildDtmListInfo();
		Task<bool> WriteChildDtmListInfo();
	}
}
