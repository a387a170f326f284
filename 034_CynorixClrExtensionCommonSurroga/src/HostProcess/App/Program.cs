/*
 * Builds the object-management server on a separate thread that is handed the main thread, and
 * waits for that setup before telling the client anything. The main thread then runs the
 * dispatcher loop. Either a client disconnect or the shutdown semaphore ends that loop, after
 * which the manager and then the service are disposed.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Threading;
using Cynorix.ClrExtension.Common.ObjectManagement;
using Cynorix.ClrExtension.Common.Surrogate;
using Cynorix.ClrExtension.Common.Transporters;

namespace Cynorix.ClrExtension.Common.HostProcess.App
{
    /// <summary>
    /// The surrogate process. Started by the surrogate client with: id, UI culture, DPI awareness. It
    /// opens the server channel under the id, signals "started", answers requests until the client
    /// releases the shutdown semaphore (or disconnects), then exits.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            // Only the id and the UI culture are read. A shorter command line exits with code 1
            // before anything is opened.
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Cynorix.ClrExtension.Common.Surrogate <id> <ui-culture> [<dpi-awareness>]");
                return 1;
            }

            string id = args[0];
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(args[1]);
            SynchronizationContext.Initialize();
            Dispatcher mainDispatcher = Dispatcher.CurrentDispatcher;
            Thread mainThread = Thread.CurrentThread;

            var service = new ObjectManagerService();
            service.ClientDisconnected += () => mainDispatcher.BeginInvokeShutdown(DispatcherPriority.Normal);
            SurrogateManager surrogateManager = null;
            // Setup order: manager, then manager setup, then service setup, then Start under the
            // id. Join keeps the main thread waiting until Start returns.
            var serverThread = new Thread(() =>
            {
                surrogateManager = new SurrogateManager(mainThread);
                surrogateManager.Setup(service, new ManagedObjectTable(service));
                service.Setup(surrogateManager);
                service.Start(id);
            }) { Name = "Surrogate server" };
            serverThread.Start();
            serverThread.Join();

            // The wait is registered once and never times out.
            var shutdownSignal = Semaphore.OpenExisting(IpcConstants.ShutdownSurrogateProcessPrefix + id);
            ThreadPool.RegisterWaitForSingleObject(shutdownSignal, (state, timedOut) => mainDispatcher.BeginInvokeShutdown(DispatcherPriority.Normal), null, Timeout.Infinite, true);
            // Released only after the server has started, so the client learns of the start only
            // once requests can be answered.
            using (var started = Semaphore.OpenExisting(IpcConstants.SurrogateProcessStartedPrefix + id))
            {
                started.Release();
            }

            // Blocks the main thread until one of the two BeginInvokeShutdown calls ends the loop.
            Dispatcher.Run();

            surrogateManager.Dispose();
            service.Dispose();
            return 0;
        }
    }
}
