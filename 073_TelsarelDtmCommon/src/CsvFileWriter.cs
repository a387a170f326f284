using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Telsarel.Dtm.Common
{
    /// <summary>
    /// Class to write data to CSV file.
    /// It implements IDisposable interface so that it could use in "using" block to dispose the resources.
    /// </summary>
    public class CsvFileWriter : IDisposable
    {
        private readonly string Delimiter;
        private readonly StreamWriter Writer;

        /// <summary>
        /// Constructor of create a Csv file and open it in write mode.
        /// </summary>
        /// <param name="path">Location path and file name.</param>
        /// <param name="delimiter">Stetting Csv file's data delimiter, some countries use comma (",") some country use semi-colon (";") or others. </param>
        public CsvFileWriter(String path, String delimiter)
        {
            // FileMode.Create overwrites an existing file of the same name. Encoding.UTF8 writes a
            // byte order mark first, which the reader's UTF8 StreamReader skips.
            Writer = new StreamWriter(new FileStream(path, FileMode.Create), Encoding.UTF8);
            Delimiter = delimiter;
        }

        /// <summary>
        /// This class needs to release unmanaged resources.
        /// To make sure writer will be disposed.
        /// </summary>
        public void Dispose()
        {
            Writer.Dispose();
        }

        /// <summary>
        /// Write a row of data into CSV file. 
        /// </summary>
        /// <param name="columns">String list of the element of a row.</param>
        public void WriteRow(List<string> columns)
        {
            if (columns == null)
            {
                throw new ArgumentNullException("columns");
            }
            for (var i = 0; i < columns.Count; i++)
            {
                // The delimiter goes only between fields, so ["a","b"] with ";" becomes "a";"b",
                // and an empty list writes a bare line break.
                if (i > 0)
                {
                    Writer.Write(Delimiter);
                }
                // Every field is enclosed in quotes so that a delimiter inside a value, such as
                // 1;5 with ";" as delimiter, stays one field when TextFieldParser reads it back.
                Writer.Write("\"");
                Writer.Write(columns[i]?.Replace("\"", "\"\""));
                Writer.Write("\"");
            }
            Writer.WriteLine();
        }

        /// <summary>
        /// Writes the text as it is, with no quotes, delimiter or line break.
        /// </summary>
        public void WriteText(string text)
        {
            Writer.Write(text);
        }
    }

    /// <summary>
    /// Read data from a CSV file and put in to a string list.
    /// Every row will be a List<string> elemant.
    /// </summary>
    public class CsvFileReader : IDisposable
    {
        private readonly string Delimiter;
        private readonly StreamReader Reader;

        /// <summary>
        /// Constructor to create a Csv file reader.
        /// </summary>
        /// <param name="path">Location path and file name.</param>
        /// <param name="delimiter">Stetting Csv file's data delimiter, some countries use comma (",") some country use semi-colon (";") or others. </param>
        public CsvFileReader(String path, String delimiter)
        {
            Reader = new StreamReader(path, Encoding.UTF8);
            Delimiter = delimiter;
        }

        /// <summary>
        /// This class needs to release unmanaged resources.
        /// To make sure reader will be disposed.
        /// </summary>
        public void Dispose()
        {
            Reader.Dispose();
        }

        /// <summary>
        /// Get the row list in CSV file. 
        /// </summary>
        /// <returns>String list of the element of a row. </returns>
        public List<string> ReadRow()
        {
            // A record is exactly one line of the file.
            CurrLine = Reader.ReadLine();
            if (CurrLine == null)
            {
                return null;
            }
            var parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(new StringReader(CurrLine))
            {
                TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited
            };
            parser.SetDelimiters(Delimiter);
            List<string> output = null;
            // TextFieldParser skips blank lines, so an empty line returns null just as the end of
            // the file does. Any other line yields one record.
            while (!parser.EndOfData)
            {
                output = parser.ReadFields().ToList();
            }

            return output;
        }

        private string CurrLine;
        private int CurrPos;
    }
}
