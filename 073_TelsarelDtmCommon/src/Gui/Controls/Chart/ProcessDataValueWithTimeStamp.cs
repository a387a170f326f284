/*
 * One timestamped reading for the trend chart. A null Value and Unit stand for an error sample.
 */
namespace Telsarel.Dtm.Common.Gui.Controls.Chart
{
    using System;

    using FDT.Datatypes.Modbus;

    public class ProcessDataValueWithTimeStamp
    {
        public float? Value { get; set; }

        public DateTime DateTime { get; set; }

        public string Unit { get; set; }
    }
}
