/*
 * View model for one process data control, exposing a title, main and detail values, a trend chart
 * and a gauge. Update takes an IProcessDataUi, the parameter UI info, a timestamp, and flags for
 * resetting the trend and for an error condition.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.DtmUiMessages;
using Telsarel.Dtm.Common.Gui.Controls.Chart;
using Telsarel.Dtm.Common.Gui.Controls.Gauge;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    using System;

    public interface IProcessDataUiControlViewModel
    {
        string Title { get; }
        string MainValue { get; }
        string DetailValue { get; }

        TrendChartViewModel TrendChartViewModel { get; }
        IGaugeViewModel GaugeVm { get; }

        void Update(IProcessDataUi processData, Dictionary<string, ParameterUiInfo> parameterUiInfos, DateTime dateTime,
            bool resetTrend, bool errorCondition);
    }
}
