using System;
using System.IO;
using Cynorix.Dtm;
using Fdt.Deployment;
using Xunit;

namespace AppDomainExtension.Tests
{
    public class ManagerTests
    {
        private static string Root => AppDomain.CurrentDomain.BaseDirectory;

        private static DynamicClassReference DtmRef =>
            new DynamicClassReference(new AssemblyInfo("AppDomainExtension.Tests"), typeof(DomainDtm).FullName);

        [Fact]
        public void Probe()
        {
            var cfg = new Configuration.AppDomainExtensionConfiguration { AppDomainCreationMode = Configuration.AppDomainCreationMode.SharedAppDomain };
            using (var manager = new AppDomainExtensionManager(null, cfg, new Cynorix.InteractionManagement.Configuration.InteractionManagerConfiguration()))
            {
                var root = Root;
                var dtm = manager.CreateDtmProxy(ref root, DtmRef);
                Assert.NotEqual(AppDomain.CurrentDomain.Id.ToString(), dtm.DtmSystemGuiLabel);
            }
        }
    }
}
