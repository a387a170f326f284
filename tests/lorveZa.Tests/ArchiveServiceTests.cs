/*
 * Tests the archive service with real files under a fresh temporary folder that each test instance
 * owns and that Dispose deletes. One test round-trips a package plus an extra file and a directory
 * entry; the other checks that an entry pointing outside the target is refused.
 */
using System;
using System.IO;
using System.IO.Compression;
using lorveZa.Archive;
using Xunit;

namespace lorveZa.Tests
{
    public class ArchiveServiceTests : IDisposable
    {
        /// <summary>
        /// The GUID in the name keeps test instances from sharing a folder.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "lorveZaTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        [Fact]
        public void ArchivedPackageExtractsToTheSameFiles()
        {
            var package = Path.Combine(_root, "pkg");
            Directory.CreateDirectory(Path.Combine(package, "bin"));
            File.WriteAllText(Path.Combine(package, "bin", "a.dll"), "A");
            var setup = Path.Combine(package, "setup.exe");
            File.WriteAllText(setup, "S");
            var notes = Path.Combine(_root, "notes.txt");
            File.WriteAllText(notes, "N");
            IArchiveService service = new ArchiveService();

            var zip = Path.Combine(_root, "out", "pkg.zip");
            var info = service.ArchiveDevicePackage(zip, package, new System.Collections.Generic.List<FileInfo> { new FileInfo(notes) }, setup);
            // An entry name that ends in a slash is a directory entry, which checks that
            // extraction creates empty folders.
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Update)) archive.CreateEntry("docs/");
            var target = Path.Combine(_root, "x");
            service.ExtractDevicePackage(zip, target);

            Assert.Equal(2, info.Files.Count);
            Assert.NotNull(info.SetupExecutable);
            // The paths in info are relative and are resolved against the extraction target.
            Assert.Equal("A", File.ReadAllText(Path.Combine(target, info.Files.Find(f => f.EndsWith("a.dll")))));
            Assert.Equal("S", File.ReadAllText(Path.Combine(target, info.SetupExecutable)));
            Assert.Equal("N", File.ReadAllText(Path.Combine(target, info.AdditionalFiles[0])));
            Assert.True(Directory.Exists(Path.Combine(target, "docs")));
        }

        [Fact]
        public void EntryOutsideTheTargetIsRefused()
        {
            Directory.CreateDirectory(_root);
            var zip = Path.Combine(_root, "evil.zip");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                // Its relative path leads one level above the target folder, into _root itself.
                using (var writer = new StreamWriter(archive.CreateEntry("../evil.txt").Open())) writer.Write("E");
            }

            Assert.Throws<IOException>(() => new ArchiveService().ExtractDevicePackage(zip, Path.Combine(_root, "x")));
            // Besides the exception, nothing may have been written at the escaped path.
            Assert.False(File.Exists(Path.Combine(_root, "evil.txt")));
        }
    }
}
