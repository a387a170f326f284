using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.FirmwareUpdate.Image
{
    /// <summary>
    /// All information parsed from the firmware image
    /// </summary>
    internal class FwFileInfos
    {
        /// <summary>The maximum data</summary>
        private const int Maxdata = 1024;

        /// <summary>
        /// The instance
        /// </summary>
        private static readonly FwFileInfos MyInstance = new FwFileInfos();

        /// <summary>
        /// Prevents a default instance of the <see cref="FwFileInfos"/> class from being created.
        /// </summary>
        private FwFileInfos()
        {
            // The file list is kept for the life of the process; each LoadImage adds to it and
            // never clears it.
            ImageFileNames = new List<string>();
            ImageInformation = new Dictionary<string, FwImageInfos>();
        }

        /// <summary>
        /// Gets this instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static FwFileInfos Instance
        {
            get { return MyInstance; }
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>
        /// The count.
        /// </value>
        internal int Count { get; private set; }

        /// <summary>
        /// Gets the desciption.
        /// </summary>
        /// <value>
        /// The desciption.
        /// </value>
        internal string Desciption { get; private set; }

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>
        /// The name of the file containing the firmware images.
        /// </value>
        internal List<string> ImageFileNames { get; set; }

        /// <summary>
        /// Gets the image information.
        /// </summary>
        /// <value>
        /// The image information.
        /// </value>
        internal Dictionary<string, FwImageInfos> ImageInformation { get; private set; }

        /// <summary>
        /// Gets the parameter id.
        /// </summary>
        /// <value>
        /// The parameter id.
        /// </value>
        internal string ParameterId { get; private set; }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        internal string Version { get; private set; }

        /// <summary>
        /// Do parsing of xml and set all attributes accordingly.
        /// </summary>
        internal void Deserialize(string xmlFileName)
        {
            var xml = ReadXmlInformation(xmlFileName);
            ExtractParameterId(xml);
            ExtractVersion(xml);
            ExtractImageCount(xml);
            ExtractDescriptor(xml);
            // Only images marked useforupdate are kept, keyed by name; a duplicate name makes
            // ToDictionary throw.
            ImageInformation = new XmlHelper().CreateFwImageList(xml);
        }

        /// <summary>
        /// Extracts the image count.
        /// </summary>
        /// <param name="xml">The xml.</param>
        internal void ExtractImageCount(string xml)
        {
            var xmlHelper = new XmlHelper();
            var count = xmlHelper.ReadAttribute(xml, "/FirmwareLoader/FirmwareImages", "count");

            try
            {
                // A count above 65535 or a value that is not a number throws; an empty attribute
                // converts to 0.
                Count = Convert.ToUInt16(count);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }
        }

        /// <summary>
        /// Gets the firmware content. Attention, names of binary files and name of description have to be the same!
        /// </summary>
        /// <returns>Byte array</returns>
        internal Dictionary<string, List<byte[]>> GetFirmwareContent()
        {
            // Each name from the XML is looked up against the unpacked file paths.
            return ImageInformation.Select(pair => pair.Value.Name).ToDictionary(file => file, GetFileContent);
        }

        /// <summary>
        /// Fills up until size is matching.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>A fixed sized byte array containing also 0xff</returns>
        private static byte[] Fillup(byte[] data)
        {
            var fillup = new byte[Maxdata];
            InitArray(fillup);

            // Data of exactly 1024 bytes or more is not copied, so the result would be all 0xFF;
            // callers only pass shorter blocks.
            if (data != null && data.Length < Maxdata)
            {
                data.CopyTo(fillup, 0);
            }

            return fillup;
        }

        /// <summary>
        /// Gets the file content.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>Byte array containing the binary stream</returns>
        private static List<byte[]> GetFileContent(string fileName)
        {
            var path = fileName;
            foreach (var currimage in Instance.ImageFileNames)
            {
                // The file name must equal the image name; the last matching path wins.
                if (string.Equals(Path.GetFileName(currimage), fileName, StringComparison.Ordinal))
                    path = currimage;
            }

            var data = ReadFile(path);
            var fileContent = new List<byte[]>();

            // Example: 2500 bytes gives three blocks, and the last 452 bytes are padded to 1024
            // with 0xFF.
            for (var i = 0; i < GetPieces(data.Length); i++)
            {
                var elem = data.Skip(Maxdata * i).Take(Maxdata).ToArray();

                if (elem.Length < Maxdata)
                {
                    elem = Fillup(elem);
                }

                fileContent.Add(elem);
            }

            return fileContent;
        }

        /// <summary>
        /// Gets the pieces.
        /// </summary>
        /// <param name="fileSize">Size of the file.</param>
        /// <returns>Number of 1024 byte modulo chunks</returns>
        private static int GetPieces(int fileSize)
        {
            // Rounds up: 2048 gives 2 and 2049 gives 3; an empty file gives 0 blocks.
            var pieces = fileSize / Maxdata;

            if (fileSize % Maxdata != 0)
            {
                pieces++;
            }

            return pieces;
        }

        /// <summary>
        /// Init byte array with 0xFF values.
        /// </summary>
        /// <param name="data">byte array</param>
        private static void InitArray(byte[] data)
        {
            if (data != null)
            {
                for (var i = 0; i < data.Length; i++)
                    data[i] = 0xFF;
            }
        }

        /// <summary>
        /// Reads a file and converts it to binary values.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>Byte array containing file information</returns>
        private static byte[] ReadFile(string path)
        {
            var buff = new byte[0];

            // A missing file gives an empty array, so no packets are built for it.
            if (File.Exists(path))
            {
                var fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                try
                {
                    var numbBytesToRead = (int)fs.Length;
                    buff = new byte[numbBytesToRead];
                    int numBytesRead;
                    var sumBytesRead = 0;

                    // Read may return fewer bytes than requested, so it loops until the stream is
                    // finished.
                    while ((numBytesRead = fs.Read(buff, sumBytesRead, numbBytesToRead - sumBytesRead)) > 0)
                    {
                        sumBytesRead += numBytesRead;
                    }
                }
                finally
                {
                    fs.Close();
                }
            }

            return buff;
        }

        /// <summary>
        /// Reads from file.
        /// </summary>
        /// <returns>Returns file as string.</returns>
        private static string ReadFromFile(string xmlFileName)
        {
            string xml;

            try
            {
                var streamReader = new StreamReader(xmlFileName);
                xml = streamReader.ReadToEnd();
                streamReader.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }

            return xml;
        }

        /// <summary>
        /// Reads the XML information.
        /// </summary>
        /// <param name="xmlFileName">Name of the XML file.</param>
        /// <returns>Firmware informations.</returns>
        private static string ReadXmlInformation(string xmlFileName)
        {
            var xml = string.Empty;
            // An empty name gives empty XML, and the later parsing of it throws.
            if (!string.IsNullOrEmpty(xmlFileName))
            {
                xml = ReadFromFile(xmlFileName);
            }

            return xml;
        }

        /// <summary>
        /// Extracts the parameter id.
        /// </summary>
        /// <param name="xml">The XML string.</param>
        private void ExtractParameterId(string xml)
        {
            if (!string.IsNullOrEmpty(xml))
            {
                var xmlHelper = new XmlHelper();
                ParameterId = xmlHelper.ReadAttribute(xml, "/FirmwareLoader/FirmwareImages", "parameterID");
            }
        }

        /// <summary>
        /// Extracts the version.
        /// </summary>
        /// <param name="xml">The XML string.</param>
        private void ExtractVersion(string xml)
        {
            var xmlHelper = new XmlHelper();
            Version = xmlHelper.ReadAttribute(xml, "/FirmwareLoader/FirmwareImages", "version");
        }

        /// <summary>
        /// Extracts the descriptor.
        /// </summary>
        /// <param name="xml">The XML string.</param>
        private void ExtractDescriptor(string xml)
        {
            var xmlHelper = new XmlHelper();
            Desciption = xmlHelper.ReadAttribute(xml, "/FirmwareLoader/FirmwareImages", "descriptor");
        }
    }
}
