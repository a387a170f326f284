/*
 * Checks that LauncherFactory.LaunchApp composes a launcher from the OEM resource and logic
 * assemblies. It tests the catalogue filter and the supported cultures with their display names;
 * the culture names are sorted, so dictionary order does not matter.
 */
using System.Globalization;
using System.Linq;
using OEMFDTContainer.Application.BootstrapperInterfaces;
using Xunit;

namespace WIManager.Tests
{
    public class StartTests
    {
        [Fact]
        public void LaunchAppComposesTheOemLogicAndItsCultures()
        {
            var launcher = LauncherFactory.LaunchApp("WI-Manager.OEMResources.dll", "WI-Manager.OEMLogic.dll");

            Assert.True(launcher.DeviceCatalogCustomFilter.AllowAddToDeviceTypeCatalog(1));
            var cultures = launcher.ApplicationCultureProvider.ApplicationSupportedCultures;
            Assert.Equal(new[] { "de-DE", "en-US" }, cultures.Keys.Select(c => c.Name).OrderBy(n => n));
            Assert.Equal("Deutsch", cultures[CultureInfo.GetCultureInfo("de-DE")]);
        }
    }
}
