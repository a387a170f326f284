/*
 * Describes a disposable project database file that can be created, opened in an access mode,
 * saved and queried for its state.
 */
using System;
using OEMFDTContainer.Runtime;

namespace SydaRio.FdtContainer.DbAdapter.FileOperation
{
  internal interface IDbFile : IDisposable
  {
    IDataManager DbConnection { get; }

    void CreateNew();
    bool OpenFile(DataAccessModeEnum dataAccessMode);
    void SaveFile();
    ProjectFileState GetProjectFileState();
  }
}
