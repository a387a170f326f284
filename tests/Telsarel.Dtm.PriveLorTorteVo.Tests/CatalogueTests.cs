/*
 * Loads each DTM's catalogue entry by reflection and checks what it offers the frame: a single CBX
 * device type with the expected name, protocol id and revision patterns. It also loads each DTM's
 * GUI assembly and collects the function ids its user interface classes declare. It then sets a
 * host of that DTM online and compares those ids with the UI functions the DTM's function
 * controller publishes.
 */
using System;
using System.Linq;
using System.Reflection;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Cynorix.Dtm.Functions;
using Telsarel.Datatypes.Cbx.Dtm;
using Xunit;

namespace Telsarel.Dtm.PriveLorTorteVo.Tests
{
    public class CatalogueTests
    {
        // As the frame's catalogue does: the assembly's [DtmConfiguration] class, created and initialised.
        private static IDtmConfiguration LoadCatalogueEntry(Assembly assembly)
        {
            // Single throws unless exactly one type carries DtmConfigurationAttribute, so each
            // assembly must hold exactly one configuration class.
            var type = assembly.GetTypes().Single(t => t.GetCustomAttribute<DtmConfigurationAttribute>() != null);
            var configuration = (IDtmConfiguration)Activator.CreateInstance(type);
            // Initialised with "dtms" as the first argument and nulls for the rest, before any
            // device type is asked for.
            configuration.Initialize("dtms", null, null);
            return configuration;
        }

        [Theory]
        [InlineData(typeof(Telsarel.Dtm.Act20pPriveLor.Configuration.DtmConfiguration), "ACT20P-UI-AO-DO-LP", "1.12")]
        [InlineData(typeof(Telsarel.Dtm.TorteVo.Configuration.DtmConfiguration), "ACT20P-UI-2RCO", "7.3")]
        public void CatalogueEntryOffersOneCbxDeviceType(Type configurationType, string deviceTypeName, string matchingSoftwareRevision)
        {
            var configuration = LoadCatalogueEntry(configurationType.Assembly);

            // Single also fails the test if the configuration lists no device type or several.
            var deviceType = (DeviceTypeConfiguration)configuration.GetDeviceTypes(null).Single();
            Assert.Equal(deviceTypeName, deviceType.Identity.Name);
            // Looking up the type's own id returns the same instance; an unknown id such as
            // Guid.Empty returns null.
            Assert.Same(deviceType, configuration.GetDeviceType(deviceType.Identity.Id));
            Assert.Null(configuration.GetDeviceType(Guid.Empty));
            Assert.Equal(new Guid("CF811533-185F-4235-A1AE-9ED5B6F9E8FF"), deviceType.BusCategories.Single().ProtocolId);

            var ident = (DeviceIdentInfo<CbxDeviceIdentInfo>)deviceType.DeviceIdentInfos.Single().Value;
            Assert.Equal(deviceTypeName, ident.ProtocolSpecificDeviceIdentInfo.DeviceTypeId.Value);
            var pattern = ident.ProtocolSpecificDeviceIdentInfo.SoftwareRevision.RegularExpressions.Single().Pattern;
            // The single software-revision pattern must accept the row's revision, e.g. "1.12" for
            // the first row.
            Assert.Matches(pattern, matchingSoftwareRevision);
        }

        [Fact]
        public void PriveLorMatchesOnlySoftwareRevisionsZeroAndOne()
        {
            var deviceType = LoadCatalogueEntry(typeof(Telsarel.Dtm.Act20pPriveLor.Configuration.DtmConfiguration).Assembly).GetDeviceTypes(null).Single();
            var ident = (DeviceIdentInfo<CbxDeviceIdentInfo>)deviceType.DeviceIdentInfos.Single().Value;

            // The PriveLor patterns must reject software revision "2.0" and hardware revision
            // "AB".
            Assert.DoesNotMatch(ident.ProtocolSpecificDeviceIdentInfo.SoftwareRevision.RegularExpressions.Single().Pattern, "2.0");
            Assert.DoesNotMatch(ident.ProtocolSpecificDeviceIdentInfo.HardwareRevision.RegularExpressions.Single().Pattern, "AB");
        }

        [Theory]
        [InlineData("Telsarel.Dtm.Act20pPriveLor.Gui", Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.StandardFunctions.CompareOnline)]
        [InlineData("Telsarel.Dtm.TorteVo.Gui", 14)]
        public void EveryUiFunctionTheDtmPublishesOnlineHasItsUserInterfaceAndCompareIsOffered(string guiAssembly, int compareId)
        {
            Type[] types;
            // A ReflectionTypeLoadException still carries the types that did load; the ones that
            // failed are null in e.Types and are filtered out below.
            try { types = Assembly.Load(guiAssembly).GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types; } // WPF views do not load on Mono
            // The ids the host finds the DTM's user interfaces by.
            var ids = types.Where(t => t != null).Select(t => t.GetCustomAttribute<DtmUserInterfaceFunctionAttribute>()).Where(a => a != null).Select(a => a.FunctionId).ToList();

            DtmRuntime runtime;
            // Both hosts are created with a new device and taken online before the function menu
            // is read.
            if (guiAssembly == "Telsarel.Dtm.TorteVo.Gui")
            {
                var host = new TorteVoHost(TorteVoHost.NewDevice());
                host.GoOnline();
                runtime = host.Runtime;
            }
            else
            {
                var host = new PriveLorHost(PriveLorHost.NewDevice());
                host.GoOnline();
                runtime = host.Runtime;
            }

            // The menu the DTM publishes to the frame: each UI function there is opened by its id.
            var offered = ((FunctionController)runtime.Component.Functions).Functions.FunctionItems.OfType<UiFunction>().ToList();
            // Except leaves any offered UI function id that has no matching user interface class.
            // Ids that have a class but no menu entry are allowed.
            Assert.Empty(offered.Select(f => f.FunctionId).Except(ids));
            Assert.Contains(compareId, ids);
            // Single fails if the compare id is offered zero times or several times, and the one
            // offered must be enabled.
            Assert.True(offered.Single(f => f.FunctionId == compareId).Enabled);
        }
    }
}
