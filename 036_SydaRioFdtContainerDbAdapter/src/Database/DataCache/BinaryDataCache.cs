/*
 * Groups binary rows by Id when it is constructed, with one builder per Id. Each value is
 * assembled only when it is first looked up through the indexer, and the builder's cache serves it
 * after that.
 */
using System;
using System.Collections.Generic;

namespace SydaRio.FdtContainer.DbAdapter.Database.DataCache
{
  internal class BinaryDataCache
  {
    private readonly Dictionary<Guid, BinaryDataBuilder> _datas;

    public BinaryDataCache(IEnumerable<BinaryData> data)
    {
      _datas = new Dictionary<Guid, BinaryDataBuilder>();
      LoadDatas(data);
    }

    public byte[] this[Guid id]
    {
      get
      {
        BinaryDataBuilder builder;

        // An Id that had no rows gives null rather than throwing.
        if (_datas.TryGetValue(id, out builder))
        {
          return builder.Value;
        }

        return null;
      }
    }

    private void LoadDatas(IEnumerable<BinaryData> data)
    {
      foreach (var row in data)
      {
        var id = row.Id;
        BinaryDataBuilder builder;

        if (!_datas.TryGetValue(id, out builder))
        {
          builder = new BinaryDataBuilder();
          _datas.Add(id, builder);
        }

        builder.Register(row);
      }
    }
  }
}
