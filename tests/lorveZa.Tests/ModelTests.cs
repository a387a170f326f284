/*
 * Tests for the model layer. They check the two-way mapping between error codes and exception
 * types, and that the list and FDT info properties round-trip through their JSON string
 * companions.
 */
using System;
using System.Collections.Generic;
using Cynorix.Dtm;
using lorveZa.Exceptions;
using lorveZa.Model.Device;
using lorveZa.Model.Device.Fdt;
using Xunit;

namespace lorveZa.Tests
{
    public class ModelTests
    {
        [Fact]
        public void ErrorCodeMapsToItsException()
        {
            // A known code yields its exception type, carrying the given message.
            var exception = LorveZaExceptionHelper.GetException(ErrorCodes.DownloadLimitExceeded, "limit");

            Assert.IsType<DownloadLimitExceededException>(exception);
            Assert.Equal("limit", exception.Message);
            Assert.Equal(2001, LorveZaExceptionHelper.GetErrorCode(typeof(DownloadLimitExceededException)));
            // An unknown code gives null rather than an exception.
            Assert.Null(LorveZaExceptionHelper.GetException(1, "unknown"));
        }

        [Fact]
        public void ArchiveInfoListsRoundTripThroughJson()
        {
            var stored = new ArchiveInfo { Files = new List<string> { "PackageFiles/a.dll" }, AdditionalFiles = new List<string>() };

            // Copying only the JSON strings into a new instance must rebuild the lists. An empty
            // list comes back empty, not null.
            var read = new ArchiveInfo { FilesJson = stored.FilesJson, AdditionalFilesJson = stored.AdditionalFilesJson };

            Assert.Equal(stored.Files, read.Files);
            Assert.Empty(read.AdditionalFiles);
        }

        [Fact]
        public void FdtExtensionParsesStoredDtmInfoAndTypeInfo()
        {
            var stored = new Fdt2SpecificExtension
            {
                DtmInfo = new DtmInfo { Name = "Dtm", Version = new Version(1, 2) },
                TypeInfo = new ModuleTypeInfo { ModuleClassifications = new List<string> { "IO" } }
            };

            var read = new Fdt2SpecificExtension { DtmInfoJson = stored.DtmInfoJson, TypeInfoJson = stored.TypeInfoJson };

            Assert.Equal("Dtm", read.DtmInfo.Name);
            // new Version(1, 2) leaves Build and Revision undefined (-1), so the expected value is
            // written with four parts, as the round trip through JSON returns them.
            Assert.Equal(new Version(1, 2, 0, 0), read.DtmInfo.Version);
            Assert.IsType<ModuleTypeInfo>(read.TypeInfo);
            // An empty JSON object yields a BlockTypeInfo, while the stored ModuleTypeInfo comes
            // back as ModuleTypeInfo, so the concrete type follows the JSON content.
            Assert.IsType<BlockTypeInfo>(new Fdt2SpecificExtension { TypeInfoJson = "{}" }.TypeInfo);
        }
    }
}
