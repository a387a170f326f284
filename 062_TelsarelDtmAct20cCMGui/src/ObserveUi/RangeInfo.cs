/*
 * Describes one scale as a start, an end, and the counts of major and minor intervals. The setters
 * are private, so the values are fixed once constructed.
 */
namespace Telsarel.Dtm.Act20cCM.Gui.ObserveUi
{
   using System;

   public class RangeInfo
   {
      public double RangeStart { get; private set; }

      public double RangeEnd { get; private set; }

      public Int32 MajorIntervals { get; private set; }

      public Int32 MinorIntervals { get; private set; }

      /// <summary>
      /// The values are stored as given without checks, so a start above the end or a zero interval
      /// count is accepted.
      /// </summary>
      public RangeInfo(double rangeStart, double rangeEnd, Int32 majorIntervals, Int32 minorIntervals)
      {
         this.RangeStart = rangeStart;
         this.RangeEnd = rangeEnd;
         this.MajorIntervals = majorIntervals;
         this.MinorIntervals = minorIntervals;
      }
   }
}
