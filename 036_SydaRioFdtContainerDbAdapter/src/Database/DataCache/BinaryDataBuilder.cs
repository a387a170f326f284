/*
 * Rebuilds one binary value from pieces stored as separate rows. The pieces are kept in a list
 * sorted by index, joined in ascending index order the first time Value is read, and the result is
 * cached after that.
 */
using System.Collections.Generic;

namespace SydaRio.FdtContainer.DbAdapter.Database.DataCache
{
  internal class BinaryDataBuilder
  {
    private SortedList<int, byte[]> _clips;
    private bool _updated;
    private byte[] _value;

    public BinaryDataBuilder()
    {
      _clips = new SortedList<int, byte[]>();
      _updated = false;
    }

    /// <summary>
    /// Every Register call must come before the first read, because building the value discards the
    /// piece list.
    /// </summary>
    public byte[] Value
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

    public void Register(BinaryData clip)
    {
      // SortedList.Add throws if two pieces share the same Index.
      _clips.Add(clip.Index, clip.Data.ToArray());
    }

    private static byte[] Merge(IList<byte[]> clips)
    {
      var clipCount = clips.Count;
      var length = 0;
      byte[] buffer;
      int destinationIndex;

      for (var i = 0; i < clipCount; i++)
      {
        var b = clips[i];
        length += b.Length;
      }

      // Zero pieces, or pieces that are all empty, give null.
      if (length == 0)
      {
        return null;
      }

      buffer = new byte[length];
      destinationIndex = 0;

      for (var i = 0; i < clipCount; i++)
      {
        var b = clips[i];
        b.CopyTo(buffer, destinationIndex);

        destinationIndex += b.Length;
      }

      return buffer;
    }

    private void UpdateValue()
    {
      // A single piece is returned unchanged. For example, pieces at indexes 2, 0 and 1 with 3, 5
      // and 4 bytes are joined in the order 0, 1, 2 into 12 bytes.
      _value = _clips.Count == 1
        ? _clips.Values[0]
        : Merge(_clips.Values);

      _clips = null;
    }
  }
}
