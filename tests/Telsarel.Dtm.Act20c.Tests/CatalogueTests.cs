/*
 * Checks the device catalogues of the ACT20C CM and gateway DTMs and the UI functions the gateway
 * offers. Each configuration is initialized with nulls and then asked for its device types and
 * their identification patterns. The UI test gathers the ids that UI function classes declare in
 * the gateway's assembly. It then checks that every UI function in the gateway's published menu
 * has one of those ids.
 */
using System;
using System.Linq;
using Cynorix.Dtm;
using Cynorix.Dtm.Modbus;
using Telsarel.CANopen.DataTypes.Dtm;
using Telsarel.Datatypes.Cbx.Dtm;
using Xunit;
using CmConfiguration = Telsarel.Dtm.Act20cCM.Configuration.DtmConfiguration;
using CmConstants = Telsarel.Dtm.Act20cCM.Configuration.Constants;
using GwtConfiguration = Telsarel.Dtm.Act20cGwt1.Configuration.DtmConfiguration;

namespace Telsarel.Dtm.Act20c.Tests
{
    public class CatalogueTests
    {
        [Fact]
        public void CmOffersThreeModulesIdentifiedByCanOpenName()
        {
            var configuration = new CmConfiguration();
            // Passing nulls shows the catalogue can be built without a frame or runtime context.
            configuration.Initialize(null, null, null);

            var types = configuration.GetDeviceTypes(null).ToList();
            Assert.Equal(3, types.Count);
            var cml = configuration.GetDeviceType(CmConstants.Cml10DeviceTypeId);
            // The CML-10 type carries exactly one identification, and it is of the CANopen kind.
            var ident = (DeviceIdentInfo<CanOpenDeviceIdentInfo>)cml.DeviceIdentInfos.Single().Value;
            var name = ident.ProtocolSpecificDeviceIdentInfo.DeviceName.RegularExpressions.Single();
            Assert.True(name.IsMatch("ACT20C-CML-10-AO-RC-S"));
            // The name without "-S" is rejected, so the pattern has to match the whole device
            // name, not just a prefix of it.
            Assert.False(name.IsMatch("ACT20C-CML-10-AO-RC"));
            // An unknown type id returns null rather than throwing.
            Assert.Null(configuration.GetDeviceType(Guid.NewGuid()));
        }

        [Fact]
        public void GatewayIsFoundOnModbusTcpAndCbx()
        {
            var configuration = new GwtConfiguration();
            configuration.Initialize(null, null, null);

            // The gateway configuration offers exactly one device type.
            var type = configuration.GetDeviceTypes(null).Single();
            Assert.Contains(type.BusCategories, c => c.ProtocolId == Fdt.Modbus.ModbusTCPInfo.ProtocolId);
            Assert.Contains(type.BusCategories, c => c.ProtocolId == Telsarel.Datatypes.Cbx.CbxInfo.ProtocolId);
            // There must be exactly one Modbus identification; its product code and revision are
            // matched by regular expressions.
            var modbus = type.DeviceIdentInfos.Select(i => i.Value).OfType<DeviceIdentInfo<ModbusDeviceIdentInfo>>().Single().ProtocolSpecificDeviceIdentInfo;
            Assert.True(modbus.ProductCode.RegularExpressions.Single().IsMatch("1510370000"));
            Assert.True(modbus.MajorMinorRevision.RegularExpressions.Single().IsMatch("1.0.3"));
            var cbx = type.DeviceIdentInfos.Select(i => i.Value).OfType<DeviceIdentInfo<CbxDeviceIdentInfo>>().Single().ProtocolSpecificDeviceIdentInfo;
            Assert.Equal(GwtConfiguration.DeviceTypeName, cbx.DeviceTypeId.Value);
            Assert.True(cbx.SoftwareRevision.RegularExpressions.Single().IsMatch("1.0.3"));
            Assert.True(cbx.HardwareRevision.RegularExpressions.Single().IsMatch("1.0.0"));
            // A lookup by id returns the same instance GetDeviceTypes gave, not a copy.
            Assert.Same(type, configuration.GetDeviceType(type.Identity.Id));
        }

        [Fact]
        public void EveryUiFunctionTheGatewayOffersHasItsUserInterface()
        {
            System.Type[] types;
            // When some types fail to load, e.Types still lists the rest, with null where a type
            // could not load.
            try { types = typeof(Telsarel.Dtm.Act20cGwt1.Gui.DebugUiFunction).Assembly.GetTypes(); }
            catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types; } // WPF views do not load on Mono
            // The null check skips the types that failed to load; a class without the attribute
            // gives a null id, which is caught on the next line.
            var ids = types.Where(t => t != null && !t.IsAbstract && IsUiFunction(t))
                .Select(t => ((Cynorix.Dtm.CommonComponent.Contract.Configuration.DtmUserInterfaceFunctionAttribute)System.Attribute.GetCustomAttribute(
                    t, typeof(Cynorix.Dtm.CommonComponent.Contract.Configuration.DtmUserInterfaceFunctionAttribute)))?.FunctionId).ToList();
            // Every concrete UI function class must declare a function id.
            Assert.DoesNotContain(null, ids);
            // No two UI function classes may share an id.
            Assert.Equal(ids.Count, ids.Distinct().Count());

            using (var host = new GwtHost())
            {
                // The menu the DTM publishes to the frame: each UI function there is opened by its id.
                var functions = ((Cynorix.Dtm.CommonComponent.Infrastructure.FunctionController)host.Component.Functions).Functions;
                // The ids are cast to int? so they can be compared by Except with the nullable ids
                // read from the attributes.
                var offered = functions.FunctionItems.OfType<Cynorix.Dtm.Functions.UiFunction>().Select(f => (int?)f.FunctionId).ToList();
                Assert.Equal(8, functions.DefaultFunctionId); // offline, the frame opens offline parameterize
                Assert.Contains(8, offered);   // offline parameterize
                Assert.Contains(10, offered);  // online parameterize
                Assert.Contains(4, offered);   // diagnosis
                // Any offered function whose id no class declares would remain after Except, so
                // the menu only opens functions that exist.
                Assert.Empty(offered.Except(ids));
            }
        }

        // The host takes a class implementing its IUserInterfaceFunction; a UI function holding a WPF view
        // in a field does not load on Mono, and then its base type tells.
        private static bool IsUiFunction(System.Type t)
        {
            try { return typeof(Cynorix.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunction).IsAssignableFrom(t); }
            catch (System.TypeLoadException)
            {
                // Only these two base classes are checked, so a UI function that fails to load and
                // derives from another class is not counted.
                return t.BaseType == typeof(Telsarel.Dtm.Common.TapApm.TapGui.UserInterfaceFunctionBase)
                    || t.BaseType == typeof(Telsarel.Dtm.Common.Gui.UiFunctions.ParameterizeUi.ParameterizeUiFunctionBase);
            }
        }
    }
}
