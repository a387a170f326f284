using System.Collections.Generic;
using System.Linq;
using OEMFDTContainer.Runtime;

namespace SydaRio.FdtContainer.DbAdapter
{
    /// <summary>
    /// Project manager.
    /// </summary>
    internal class ProjectManager
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectManager"/> class.
        /// </summary>
        public ProjectManager()
        {
            // Holds the known projects by name. Deleting a project that is already in the database
            // is deferred until the next save.
            _projectsLock = new object();
            _projects = new Dictionary<string, ProjectItem>();
            _delayDeleteProjects = new List<ProjectItem>();
        }
        #endregion

        #region Property
        /// <summary>
        /// Gets the project names.
        /// </summary>
        /// <value>The project names.</value>
        public List<string> ProjectNames
        {
            get
            {
                lock (_projectsLock)
                {
                    return _projects.Values.Select(item => item.Name).ToList();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether [has opened project].
        /// </summary>
        /// <value><c>true</c> if [has opened project]; otherwise, <c>false</c>.</value>
        public bool HasOpenedProject
        {
            get
            {
                lock (_projectsLock)
                {
                    return _projects.Values.Any(item => item.Opened);
                }
            }
        }

        /// <summary>
        /// Gets or sets the bulk data path.
        /// </summary>
        /// <value>The bulk data path.</value>
        public string BulkDataPath { get; set; }

        #endregion

        #region Opreation
        /// <summary>
        /// Opens the specified data manager.
        /// </summary>
        /// <param name="dataManager">The data manager.</param>
        public void Open(IDataManager dataManager)
        {
            _dataManager = dataManager;
            LoadProjectList();
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
        {
            _dataManager = null;
            lock (_projectsLock)
            {
                // Deferred deletes belong to the closed database, so they are dropped with it.
                _delayDeleteProjects.Clear();
                _projects.Clear();
            }
        }

        /// <summary>
        /// Loads the projects for save as.
        /// </summary>
        public void LoadProjectsForSaveAs()
        {
            lock (_projectsLock)
            {
                foreach (var item in _projects.Values)
                {
                    item.LoadForSaveAs(_dataManager);
                }
            }
        }

        /// <summary>
        /// Saves the projects.
        /// </summary>
        public void SaveProjects()
        {
            lock (_projectsLock)
            {
                // Deferred deletes run before saves, so a project deleted and then re-created
                // under the same name is removed from the database before the new one is written.
                foreach (var item in _delayDeleteProjects)
                {
                    item.Delete(_dataManager);
                }
                _delayDeleteProjects.Clear();

                foreach (var item in _projects.Values)
                {
                    item.Save(_dataManager);
                }
            }
        }
        /// <summary>
        /// Writes out one project by name. A pending delete takes priority over a save for the same
        /// name, and an unknown name does nothing.
        /// </summary>
        public void FlushSingleProject(string name)
        {
            lock (_projectsLock)
            {
                ProjectItem findProject = _delayDeleteProjects.Where(it => it.Name == name).FirstOrDefault();
                if(findProject != null)
                {
                    findProject.Delete(_dataManager);
                    _delayDeleteProjects.Remove(findProject);
                }
                else
                {
                    if(_projects.ContainsKey(name))
                    {
                        _projects[name].Save(_dataManager);
                    }
                }
            }
        }
        /// <summary>
        /// Saves the projects as.
        /// </summary>
        /// <param name="dataManager">The data manager.</param>
        public void SaveProjectsAs(IDataManager dataManager)
        {
            // Later saves go to the new database, because the saved-as target becomes the current
            // data manager.
            _dataManager = dataManager;
            lock (_projectsLock)
            {
                // Deferred deletes belong to the old database. The target database never got those
                // projects, so the list is dropped without running it.
                _delayDeleteProjects.Clear();
                foreach (var item in _projects.Values)
                {
                    item.SaveAs(_dataManager);
                }
            }
        }

        /// <summary>
        /// Projects the exists.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>True if exist.</returns>
        public bool ProjectExists(string name)
        {
            lock (_projectsLock)
            {
                return _projects.ContainsKey(name);
            }
        }

        /// <summary>
        /// Projects the opened.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>True if opened.</returns>
        public bool ProjectOpened(string name)
        {
            lock (_projectsLock)
            {
                return _projects.ContainsKey(name) && _projects[name].Opened;
            }
        }

        /// <summary>
        /// Creates the project.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="userInformation">The user information.</param>
        /// <returns>Project record.</returns>
        public ProjectRecord2 CreateProject(string name, UserInformation userInformation)
        {
            ProjectItem projectItem;
            lock (_projectsLock)
            {
                projectItem = new ProjectItem(name, BulkDataPath);
                // Dictionary.Add throws on a name that already exists, so callers should check
                // ProjectExists first.
                _projects.Add(name, projectItem);
            }
            return projectItem.Create(userInformation);
        }

        /// <summary>
        /// Opens the project.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="userInformation">The user information.</param>
        /// <param name="dataAccessMode">The data access mode.</param>
        /// <param name="competitiveUser">The competitive user.</param>
        /// <returns>Project record.</returns>
        public ProjectRecord2 OpenProject(string name, UserInformation userInformation, DataAccessModeEnum dataAccessMode, out UserInformation[] competitiveUser)
        {
            ProjectItem projectItem;
            lock (_projectsLock)
            {
                // An unknown name throws KeyNotFoundException.
                projectItem = _projects[name];
            }

            return projectItem.Open(_dataManager, userInformation, dataAccessMode, out competitiveUser);
        }

        /// <summary>
        /// Deletes the project.
        /// </summary>
        /// <param name="name">The name.</param>
        public void DeleteProject(string name)
        {
            lock (_projectsLock)
            {
                var projectItem = _projects[name];
                // Projects that exist only in memory are deleted at once. Projects in the database
                // are removed from the list now but deleted from the database only on the next
                // save.
                if (projectItem.InDatabase)
                {
                    _delayDeleteProjects.Add(projectItem);
                }
                else
                {
                    projectItem.Delete(_dataManager);
                }
                _projects.Remove(name);
            }
        }
        #endregion

        #region Function
        /// <summary>
        /// Loads the project list.
        /// </summary>
        private void LoadProjectList()
        {
            lock (_projectsLock)
            {
                // Any in-memory-only projects are discarded when the list is reloaded from the
                // database.
                _projects.Clear();
                var allProjects = _dataManager.Projects;
                if (null == allProjects)
                {
                    return;
                }
                foreach (var projectIdentity in allProjects)
                {
                    // Duplicate project names coming from the database would make Add throw.
                    _projects.Add(projectIdentity.Name, new ProjectItem(projectIdentity, BulkDataPath));
                }
            }
        }
        #endregion

        #region Fields

        private IDataManager _dataManager;

        private readonly Dictionary<string, ProjectItem> _projects;
        private readonly object _projectsLock;
        private readonly List<ProjectItem> _delayDeleteProjects;
        #endregion
    }
}
