/*
 * WPF application class that starts the program by handing two assembly file names to
 * LauncherFactory.
 */
using OEMFDTContainer.Application.BootstrapperInterfaces;

namespace WIManager.Application
{
    public class App : System.Windows.Application
    {
        private const string OemResourcesAssemblyName = "WI-Manager.OEMResources.dll";
        private const string OemCustomLogicAssemblyName = "WI-Manager.OEMLogic.dll";

        public App()
        {
            // Passed positionally, so order counts: resources assembly name first, custom logic
            // assembly name second.
            LauncherFactory.LaunchApp(OemResourcesAssemblyName, OemCustomLogicAssemblyName);
        }
    }
}
