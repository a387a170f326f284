/*
 * Exports the gateway's Modbus mappings as a semicolon-separated table. ExportAsync asks for a
 * file name, then joins each mapping of IBusMappings with the device model's parameter definition
 * of the same id to add label and unit. It writes one row per mapping and reports progress 0 and
 * 100 around the write, then shows a success or failure message through the frame UI when one is
 * present. The whole export runs on the calling thread, and the task returned is already complete.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Fdt;
using SydaRio.DtmManager.Parameter.Model;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.ChildCommunicationParts;
using Telsarel.Dtm.Act20cGwt1.Shared.Resources;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.ModbusTableExport
{
    /// <summary>
    /// Command function 107: writes the gateway's Modbus register table (one row per mapped
    /// parameter, ordered by register) to a CSV file the user chooses.
    /// </summary>
    internal class ModbusTableExporter : IModbusTableExporter
    {
        /// <summary>
        /// Gives access to the frame UI for message boxes and to the logger.
        /// </summary>
        private readonly IDtmComponentAsync _dtmComponent;
        private readonly IBusMappings _busMappings;
        private readonly IDeviceModelDefinition _deviceModelDefinition;

        /// <summary>
        /// Only the component, the mappings and the model definition are kept.
        /// </summary>
        public ModbusTableExporter(IDtmComponentAsync dtmComponent, IBusMappings busMappings, IDeviceModelDefinition deviceModelDefinition,
            OfflineParameterModel offlineDataset, IDtmProxyProvider dtmProxyProvider)
        {
            _dtmComponent = dtmComponent;
            _busMappings = busMappings;
            _deviceModelDefinition = deviceModelDefinition;
        }

        /// <summary>
        /// Not an async method, so a cancellation thrown inside reaches the caller directly as an
        /// OperationCanceledException rather than as a faulted task.
        /// </summary>
        public Task ExportAsync(IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            // The user picks the file; cancelling the dialog ends the export without a file.
            var fileName = AskForFileName();
            // A cancelled or closed dialog yields null, and nothing is written or shown.
            if (string.IsNullOrEmpty(fileName))
            {
                return Task.CompletedTask;
            }

            progress?.Report(new ProgressInfo(0));
            // May be null, and then both message boxes are skipped.
            var frameUi = _dtmComponent.FrameApplication.FrameUi;
            try
            {
                // ToDictionary throws on a repeated id; being inside the try, that failure is
                // logged and shown like a write error.
                var labels = _deviceModelDefinition.Parameters.ToDictionary(parameter => parameter.Id, parameter => parameter);
                // The second argument false overwrites an existing file rather than appending.
                using (var writer = new StreamWriter(fileName, false))
                {
                    // Seven columns, in the order of the values joined for each row.
                    writer.WriteLine("Register;Bit;Bits;Function;Parameter;Label;Unit");
                    // Rows are sorted by register and then by bit; the register is written in
                    // decimal, so a mapping at 0x8000 appears as 32768.
                    foreach (var mapping in _busMappings.ModbusMappings.Values.OrderBy(mapping => mapping.StartAddress).ThenBy(mapping => mapping.StartBitPosition))
                    {
                        // Checked once per row; the file written so far stays on disk, closed by
                        // the using block.
                        cancellationToken.ThrowIfCancellationRequested();
                        // An id with no definition leaves the definition null, and string.Join
                        // writes the null label and unit as empty fields.
                        labels.TryGetValue(mapping.ParameterId, out var definition);
                        writer.WriteLine(string.Join(";",
                            mapping.StartAddress.ToString(CultureInfo.InvariantCulture),
                            mapping.StartBitPosition.ToString(CultureInfo.InvariantCulture),
                            mapping.NumberOfBits.ToString(CultureInfo.InvariantCulture),
                            mapping.ModbusFunction,
                            mapping.ParameterId,
                            definition?.Label,
                            definition?.Unit));
                    }
                }

                progress?.Report(new ProgressInfo(100));
                frameUi?.ShowMessageBox(BusinessLogicResources.SaveToFileSuccessful + " " + fileName, BusinessLogicResources.ExportToFile, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            catch (Exception ex) when (!(ex is OperationCanceledException))
            {
                _dtmComponent.Logger?.LogError(this, ex, "Export of the Modbus table failed.");
                frameUi?.ShowMessageBox(BusinessLogicResources.SaveToFileFailed + "\n" + ex.Message, BusinessLogicResources.ExportToFile, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            return Task.CompletedTask;
        }

        private static string AskForFileName()
        {
            var dialog = new Microsoft.Win32.SaveFileDialog { Filter = "CSV Files|*.csv", DefaultExt = ".csv" };
            // ShowDialog returns a nullable bool, and only true counts as a chosen file.
            return dialog.ShowDialog() == true ? dialog.FileName : null;
        }
    }
}
