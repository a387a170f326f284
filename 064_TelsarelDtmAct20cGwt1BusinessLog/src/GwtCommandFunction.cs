/*
 * Runs command functions by ID for the gateway. The Modbus table export ID awaits the injected
 * exporter with the caller's progress and cancellation token, then returns an empty
 * FunctionResult, and any other ID throws ArgumentException.
 */
namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
    using Cynorix.Dtm.Functions;
    using Fdt;
    using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
    using System.Threading.Tasks;
    using System.Threading;
    using System;
    using Telsarel.Dtm.Act20cGwt1.BusinessLogic.ModbusTableExport;

    internal class GwtCommandFunction : ICommandFunctionAsync
    {
        private readonly IModbusTableExporter _modbusTableExporter;

        public GwtCommandFunction(IModbusTableExporter modbusTableExporter)
        {
            _modbusTableExporter = modbusTableExporter;
        }

        public async Task<FunctionResult> ExecuteAsync(int functionId, FdtList<FunctionArgument> parameters, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            switch (functionId)
            {
                case Shared.Definitions.DefinedConstants.ExportModbusTableCommandFunctionId:
                    {
                        await _modbusTableExporter.ExportAsync(progress, cancellationToken);
                        return new FunctionResult();
                    }

                default:
                    {
                        // Unknown IDs fail here instead of returning a result, and functionId is
                        // named as the bad argument.
                        throw new ArgumentException("Unknown Command Function!", "functionId");
                    }
            }
        }
    }
}
