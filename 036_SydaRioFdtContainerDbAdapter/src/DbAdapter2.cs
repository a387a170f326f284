using System;
using System.Collections.Generic;
using SydaRio.FdtContainer.DbAdapter.FileOperation;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;

namespace SydaRio.FdtContainer.DbAdapter
{
    /// <summary>
    /// The DB adapter the container works with: one project file at a time, its projects through
    /// the project manager, and the DTM catalogue beside it.
    /// </summary>
    public sealed class DbAdapter2 : IDisposable
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DbAdapter2"/> class.
        /// </summary>
        /// <param name="dtmCatalogueLocation">The DTM catalogue file; its icons and bitmaps are kept beside it.</param>
        /// <param name="bulkDataPath">The root of the projects' bulk data folders.</param>
        public DbAdapter2(string dtmCatalogueLocation, string bulkDataPath)
        {
            _dtmCatalogueLocation = dtmCatalogueLocation;
            _projectManager = new ProjectManager { BulkDataPath = bulkDataPath };
        }
        #endregion

        #region Property
        /// <summary>
        /// Gets the names of the projects of the open project file.
        /// </summary>
        public IList<string> ProjectNames
        {
            get { return _projectManager.ProjectNames; }
        }
        #endregion

        #region Project file
        /// <summary>
        /// Tells whether a file can be opened as a project file.
        /// </summary>
        public ProjectFileState GetProjectFileState(string fileName)
        {
            using (var dbFile = new DbFile(fileName))
            {
                return dbFile.GetProjectFileState();
            }
        }

        /// <summary>
        /// Creates a new project file and opens it for reading and writing.
        /// </summary>
        public void CreateProjectFile(string fileName)
        {
            var dbFile = new DbFile(fileName);
            dbFile.CreateNew();
            OpenProjectFile(dbFile, DataAccessModeEnum.DataAccessModeReadWrite);
        }

        /// <summary>
        /// Opens a project file and reads its project list; false when it cannot be opened.
        /// </summary>
        public bool OpenProjectFile(string fileName, DataAccessModeEnum dataAccessMode)
        {
            return OpenProjectFile(new DbFile(fileName), dataAccessMode);
        }

        /// <summary>
        /// Writes every project, pending deletes first, into the open project file.
        /// </summary>
        public void SaveProjectFile()
        {
            _projectManager.SaveProjects();
            _dbFile.SaveFile();
        }

        /// <summary>
        /// Writes one project (or its pending delete) into the open project file.
        /// </summary>
        public void FlushProject(string projectName)
        {
            _projectManager.FlushSingleProject(projectName);
            _dbFile.SaveFile();
        }

        /// <summary>
        /// Writes every project into a new project file, which then becomes the open one.
        /// </summary>
        public void SaveProjectFileAs(string fileName)
        {
            _projectManager.LoadProjectsForSaveAs();
            var target = new DbFile(fileName);
            target.CreateNew();
            if (!target.OpenFile(DataAccessModeEnum.DataAccessModeReadWrite))
            {
                target.Dispose();
                throw new OEMFDTContainer.Runtime.Callbacks.Exceptions.DbAdapter2Exception("The new project file cannot be opened.");
            }
            _projectManager.SaveProjectsAs(target.DbConnection);
            target.SaveFile();
            _dbFile.Dispose();
            _dbFile = target;
        }

        /// <summary>
        /// Closes the open project file; unsaved changes are dropped.
        /// </summary>
        public void CloseProjectFile()
        {
            _projectManager.Close();
            if (_dbFile != null)
            {
                _dbFile.Dispose();
                _dbFile = null;
            }
        }
        #endregion

        #region Projects
        /// <summary>
        /// Creates a project; it is written into the file at the next save.
        /// </summary>
        public IProjectRecord2 CreateProjectRecord(string projectName, UserInformation userInformation)
        {
            return _projectManager.CreateProject(projectName, userInformation);
        }

        /// <summary>
        /// Opens a project; null, with the users holding it, when the access mode is refused.
        /// Disposing the record closes it.
        /// </summary>
        public IProjectRecord2 OpenProjectRecord(string projectName, UserInformation userInformation, DataAccessModeEnum dataAccessMode,
            out UserInformation[] competitiveUsers)
        {
            return _projectManager.OpenProject(projectName, userInformation, dataAccessMode, out competitiveUsers);
        }

        /// <summary>
        /// Deletes a project; a project that is in the file is deleted there at the next save.
        /// </summary>
        public void DeleteProjectRecord(string projectName)
        {
            _projectManager.DeleteProject(projectName);
        }

        /// <summary>
        /// Gets the DTM catalogue record.
        /// </summary>
        public IDtmCatalogRecord3 GetDtmCatalogRecord()
        {
            return new DTMCatalogRecord(_dtmCatalogueLocation);
        }
        #endregion

        public void Dispose()
        {
            CloseProjectFile();
        }

        #region Function
        private bool OpenProjectFile(DbFile dbFile, DataAccessModeEnum dataAccessMode)
        {
            CloseProjectFile();
            if (!dbFile.OpenFile(dataAccessMode))
            {
                dbFile.Dispose();
                return false;
            }
            _dbFile = dbFile;
            _projectManager.Open(dbFile.DbConnection);
            return true;
        }
        #endregion

        #region Fields
        private readonly ProjectManager _projectManager;
        private readonly string _dtmCatalogueLocation;
        private IDbFile _dbFile;
        #endregion
    }
}
