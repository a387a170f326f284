/*
 * Round-trips one row with a semicolon delimiter: the reader returns each field with the writer's
 * quotes still on it, then null once no rows remain.
 */
using System.Collections.Generic;
using System.IO;
using Telsarel.Core.Shared;
using Xunit;

namespace Telsarel.Core.Tests
{
    public class CsvTests
    {
        [Fact]
        public void WrittenRowsAreReadBackQuotedAndSplitAtTheDelimiter()
        {
            var path = Path.GetTempFileName();
            using (var writer = new CsvFileWriter(path, ";"))
                writer.WriteRow(new List<string> { "Time", "Value" });

            using (var reader = new CsvFileReader(path, ";"))
            {
                Assert.Equal(new[] { "\"Time\"", "\"Value\"" }, reader.ReadRow());
                Assert.Null(reader.ReadRow());
            }
        }
    }
}
