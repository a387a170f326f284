/*
 * Contracts that gauge views bind to: a plain needle gauge, and a gauge that also draws coloured
 * bands and markers. Both raise change notifications so the view redraws when a value is updated.
 */
using System.ComponentModel;
using Telsarel.Dtm.Common.Gui.Controls.Gauge;

namespace Telsarel.Dtm.Act20cCM.Gui.ObserveUi
{
   internal interface IGaugeVm : INotifyPropertyChanged
   {
      GaugeSettings GaugeSettings { get; }
      double CurrentValue { get; }
      /// <summary>
      /// False hides the needle, for example when the reading is out of range.
      /// </summary>
      bool NeedleIsVisible { get; }
   }

   internal interface IRangeGaugeVm : INotifyPropertyChanged
   {
      GaugeSettings GaugeSettings { get; }
      double CurrentValue { get; }
      QualitativeRanges QualitativeRanges { get; }
      QualitativeMarkers QualitativeMarkers { get; }
      bool NeedleIsVisible { get; }
   }
}
