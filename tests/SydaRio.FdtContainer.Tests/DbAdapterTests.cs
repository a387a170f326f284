/*
 * Tests `DbAdapter2` project files and the DTM catalogue in a temporary directory. xUnit creates a
 * new class instance per test, so each test gets its own directory, which Dispose removes. The
 * tests cover saving and reloading a project with DTM, instance-data and topology records, and
 * that a project delete reaches the file only when it is saved. They also round-trip catalogue
 * icons and bitmaps, check that a second adapter cannot save a project whose name was saved
 * meanwhile, and check that a read-only file refuses saves.
 */
using System;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Linq;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;
using SydaRio.FdtContainer.DbAdapter;
using Xunit;

namespace SydaRio.FdtContainer.Tests
{
    public class DbAdapterTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "dbadapter-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Recursive delete removes the project files and the catalogue together.
            Directory.Delete(_dir, true);
        }

        private DbAdapter2 NewAdapter()
        {
            // The catalogue path lies under _dir, so a second adapter in the same test sees what
            // the first one saved.
            return new DbAdapter2(Path.Combine(_dir, "Catalog", "DTMCatalog.xml"), _dir);
        }

        [Fact]
        public void ProjectIsSavedLoadedAndDeletedAtTheNextSave()
        {
            string file = Path.Combine(_dir, "plant.sdf");
            var user = new UserInformation { UserName = "tester" };
            var dtmId = Guid.NewGuid().ToString();
            var nodeId = Guid.NewGuid().ToString();
            // A fixed seed makes the 20000 random bytes the same on every run.
            var bigData = new byte[20000];
            new Random(1).NextBytes(bigData);
            var formatId = Guid.NewGuid();

            using (var adapter = NewAdapter())
            {
                adapter.CreateProjectFile(file);
                IProjectRecord2 project = adapter.CreateProjectRecord("Plant", user);
                // Each record is locked before anything is written to it, here and for the DTM,
                // instance data and topology node below.
                project.Lock();
                project.SaveEngineeringData(new byte[] { 1, 2, 3 });
                project.SaveCustomAttributes(new string('x', 9000));
                IDTMRecord2 dtm = project.DTMTable.Add(dtmId);
                dtm.Lock();
                dtm.SaveEngineeringData(bigData);
                dtm.InstanceData.Lock();
                dtm.InstanceData.FormatId = formatId;
                dtm.InstanceData.AddRecord("params").WriteData(new byte[] { 9, 8 });
                dtm.InstanceData["params"].Descriptor = "parameter set";
                ITopologyRecord2 node = project.TopologyTable.Add(nodeId);
                node.Lock();
                node.SaveCustomAttributes("<node/>");
                // Everything above reaches the file only with this save.
                adapter.SaveProjectFile();
                project.Dispose();
                adapter.CloseProjectFile();
            }

            using (var adapter = NewAdapter())
            {
                Assert.True(adapter.OpenProjectFile(file, DataAccessModeEnum.DataAccessModeReadWrite));
                Assert.Equal(new[] { "Plant" }, adapter.ProjectNames);
                UserInformation[] others;
                // The out parameter receives the other users of the project.
                IProjectRecord2 project = adapter.OpenProjectRecord("Plant", user, DataAccessModeEnum.DataAccessModeReadWrite, out others);
                Assert.Equal(new byte[] { 1, 2, 3 }, project.LoadEngineeringData());
                Assert.Equal(9000, project.LoadCustomAttributes().Length);
                IDTMRecord2 dtm = project.DTMTable[dtmId];
                Assert.Equal(bigData, dtm.LoadEngineeringData());
                Assert.Equal(formatId, dtm.InstanceData.FormatId);
                Assert.Equal("parameter set", dtm.InstanceData["params"].Descriptor);
                Assert.Equal(new byte[] { 9, 8 }, dtm.InstanceData["params"].ReadData());
                Assert.Equal("<node/>", project.TopologyTable[nodeId].LoadCustomAttributes());
                project.Dispose();

                // The delete removes the name from ProjectNames at once, but the file is untouched
                // until a save, as the next block shows.
                adapter.DeleteProjectRecord("Plant");
                Assert.Empty(adapter.ProjectNames);
                adapter.CloseProjectFile();
            }

            using (var adapter = NewAdapter())
            {
                // The delete was never saved, so the project is still in the file.
                Assert.True(adapter.OpenProjectFile(file, DataAccessModeEnum.DataAccessModeReadWrite));
                Assert.Equal(new[] { "Plant" }, adapter.ProjectNames);
                adapter.DeleteProjectRecord("Plant");
                // This save commits the delete, so reopening shows no projects.
                adapter.SaveProjectFile();
                adapter.CloseProjectFile();
                Assert.True(adapter.OpenProjectFile(file, DataAccessModeEnum.DataAccessModeReadWrite));
                Assert.Empty(adapter.ProjectNames);
            }
        }

        [Fact]
        public void DeleteLeftUnsavedIsDroppedWithTheClosedFile()
        {
            string file = Path.Combine(_dir, "plant.sdf");
            using (var adapter = NewAdapter())
            {
                adapter.CreateProjectFile(file);
                adapter.CreateProjectRecord("Plant", new UserInformation()).Dispose();
                adapter.SaveProjectFile();
                // The delete follows the save and is itself never saved before the file is closed.
                adapter.DeleteProjectRecord("Plant");
                adapter.CloseProjectFile();

                // Saving the file opened next must not run the delete that was never saved.
                Assert.True(adapter.OpenProjectFile(file, DataAccessModeEnum.DataAccessModeReadWrite));
                adapter.SaveProjectFile();
                adapter.CloseProjectFile();
                Assert.True(adapter.OpenProjectFile(file, DataAccessModeEnum.DataAccessModeReadWrite));
                Assert.Equal(new[] { "Plant" }, adapter.ProjectNames);
            }
        }

        [Fact]
        public void CatalogueIconsAndBitmapsAreWrittenAndReadBack()
        {
            var typeInfoId = Guid.NewGuid();
            var imageId = new FdtImageId(typeInfoId, "front");
            using (var adapter = NewAdapter())
            using (IDtmCatalogRecord3 catalog = adapter.GetDtmCatalogRecord())
            {
                // A catalogue never written loads as an empty string.
                Assert.Equal(string.Empty, catalog.Load());
                catalog.Lock();
                catalog.Save("<catalog/>");
                catalog.SaveIcons(new[] { new DTMCatalogIcon(typeInfoId, "Default", SystemIcons.Application) }.ToList().AsReadOnly());
                // A 4 x 3 bitmap, so the height of 3 read back shows the image itself was stored.
                catalog.SaveBitmaps(new[] { new DtmCatalogBitmap(imageId, new Bitmap(4, 3)) }.ToList().AsReadOnly());
            }
            using (var adapter = NewAdapter())
            using (IDtmCatalogRecord3 catalog = adapter.GetDtmCatalogRecord())
            {
                Assert.Equal("<catalog/>", catalog.Load());
                DTMCatalogIcon icon = Assert.Single(catalog.LoadIcons());
                Assert.Equal(typeInfoId, icon.TypeInfoId);
                Assert.Equal("Default", icon.Id);
                Assert.NotNull(icon.Icon);
                Assert.Equal(imageId, Assert.Single(catalog.LoadBitmapInfo()));
                Assert.Equal(3, catalog.LoadBitmap(imageId).Height);
            }
        }

        [Fact]
        public void ProjectSavedMeanwhileUnderTheSameNameIsRefused()
        {
            string file = Path.Combine(_dir, "plant.sdf");
            using (var first = NewAdapter())
            using (var second = NewAdapter())
            {
                first.CreateProjectFile(file);
                // The second adapter opens the file before the first one saves "Plant", so its own
                // "Plant" clashes only when it saves.
                Assert.True(second.OpenProjectFile(file, DataAccessModeEnum.DataAccessModeReadWrite));
                first.CreateProjectRecord("Plant", new UserInformation());
                first.SaveProjectFile();
                second.CreateProjectRecord("Plant", new UserInformation());
                var refused = Assert.Throws<ArgumentException>(() => second.SaveProjectFile());
                Assert.StartsWith("A project with this name or id already exists.", refused.Message);
            }
        }

        [Fact]
        public void ReadOnlyFileRefusesWrites()
        {
            string file = Path.Combine(_dir, "plant.sdf");
            using (var adapter = NewAdapter())
            {
                adapter.CreateProjectFile(file);
                adapter.CloseProjectFile();
                Assert.True(adapter.OpenProjectFile(file, DataAccessModeEnum.DataAccessModeReadOnly));
                // Creating a record succeeds even in read-only mode; the refusal comes at the
                // save, as a SqlCeException.
                adapter.CreateProjectRecord("Plant", new UserInformation()).Dispose();
                var refused = Assert.Throws<SqlCeException>(() => adapter.SaveProjectFile());
                Assert.Contains("readonly", refused.Message);
            }
        }
    }
}
