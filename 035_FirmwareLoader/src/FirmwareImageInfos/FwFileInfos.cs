/*
 * Holds one shared description of a firmware package and cuts its image files into 1024-byte
 * blocks. Deserialize reads an XML file, takes the parameterID, version and count attributes of
 * /FirmwareLoader/FirmwareImages, then builds ImageInformation through XmlHelper. ImageFileNames
 * is filled from outside with the paths of unpacked files. GetFirmwareContent pairs each image
 * name with one of those paths, so Deserialize and the filling of ImageFileNames must both happen
 * before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Firmware_Loader.FirmwareImageInfos
{
/// <summary>
/// FwFileInfos class is a singleton
/// </summary>
internal class FwFileInfos
{
  #region constant
  private const int Maxdata = 1024;
  #endregion
  
  #region constructor
  private FwFileInfos()
  {
    ImageFileNames   = new List<string>();
    ImageInformation = new Dictionary<string, FwImageInfos>();
  }
  #endregion
  
  #region singleton  
  private static readonly FwFileInfos MyInstance = new FwFileInfos();

  public static FwFileInfos Instance
  {
    get
    {
      return MyInstance;
    }
  }

  #endregion

  #region properties
  internal List<String> ImageFileNames
  {
    get; set;
  }

  internal int Count
  {
    get; private set;
  }
  
  internal String ParameterId 
  {
    get; private set;
  }
  
  internal String Desciption 
  {
    get; set;
  }
  
  internal String Version
  {
    get; private set;
  }
  #endregion

  internal Dictionary<String, FwImageInfos> ImageInformation
  {
    get;
    private set;
  }

  #region methods
  /// <summary>
  /// An empty or null file name yields empty text, which ExtractParameterId skips but the version
  /// and count steps still receive.
  /// </summary>
  internal void Deserialize(string xmlFileName)
  {
    string xmlInformation = ReadXmlInformation(xmlFileName);
    
    ExtractParameterId(xmlInformation);
    ExtractVersion(xmlInformation);
    ExtractImageCount(xmlInformation);
    
    ImageInformation = new XmlHelper().CreateFwImageList(xmlInformation);
  }
  
  private string ReadXmlInformation(string xmlFileName)
  {
    string xml = string.Empty;
    if (!string.IsNullOrEmpty(xmlFileName))
    {
      xml = ReadFromFile(xmlFileName);
    }
    return xml;
  }

  private string ReadFromFile(string xmlFileName)
  {
    string content;
    try
    {
      var reader = new StreamReader(xmlFileName);
      content = reader.ReadToEnd();
      reader.Close();
    }
    catch (Exception e)
    {
      Console.WriteLine(e.Message);
      throw; 
    }

    return content;
  }
  
  private void ExtractParameterId(string xml)
  {
    if (!String.IsNullOrEmpty(xml))
    {
      var help = new XmlHelper();
      ParameterId = help.ReadAttribute(xml, "/FirmwareLoader/FirmwareImages", "parameterID");
    }
  }
    
  private void ExtractVersion(string xml)
  {    
    var help = new XmlHelper();
    Version = help.ReadAttribute(xml, "/FirmwareLoader/FirmwareImages", "version");  
  }
  
  internal void ExtractImageCount(string xml)
  {
    var help = new XmlHelper();
    var countText = help.ReadAttribute(xml, "/FirmwareLoader/FirmwareImages", "count");
    try
    {
      // Convert.ToUInt16 turns null into 0, throws FormatException for non-numeric text and
      // OverflowException outside 0 to 65535.
      Count = Convert.ToUInt16(countText);
    }
    catch (Exception e)
    {
      Console.WriteLine(e.Message);
      throw;
    }
  }

  internal Dictionary<string, List<byte[]>> GetFirmwareContent()
  {
    var imageNames = ImageInformation.Select(pair => pair.Value.Name);
    // ToDictionary throws ArgumentException if two images share a name, since the name is the key.
    return imageNames.ToDictionary(file => file, GetFileContent);
  }

  private List<byte[]> GetFileContent(string fileName)
  {
    // A path whose file name equals the name is preferred. Otherwise the file is matched by
    // substring, and the first file path in the list that contains the name is used.
    string match = null;
    foreach (String s in Instance.ImageFileNames)
    {
      if (string.Equals(Path.GetFileName(s), fileName, StringComparison.OrdinalIgnoreCase))
      {
        match = s;
        break;
      }
      // Example: for name app.bin and the paths t/app.bin.old then t/app.bin, the first is kept as
      // a substring match until the second matches exactly and ends the loop; with no match the
      // bare name is opened relative to the working directory.
      if (match == null && s.Contains(fileName))
      {
        match = s;
      }
    }
    if (match != null)
    {
      fileName = match;
    }
    
    // A missing file gives an empty buffer and so an empty block list rather than an exception.
    byte[] buffer = ReadFile(fileName);
    {
      List<byte[]> pieces = new List<byte[]>();
      int dataSize = buffer.Length;

      int cPiece = GetPieces(dataSize);

      for (int i = 0; i < cPiece; i++)
      {
        var piece = buffer.Skip(Maxdata * i).Take(Maxdata).ToArray();
  		
        if (piece.Length < Maxdata)
        {
          piece = Fillup(piece);
        }

        pieces.Add(piece);
      }

      return pieces;
    }
  }
  
  private int GetPieces(int fileSize)
  {
    // Rounds up: 2500 bytes give 2 whole blocks plus a remainder of 452, so 3 blocks; 2048 gives
    // exactly 2 and 0 gives 0.
    int pieces = fileSize / Maxdata;
    if (fileSize % Maxdata != 0)
    {
      pieces++;
    }
    
    return pieces;
  }
  
  /// <summary>
  /// Fills the array up.
  /// </summary>
  /// <param name="data">Data to be filled.</param>
  /// <returns>array of bytes.</returns>
  private byte[] Fillup(byte[] data)
  {
    // The block starts as all 0xFF and the short data is copied to its front, so 452 data bytes
    // are followed by 572 bytes of 0xFF.
    var bytes = new byte[Maxdata];
    InitArray(bytes);
    
    if (data != null && data.Length < Maxdata)
    {
      data.CopyTo(bytes, 0);   
    }
    return bytes; 
  }

  private void InitArray(byte[] data)
  {
    if (data != null)
    {
      for (int i = 0; i < data.Length; i++)
      {
        data[i] = 0xFF;
      }
    }
  }
  
  /// <summary>
  /// Reads an entire file as byte array.
  /// </summary>
  /// <param name="path">Filename with complete path to read.</param>
  private byte[] ReadFile(String path)
  {   
    byte[] buffer= new byte[0];
    
    if (File.Exists(path))
    {
      FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
      try
      {
        int length = (int)fileStream.Length;
        buffer     = new byte[length];
        int count;
        int sum    = 0;

        // Read may return fewer bytes than asked for, so it is repeated at the advancing offset
        // until it returns 0 at the end of the file.
        while ((count = fileStream.Read(buffer, sum, length - sum)) > 0)
        {
          sum += count;
        }
      }
      finally
      {
        fileStream.Close();
      }
    }
      
    return buffer;
  }
  #endregion
}
}
