using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Telsarel.Core.Shared
{
    /// <summary>
    /// Writes UTF-8 text and truncates or creates the file at the path; dispose it to flush and
    /// close the stream.
    /// </summary>
    public class CsvFileWriter : IDisposable
    {
        private readonly StreamWriter _writer;
        private readonly string _delimiter;

        public CsvFileWriter(string path, string delimiter)
        {
            _writer = new StreamWriter(new FileStream(path, FileMode.Create), Encoding.UTF8);
            _delimiter = delimiter;
        }

        public void Dispose()
        {
            _writer.Dispose();
        }

        /// <summary>
        /// Every field is wrapped in double quotes, but quotes inside a value are written
        /// unescaped.
        /// </summary>
        public void WriteRow(List<string> columns)
        {
            if (columns == null)
                throw new ArgumentNullException("columns");

            for (int i = 0; i < columns.Count; i++)
            {
                if (i > 0)
                    _writer.Write(_delimiter);
                _writer.Write("\"");
                _writer.Write(columns[i]);
                _writer.Write("\"");
            }
            _writer.WriteLine();
        }

        /// <summary>
        /// Writes raw text with no quoting and no line break.
        /// </summary>
        public void WriteText(string text)
        {
            _writer.Write(text);
        }
    }
}
