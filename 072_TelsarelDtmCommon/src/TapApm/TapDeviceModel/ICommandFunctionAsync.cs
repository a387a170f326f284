/*
 * Contract for running a command function chosen by integer id with a list of arguments, returning
 * a result, with progress and cancellation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Dtm.Functions;

using Fdt;

namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    public interface ICommandFunctionAsync
    {
        Task<FunctionResult> ExecuteAsync(int functionId, FdtList<FunctionArgument> parameters, IProgress<ProgressInfo> progress, CancellationToken cancellationToken);
    }
}
