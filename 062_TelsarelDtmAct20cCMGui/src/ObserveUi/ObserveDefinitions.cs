/*
 * Holds the fixed scale tables for the observe screen. Each table maps a small integer key to a
 * RangeInfo, which gives a start, an end, and counts of major and minor intervals.
 * GetRangeInfoLookup picks one of six private tables from a device-type Guid and the
 * arithmeticAverage flag. The public OutputRangeInfoLookup is a separate table that callers read
 * directly. Every table is static, so all callers share the same instances.
 */
namespace Telsarel.Dtm.Act20cCM.Gui.ObserveUi
{
   using System;
   using System.Collections.Generic;
   using Telsarel.Dtm.Act20cCM.Configuration;

   internal class ObserveDefinitions
   {
      public const double ExtensionWidthFactor = 0.19d;

      /// <summary>
      /// Keys 0 and 1 both span 0 to 5, and key 2 widens to 0 to 10. With 5 major intervals, key 2
      /// works out to 10 / 5 = 2 units per major interval.
      /// </summary>
      private static readonly IDictionary<Int32, RangeInfo> RangeInfoLookupCmt10Rms =
         new Dictionary<Int32, RangeInfo>
         {
            {0, new RangeInfo(0.0, 5.0, 5, 2)},
            {1, new RangeInfo(0.0, 5.0, 5, 2)},
            {2, new RangeInfo(0.0, 10.0, 5, 2)}
         };

      /// <summary>
      /// This table differs from the Cmt10 Rms table only at key 0, which spans 0 to 1 instead of 0
      /// to 5.
      /// </summary>
      private static readonly IDictionary<Int32, RangeInfo> RangeInfoLookupCml10Rms =
         new Dictionary<Int32, RangeInfo>
         {
            {0, new RangeInfo(0.0, 1.0, 5, 2)},
            {1, new RangeInfo(0.0, 5.0, 5, 2)},
            {2, new RangeInfo(0.0, 10.0, 5, 2)}
         };

      private static readonly IDictionary<Int32, RangeInfo> RangeInfoLookupCmt60Rms =
         new Dictionary<Int32, RangeInfo>
         {
            {0, new RangeInfo(0.0, 40.0, 4, 2)},
            {1, new RangeInfo(0.0, 50.0, 5, 2)},
            {2, new RangeInfo(0.0, 60.0, 6, 2)}
         };

      /// <summary>
      /// The Avg tables are symmetric around zero, because each range runs from minus the matching
      /// Rms end to that end.
      /// </summary>
      private static readonly IDictionary<Int32, RangeInfo> RangeInfoLookupCmt10Avg =
         new Dictionary<Int32, RangeInfo>
         {
            {0, new RangeInfo(-5.0, 5.0, 4, 5)},
            {1, new RangeInfo(-5.0, 5.0, 4, 5)},
            {2, new RangeInfo(-10.0, 10.0, 4, 5)}
         };

      private static readonly IDictionary<Int32, RangeInfo> RangeInfoLookupCml10Avg =
         new Dictionary<Int32, RangeInfo>
         {
            {0, new RangeInfo(-1.0, 1.0, 4, 5)},
            {1, new RangeInfo(-5.0, 5.0, 4, 5)},
            {2, new RangeInfo(-10.0, 10.0, 4, 5)}
         };

      /// <summary>
      /// Unlike the other Avg tables, the minor interval count varies by key here (2, 5, 3). For
      /// key 0 the range is 80 units over 4 major intervals, so 20 units per major interval.
      /// </summary>
      private static readonly IDictionary<Int32, RangeInfo> RangeInfoLookupCmt60Avg =
         new Dictionary<Int32, RangeInfo>
         {
            {0, new RangeInfo(-40.0, 40.0, 4, 2)},
            {1, new RangeInfo(-50.0, 50.0, 4, 5)},
            {2, new RangeInfo(-60.0, 60.0, 4, 3)},
         };

      /// <summary>
      /// Keys are listed out of order, but lookups go by key, so the order has no effect. Keys 0
      /// through 8 are all present. For example, key 7 spans 4 to 20 in 4 major intervals, which
      /// gives 4 units each.
      /// </summary>
      public static readonly IDictionary<Int32, RangeInfo> OutputRangeInfoLookup =
         new Dictionary<Int32, RangeInfo>
         {
            {6, new RangeInfo(0.0, 20.0, 5, 4)},
            {7, new RangeInfo(4.0, 20.0, 4, 4)},
            {8, new RangeInfo(-20.0, 20.0, 4, 5)},
            {0, new RangeInfo(0.0, 10.0, 5, 2)},
            {2, new RangeInfo(0.0, 5.0, 5, 2)},
            {3, new RangeInfo(1.0, 5.0, 4, 2)},
            {1, new RangeInfo(2.0, 10.0, 4, 2)},
            {5, new RangeInfo(-10.0, 10.0, 4, 5)},
            {4, new RangeInfo(-5.0, 5.0, 4, 5)}
         };

      /// <summary>
      /// Returns the shared static dictionary itself, not a copy, so any change a caller makes is
      /// seen by every later caller.
      /// </summary>
      public static IDictionary<Int32, RangeInfo> GetRangeInfoLookup(Guid deviceType, Boolean arithmeticAverage)
      {
         if (deviceType == Constants.Cmt10DeviceTypeId)
         {
            return arithmeticAverage ? RangeInfoLookupCmt10Avg : RangeInfoLookupCmt10Rms;
         }
         if (deviceType == Constants.Cml10DeviceTypeId)
         {
            return arithmeticAverage ? RangeInfoLookupCml10Avg : RangeInfoLookupCml10Rms;
         }
         if (deviceType == Constants.Cmt60DeviceTypeId)
         {
            return arithmeticAverage ? RangeInfoLookupCmt60Avg : RangeInfoLookupCmt60Rms;
         }

         // Any Guid other than the three checked above has no table and throws.
         throw new NotSupportedException("Unknown device type");
      }
   }
}
