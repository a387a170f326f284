// Stand-in for the container's launcher: the host's part of the start without its WPF shell.
// It loads the OEM resources and OEM logic assemblies named by the application, composes the
// logic's MEF exports and hands on the culture provider and the catalogue filter.
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Reflection;
using OEMFDTContainer.Application.OEMLogicInterfaces;

namespace OEMFDTContainer.Application.BootstrapperInterfaces
{
    public static class LauncherFactory
    {
        public static Launcher LaunchApp(string oemResourcesAssemblyName, string oemCustomLogicAssemblyName)
        {
            var launcher = new Launcher
            {
                OemResources = Assembly.LoadFrom(InBaseDirectory(oemResourcesAssemblyName))
            };
            var catalog = new AssemblyCatalog(Assembly.LoadFrom(InBaseDirectory(oemCustomLogicAssemblyName)));
            using (var container = new CompositionContainer(catalog))
            {
                container.ComposeParts(launcher);
            }
            return launcher;
        }

        private static string InBaseDirectory(string fileName)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
        }
    }

    public class Launcher
    {
        public Assembly OemResources { get; set; }

        [Import]
        public IApplicationCultureProvider ApplicationCultureProvider { get; set; }

        [Import]
        public IDeviceCatalogCustomFilter DeviceCatalogCustomFilter { get; set; }
    }
}
