using System;
using System.Collections.Generic;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;

namespace SydaRio.FdtContainer.DbAdapter
{
  /// <summary>
  /// Supplies device instance data bytes only when called, so reading can be deferred.
  /// </summary>
  internal delegate byte[] DtmInstanceDataReader();

  /// <summary>
  /// Manages the DB DTM file and provides access to its content for a current FdtContainer
  /// </summary>
  internal interface IDataManager : IDisposable
  {
    /// <summary>
    /// Accessor the Access Mode of the connexion
    /// </summary>
    DataAccessModeEnum AccessMode { get; }

    /// <summary>
    /// The selected Project's file path
    /// </summary>
    string ProjectFileName { get; }

    /// <summary>
    /// The collection of projects found in the project file
    /// </summary>
    IEnumerable<ProjectIdentity> Projects { get; }

    /// <summary>
    /// Creates a new database file
    /// </summary>
    void CreateNewProjectFile();

    /// <summary>
    /// Opens the DB connection
    /// </summary>
    bool OpenConnection();

    /// <summary>
    /// Closes the DB connection
    /// </summary>
    void CloseConnection();

    /// <summary>
    /// Creates a project with the given id
    /// </summary>
    /// <param name="projectIdentity">The current project identity</param>
    void CreateProject(ProjectIdentity projectIdentity);

    /// <summary>
    /// Loads the content of the project.
    /// <para>
    /// The topology is loaded, while data is lazy.
    /// </para>
    /// </summary>
    /// <param name="loadForSaveAs">if true, it means that we are loading the source file to save it as</param>
    void LoadProject(IProjectRecord2 projectRecord2, bool loadForSaveAs);

    /// <summary>
    /// Loads all the project and indicates it in the project record.
    /// This method must be called if we plan to change the AccessMode of the project container.
    /// </summary>
    /// <param name="projectRecord2">The project record to load</param>
    void LoadAllProjectData(IProjectRecord2 projectRecord2);

    /// <summary>
    /// Save the content of the project
    /// </summary>
    /// <param name="projectRecord2">The project record to save</param>
    /// <param name="saveAs">Indicates if we are saving as (or we are doing plain old save)</param>
    void SaveProject(IProjectRecord2 projectRecord2, bool saveAs);

    /// <summary>
    /// Deletes the given project from the database
    /// </summary>
    /// <param name="projectIdentity">The project identity to delete</param>
    void DeleteProject(ProjectIdentity projectIdentity);
  }

  /// <summary>
  /// Indicates the state of a database file
  /// </summary>
  public enum ProjectFileState
  {
    /// <summary>
    /// File can be opened for reading and writing.
    /// </summary>
    Valid,
    /// <summary>
    /// File can be opened, but only for reading.
    /// </summary>
    ReadOnly,
    /// <summary>
    /// File cannot be used as a project file.
    /// </summary>
    Invalid
  }

}
