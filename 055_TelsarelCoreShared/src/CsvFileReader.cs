using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Telsarel.Core.Shared
{
    /// <summary>
    /// Reads a UTF-8 file one line at a time; dispose it to close the stream.
    /// </summary>
    public class CsvFileReader : IDisposable
    {
        private readonly StreamReader _reader;
        private readonly string _delimiter;
        private string _currLine;

        public CsvFileReader(string path, string delimiter)
        {
            _reader = new StreamReader(path, Encoding.UTF8);
            _delimiter = delimiter;
        }

        public void Dispose()
        {
            _reader.Dispose();
        }

        /// <summary>
        /// Returns null at end of file. Quoted fields are split as they are, and quote characters
        /// stay in the values.
        /// </summary>
        public List<string> ReadRow()
        {
            _currLine = _reader.ReadLine();
            if (_currLine == null)
                return null;
            // Convert.ToChar throws unless the delimiter is exactly one character long.
            return _currLine.Split(Convert.ToChar(_delimiter)).ToList();
        }
    }
}
