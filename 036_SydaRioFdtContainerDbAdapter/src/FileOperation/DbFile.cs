using System.IO;
using SydaRio.FdtContainer.DbAdapter.Database;
using OEMFDTContainer.Runtime;

namespace SydaRio.FdtContainer.DbAdapter.FileOperation
{
  /// <summary>
  /// A project database file worked on in place: each save of the data manager commits straight
  /// into the file, so SaveFile has nothing left to write.
  /// </summary>
  internal class DbFile : IDbFile
  {
    private readonly string _fileName;
    private DataManager _dataManager;

    public DbFile(string fileName)
    {
      _fileName = fileName;
    }

    public IDataManager DbConnection
    {
      get { return _dataManager; }
    }

    /// <summary>
    /// Writes a new, empty project database file; an existing file is overwritten.
    /// </summary>
    public void CreateNew()
    {
      new DataManager(_fileName, DataAccessModeEnum.DataAccessModeReadWrite).CreateNewProjectFile();
    }

    /// <summary>
    /// Returns false when the file cannot be opened as a project database.
    /// </summary>
    public bool OpenFile(DataAccessModeEnum dataAccessMode)
    {
      Close();
      var dataManager = new DataManager(_fileName, dataAccessMode);
      if (!dataManager.OpenConnection())
      {
        dataManager.Dispose();
        return false;
      }
      _dataManager = dataManager;
      return true;
    }

    public void SaveFile()
    {
    }

    /// <summary>
    /// Valid when the file opens for writing, ReadOnly when it is write protected but opens for
    /// reading, Invalid otherwise.
    /// </summary>
    public ProjectFileState GetProjectFileState()
    {
      if (!File.Exists(_fileName))
      {
        return ProjectFileState.Invalid;
      }
      bool writeProtected = new FileInfo(_fileName).IsReadOnly;
      using (var probe = new DataManager(_fileName, writeProtected ? DataAccessModeEnum.DataAccessModeReadOnly : DataAccessModeEnum.DataAccessModeReadWrite))
      {
        if (!probe.OpenConnection() || probe.Projects == null)
        {
          return ProjectFileState.Invalid;
        }
        try
        {
          probe.Projects.GetEnumerator().MoveNext();
        }
        catch (System.Exception)
        {
          return ProjectFileState.Invalid;
        }
      }
      return writeProtected ? ProjectFileState.ReadOnly : ProjectFileState.Valid;
    }

    public void Dispose()
    {
      Close();
    }

    private void Close()
    {
      if (_dataManager != null)
      {
        _dataManager.CloseConnection();
        _dataManager.Dispose();
        _dataManager = null;
      }
    }
  }
}
