/*
 * Unpacks a gzip-compressed tar archive into a fixed folder temp\Firmware_ACT20C at the root of
 * the current directory's drive and sorts what comes out. The constructor extracts, then scans the
 * top level of that folder: a path containing .xml becomes XmlFileName and every other file is
 * appended to the shared FwFileInfos.Instance.ImageFileNames list. Delete removes the whole
 * folder, and GetFileSize reads file sizes from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;

namespace Firmware_Loader.FirmwareImageInfos
{
/// <summary>
/// Opens taz-files and extracts its content.
/// </summary>
internal class UnzipFwImage
{
  internal UnzipFwImage(string file)
  { 
    string outPath = GetTempDirectory();
    try
    {
      UnTazFile(file, outPath);
    }
    catch (Exception e)
    {
      Console.WriteLine(e.Message);
      throw; 
    } 
    SortUnpackFiles(outPath);
  }

  #region properties
  internal string XmlFileName
  {
    get;
    private set;
  }
  #endregion
  
  #region methods
  private void UnTazFile(string inFile, string outPath)
  {    
    try
    {      
      Stream fileStream = new FileStream(inFile,  FileMode.Open, FileAccess.Read);
      Stream gzipStream = new GZipInputStream(fileStream);
      
      TarInputStream tarStream = new TarInputStream(gzipStream);
      string basePath = Path.GetFullPath(outPath);
      // GetEntryPath relies on this trailing separator; without it a sibling folder such as
      // Firmware_ACT20Cx would pass its prefix check.
      if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
      {
        basePath += Path.DirectorySeparatorChar;
      }
      Directory.CreateDirectory(basePath);

      TarEntry entry;
      while ((entry = tarStream.GetNextEntry()) != null)
      {
        string destination = GetEntryPath(basePath, entry.Name);
        if (entry.IsDirectory)
        {
          Directory.CreateDirectory(destination);
          continue;
        }

        // An archive can list a file before, or without, an entry for its folder, so the parent
        // folder is created here.
        string directory = Path.GetDirectoryName(destination);
        if (!string.IsNullOrEmpty(directory))
        {
          Directory.CreateDirectory(directory);
        }

        using (var output = new FileStream(destination, FileMode.Create, FileAccess.Write))
        {
          tarStream.CopyEntryContents(output);
        }
      }
      tarStream.Close();
      
      fileStream.Close();   
    }
    catch (Exception e)
    {
      Console.WriteLine(e.Message);
      throw;
    }
  }

  private static string GetEntryPath(string basePath, string entryName)
  {
    // Entry names use '/'; leading separators are cut so an absolute entry lands inside basePath,
    // and GetFullPath collapses '..' segments before the check.
    string relative = entryName.Replace('/', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar);
    string fullPath = Path.GetFullPath(Path.Combine(basePath, relative));
    // Any resolved path outside basePath throws, for example '../x'; the second test lets through
    // an entry that resolves to basePath itself, which lacks the trailing separator.
    if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase)
        && !string.Equals(fullPath + Path.DirectorySeparatorChar, basePath, StringComparison.OrdinalIgnoreCase))
    {
      throw new InvalidDataException("Archive entry lies outside the extraction folder: " + entryName);
    }
    return fullPath;
  }
  
  private string GetTempDirectory()
  {
    try
    {
      return Path.Combine(Directory.GetDirectoryRoot(Directory.GetCurrentDirectory()), "temp", "Firmware_ACT20C");
    }
    catch (Exception e)
    {
      Console.WriteLine(e.Message);
      throw;
    }
  }

  private void SortUnpackFiles(string path)
  {   
    List<string> files;

    try
    {
      files = new List<string>(Directory.GetFiles(path));
    }
    catch (Exception e)
    {
      Console.WriteLine(e.Message);
      throw; 
    }
    
    foreach (String file in files)
    {
      // Only top-level files are listed; if several contain .xml, the last one scanned wins.
      if (file.Contains(".xml"))
      {
        XmlFileName = file;
      }
      else
      {
        // Paths are appended and never cleared here, so each new instance adds to whatever an
        // earlier one left in the list.
        FwFileInfos.Instance.ImageFileNames.Add(file);
      }
    }
  }
  
  /// <summary>
  /// Deletes temporary folder and its contents
  /// </summary>
  internal void Delete()
  {
    try
    {
      Directory.Delete(GetTempDirectory(), true);
    }
    catch (Exception e)
    {
      Console.WriteLine(e.Message);
      throw;
    }
  }
  
  internal String GetFileSize(string filename)
  {
    var fileSize = String.Empty;
    var path = GetTempDirectory();

    try
    {
      var fInfo = new FileInfo(Path.Combine(path, filename));
      // The length comes back as decimal text; on any failure the message is logged and an empty
      // string is returned instead of an exception.
      fileSize = Convert.ToString(fInfo.Length);
    }
    catch (Exception e)
    {
      Console.WriteLine(e.Message);
    }
      
    return fileSize;
  }
  #endregion
}
}
