/*
 * Tests the FDT 1.2 database adapter. A DBAdapterRoot with a SimpleDBAdapter stores project, DTM,
 * topology and catalogue records as files in a temporary directory. A record must be locked by a
 * user before it can be saved, and SaveProject writes the project out. Most tests dispose the
 * first root and open a new one, so a load sees only what reached disk. Each test instance creates
 * its own directory, and Dispose deletes it recursively.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OEMFDTContainer.Runtime;
using SydaRio.FdtContainer.Fdt12xDbAdapter;
using SydaRio.FdtContainer.Fdt12xDbAdapter.Callbacks;
using Xunit;

namespace SydaRio.FdtContainer.Tests
{
    public class Fdt12xDbAdapterTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "fdt12x-" + Guid.NewGuid().ToString("N"));
        private readonly UserInformation _user = new UserInformation { UserName = "first" };

        public Fdt12xDbAdapterTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Runs once with records kept inside the project file and once with externalFiles set,
        /// which is the second constructor argument.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ProjectIsSavedAndLoadedAgain(bool externalFiles)
        {
            string file = Path.Combine(_dir, "plant.xml");
            string dtmId = Guid.NewGuid().ToString();
            string nodeId = Guid.NewGuid().ToString();
            UserInformation lockedBy;

            // This root is disposed before the second one loads the project, so no in-memory state
            // carries over.
            using (var root = new DBAdapterRoot(false, externalFiles, _dir))
            {
                IDBAdapter adapter = new SimpleDBAdapter(root);
                IProjectRecord project = adapter.CreateNewProjectRecord(file, _user);
                // Lock returns true on success, and lockedBy is an out parameter that reports the
                // holder.
                Assert.True(project.Lock(_user, out lockedBy));
                project.SaveEngineeringData(project.ProjectID, new byte[] { 1, 2, 3 });
                IDTMRecord dtm = project.DTMTable.Add(dtmId);
                Assert.True(dtm.Lock(_user, out lockedBy));
                dtm.SaveDTMData(dtmId, new byte[] { 7, 7 });
                dtm.SaveCustomAttributes(dtmId, "<dtm>x</dtm>");
                ITopologyRecord node = project.TopologyTable.Add(nodeId);
                Assert.True(node.Lock(_user, out lockedBy));
                node.SaveEngineeringData(nodeId, new byte[] { 5 });
                // The records are unlocked before SaveProject is called, and the save still
                // succeeds.
                dtm.Unlock();
                node.Unlock();
                project.Unlock();
                root.SaveProject(project.ProjectID);
                project.Dispose();
            }

            using (var root = new DBAdapterRoot(false, externalFiles, _dir))
            {
                IDBAdapter adapter = new SimpleDBAdapter(root);
                UserInformation[] others;
                // Reopens the existing file read-write. The test ignores others, the out array of
                // other users.
                IProjectRecord project = adapter.GetProjectRecord(file, _user, DataAccessModeEnum.DataAccessModeReadWrite, out others);
                Assert.Equal(new byte[] { 1, 2, 3 }, project.LoadEngineeringData(project.ProjectID));
                Assert.Equal(1, project.DTMTable.Count());
                // DTMTable and TopologyTable are indexed by the id the record was added under.
                Assert.Equal(new byte[] { 7, 7 }, project.DTMTable[dtmId].LoadDTMData(dtmId));
                Assert.Equal("<dtm>x</dtm>", project.DTMTable[dtmId].LoadCustomAttributes(dtmId));
                Assert.Equal(new byte[] { 5 }, project.TopologyTable[nodeId].LoadEngineeringData(nodeId));
                project.Dispose();
            }
        }

        [Fact]
        public void ProjectSavedShorterLeavesAWellFormedFile()
        {
            string file = Path.Combine(_dir, "plant.xml");
            UserInformation lockedBy;
            using (var root = new DBAdapterRoot(false, false, _dir))
            {
                IProjectRecord project = ((IDBAdapter)new SimpleDBAdapter(root)).CreateNewProjectRecord(file, _user);
                project.Lock(_user, out lockedBy);
                IDTMRecord big = project.DTMTable.Add("big");
                big.Lock(_user, out lockedBy);
                // The big DTM makes the first save longer than the second one.
                big.SaveDTMData("big", new byte[2000]);
                big.Unlock();
                // This record is added without a lock and carries no data.
                project.DTMTable.Add("small");
                root.SaveProject(project.ProjectID);
                // The second save writes less than the first one did.
                project.DTMTable.RemoveDTM("big");
                root.SaveProject(project.ProjectID);
                project.Dispose();
            }

            // No bytes of the longer first save may stay behind the document.
            Assert.Equal(2, System.Xml.Linq.XDocument.Load(file).Root.Elements().Count());
            using (var root = new DBAdapterRoot(false, false, _dir))
            {
                UserInformation[] others;
                IProjectRecord project = ((IDBAdapter)new SimpleDBAdapter(root)).GetProjectRecord(file, _user, DataAccessModeEnum.DataAccessModeReadWrite, out others);
                // After reloading, only "small" is left in the table.
                Assert.Equal(1, project.DTMTable.Count());
                Assert.NotNull(project.DTMTable["small"]);
                project.Dispose();
            }
        }

        [Fact]
        public void ConfiguredExternalDataFilesGoBesideTheProject()
        {
            string dtmId = Guid.NewGuid().ToString();
            UserInformation lockedBy;
            // Built with no arguments, the root is still expected to write the DTM's data as
            // DTM{id}_DTM.xml in the project's own directory.
            using (var root = new DBAdapterRoot())
            {
                IProjectRecord project = ((IDBAdapter)new SimpleDBAdapter(root)).CreateNewProjectRecord(Path.Combine(_dir, "plant.xml"), _user);
                project.Lock(_user, out lockedBy);
                IDTMRecord dtm = project.DTMTable.Add(dtmId);
                dtm.Lock(_user, out lockedBy);
                dtm.SaveDTMData(dtmId, new byte[] { 7 });
                root.SaveProject(project.ProjectID);
                project.Dispose();
            }
            Assert.True(File.Exists(Path.Combine(_dir, "DTM" + dtmId + "_DTM.xml")));
        }

        [Fact]
        public void CatalogueIsSavedAndLoadedAgain()
        {
            UserInformation lockedBy;
            // The catalogue record comes from the adapter itself rather than from a project. It is
            // locked, saved, unlocked and then disposed along with the root.
            using (var root = new DBAdapterRoot(false, false, _dir))
            using (IDTMCatalogRecord catalog = ((IDBAdapter)new SimpleDBAdapter(root)).GetDTMCatalogRecord())
            {
                Assert.True(catalog.Lock(_user, out lockedBy));
                catalog.Save("<DtmCatalog>entries</DtmCatalog>");
                catalog.Unlock();
            }
            using (var root = new DBAdapterRoot(false, false, _dir))
            using (IDTMCatalogRecord catalog = ((IDBAdapter)new SimpleDBAdapter(root)).GetDTMCatalogRecord())
            {
                // A fresh root must return the exact string that was saved.
                Assert.Equal("<DtmCatalog>entries</DtmCatalog>", catalog.Load());
            }
        }

        [Fact]
        public void LockedRecordRefusesAnotherUser()
        {
            var second = new UserInformation { UserName = "second" };
            UserInformation lockedBy;
            using (var root = new DBAdapterRoot(false, false, _dir))
            {
                IDBAdapter adapter = new SimpleDBAdapter(root);
                IProjectRecord project = adapter.CreateNewProjectRecord(Path.Combine(_dir, "plant.xml"), _user);
                Assert.True(project.Lock(_user, out lockedBy));
                // mine comes from Add and theirs from the indexer; both are handles to the same
                // record.
                IDTMRecord mine = project.DTMTable.Add("dtm");
                IDTMRecord theirs = project.DTMTable["dtm"];
                Assert.True(mine.Lock(_user, out lockedBy));
                // While mine holds the lock, the second user is refused, and lockedBy returns the
                // very same _user object.
                Assert.False(theirs.Lock(second, out lockedBy));
                Assert.Same(_user, lockedBy);
                // Saving through an unlocked handle while another user holds the lock throws
                // SaveEngineeringDataException.
                Assert.Throws<SaveEngineeringDataException>(() => theirs.SaveEngineeringData("dtm", new byte[] { 1 }));
                mine.Unlock();
                // After mine unlocks, the second user gets the lock. Data saved through theirs
                // then reads back through mine, which shows that the two handles share one record.
                Assert.True(theirs.Lock(second, out lockedBy));
                theirs.SaveEngineeringData("dtm", new byte[] { 2 });
                Assert.Equal(new byte[] { 2 }, mine.LoadEngineeringData("dtm"));
                root.SaveProject(project.ProjectID);
                project.Dispose();

                // Two users lock the unlocked project at the same time: only one of them gets it.
                UserInformation[] others;
                // Both users open the saved project read-only and get separate project record
                // objects.
                IProjectRecord one = adapter.GetProjectRecord(Path.Combine(_dir, "plant.xml"), _user, DataAccessModeEnum.DataAccessModeReadOnly, out others);
                IProjectRecord two = adapter.GetProjectRecord(Path.Combine(_dir, "plant.xml"), second, DataAccessModeEnum.DataAccessModeReadOnly, out others);
                // Runs 200 rounds. In each one, a barrier of two lets both threads reach Lock
                // together. Two booleans that differ mean exactly one Lock call succeeded. Both
                // records unlock at the end of each round so the next round starts unlocked.
                for (int i = 0; i < 200; i++)
                {
                    var start = new Barrier(2);
                    Task<bool> other = Task.Run(() => { start.SignalAndWait(); return two.Lock(second, out _); });
                    start.SignalAndWait();
                    Assert.NotEqual(one.Lock(_user, out lockedBy), other.Result);
                    one.Unlock();
                    two.Unlock();
                }
                one.Dispose();
                two.Dispose();
            }
        }
    }
}
