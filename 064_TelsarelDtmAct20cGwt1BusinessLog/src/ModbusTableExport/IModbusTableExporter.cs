using System;
using System.Threading;
using System.Threading.Tasks;
using Fdt;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.ModbusTableExport
{
  /// <summary>
  /// Exports the Modbus table.
  /// </summary>
  internal interface IModbusTableExporter
  {
    /// <summary>
    /// Exports the Modbus table.
    /// </summary>
    /// <param name="cancellationToken">Support Cancel by the user.</param>
    Task ExportAsync(IProgress<ProgressInfo> progress, CancellationToken cancellationToken);
  }
}
