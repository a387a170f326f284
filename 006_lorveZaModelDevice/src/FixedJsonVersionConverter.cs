using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace lorveZa.Model.Device
{
  /// <summary>
  /// Reads Version values written either as a string or as an object of components.
  /// </summary>
  public class FixedJsonVersionConverter : VersionConverter
  {
    public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
      JsonSerializer serializer)
    {
      // In some cases JSON contains Version fields serialized as object. In such cases we use
      // custom convertion, e.g.:
      // { Build: -1, MajorRevision: -1, MinorRevision: -1, Major: 0, Minor: 1, Revision: -1 }
      // Version from CLR requires *ALL* fields to have integer &gt;= 0.
      if (reader.TokenType == JsonToken.StartObject)
      {
        // A missing Major, Minor, Build or Revision key throws KeyNotFoundException; any -1
        // component becomes 0, so 0.1 with -1 elsewhere reads as 0.1.0.0.
        var versionUncorrected = serializer.Deserialize<Dictionary<string, int>>(reader);
        // Standard ctors cannot create object with some -1 and some fields &gt; 0.
        return new Version(Math.Max(versionUncorrected["Major"], 0),
          Math.Max(versionUncorrected["Minor"], 0), Math.Max(versionUncorrected["Build"], 0),
          Math.Max(versionUncorrected["Revision"], 0));
      }

      // Otherwise the standard converter will work fine.
      return base.ReadJson(reader, objectType, existingValue, serializer);
    }
  }
}
