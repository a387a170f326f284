/*
 * Groups XML text rows by Id when it is constructed, one builder per Id. The indexer returns the
 * joined string for an Id, built on first access, or null if the Id had no rows.
 */
using System;
using System.Collections.Generic;

namespace SydaRio.FdtContainer.DbAdapter.Database.DataCache
{
  internal class XmlDataCache
  {
    private readonly Dictionary<Guid, XmlDataBuilder> _datas;

    public XmlDataCache(IEnumerable<XmlData> data)
    {
      _datas = new Dictionary<Guid, XmlDataBuilder>();
      LoadDatas(data);
    }

    public string this[Guid id]
    {
      get
      {
        XmlDataBuilder builder;

        if (_datas.TryGetValue(id, out builder))
        {
          return builder.Value;
        }

        return null;
      }
    }

    private void LoadDatas(IEnumerable<XmlData> data)
    {
      foreach (var row in data)
      {
        var id = row.Id;
        XmlDataBuilder builder;

        // Rows with the same Id may arrive in any order, because the shared builder sorts them by
        // Index.
        if (!_datas.TryGetValue(id, out builder))
        {
          builder = new XmlDataBuilder();
          _datas.Add(id, builder);
        }

        builder.Register(row);
      }
    }
  }
}
