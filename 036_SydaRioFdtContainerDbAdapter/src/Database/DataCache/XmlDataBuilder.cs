/*
 * Rebuilds one string from pieces held in separate rows, joining them in ascending index order on
 * the first read of Value and keeping the result.
 */
using System.Collections.Generic;
using System.Linq;

namespace SydaRio.FdtContainer.DbAdapter.Database.DataCache
{
  internal class XmlDataBuilder
  {
    private SortedList<int, string> _clips;
    private bool _updated;
    private string _value;

    public XmlDataBuilder()
    {
      _clips = new SortedList<int, string>();
      _updated = false;
    }

    public string Value
    {
      get
      {
        if (!_updated)
        {
          UpdateValue();
          _updated = true;
        }

        return _value;
      }
    }

    public void Register(XmlData clip)
    {
      _clips.Add(clip.Index, clip.Data);
    }

    private void UpdateValue()
    {
      // With no pieces, string.Concat of an empty array gives an empty string. The piece list is
      // dropped here, so every Register call must come before the first read.
      _value = _clips.Count == 1
        ? _clips.Values[0]
        : string.Concat(_clips.Values.ToArray());

      _clips = null;
    }
  }
}
