using System;
using SydaRio.FdtContainer.DbAdapter.Exceptions;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;

namespace SydaRio.FdtContainer.DbAdapter
{
    /// <summary>
    /// Project record.
    /// </summary>
    internal class ProjectRecord2 :
        DBRecord2,
        IProjectRecord2,
        IDisposable
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectRecord2"/> class.
        /// </summary>
        /// <param name="projectIdentity">The project identity.</param>
        /// <param name="userInformation">The user information.</param>
        /// <param name="dataAccessMode">The data access mode.</param>
        /// <param name="bulkDataPath">The bulk data path.</param>
        public ProjectRecord2(ProjectIdentity projectIdentity, UserInformation userInformation, DataAccessModeEnum dataAccessMode,
            string bulkDataPath)
        {
            ProjectName = projectIdentity.Name;
            ProjectID = projectIdentity.Id.ToString();
            AccessMode = dataAccessMode;
            User = userInformation;
            // The root path is null unless the given path is absolute. Each project gets its own
            // subfolder named by its id.
            BulkDataRootPath = BuildBulkDataRootPath(bulkDataPath);
            DTMTable = new DTMTable2();
            TopologyTable = new TopologyTable2();

            _projectDataLock = new object();
            _customAttributesLock = new object();
            // A new record starts dirty, so it is written on the first save. Loading through the
            // Internal setters clears the flag.
            _isDirty = true;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the user.
        /// </summary>
        /// <value>The user.</value>
        public UserInformation User { get; private set; }

        /// <summary>
        /// Gets the access mode.
        /// </summary>
        /// <value>The access mode.</value>
        public DataAccessModeEnum AccessMode { get; private set; }

        /// <summary>
        /// Gets the name of the project.
        /// </summary>
        /// <value>The name of the project.</value>
        public string ProjectName { get; private set; }

        /// <summary>
        /// Gets the project ID.
        /// </summary>
        /// <value>The project ID.</value>
        public string ProjectID { get; private set; }

        /// <summary>
        /// Gets the bulk data root path.
        /// </summary>
        /// <value>The bulk data root path.</value>
        public string BulkDataRootPath { get; private set; }

        /// <summary>
        /// Gets the DTM table.
        /// </summary>
        /// <value>The DTM table.</value>
        public IDTMTable2 DTMTable { get; private set; }

        /// <summary>
        /// Gets the topology table.
        /// </summary>
        /// <value>The topology table.</value>
        public ITopologyTable2 TopologyTable { get; private set; }
        #endregion

        #region Operations
        /// <summary>
        /// Saves the engineering data.
        /// </summary>
        /// <param name="projectData">The project data.</param>
        public void SaveEngineeringData(Byte[] projectData)
        {
            // Callers must lock the record before saving. Unlocked writes throw and raise no
            // change event.
            if (!IsLocked)
            {
                throw new DataRecordNotLockedException(DbAdapterResource.DataRecordNotLockedExceptionCouldNotSaveProjectEngineeringData);
            }

            lock (_projectDataLock)
            {
                _projectData = projectData;
                _isDirty = true;
            }
            // The change event is raised outside the data lock, so handlers can read the record
            // without blocking on it.
            RaiseDataChangedEvent();
        }

        /// <summary>
        /// Loads the engineering data.
        /// </summary>
        /// <returns>Bytes data.</returns>
        public Byte[] LoadEngineeringData()
        {
            return _projectData;
        }

        /// <summary>
        /// Saves the custom attributes.
        /// </summary>
        /// <param name="xmlCustomAttributes">The XML custom attributes.</param>
        public void SaveCustomAttributes(string xmlCustomAttributes)
        {
            if (!IsLocked)
            {
                throw new DataRecordNotLockedException(DbAdapterResource.DataRecordNotLockedExceptionCouldNotSaveProjectCustomAttributes);
            }

            lock (_customAttributesLock)
            {
                _customAttributes = xmlCustomAttributes;
                _isDirty = true;
            }
            RaiseDataChangedEvent();
        }

        /// <summary>
        /// Loads the custom attributes.
        /// </summary>
        /// <returns>Xml data.</returns>
        public string LoadCustomAttributes()
        {
            return _customAttributes;
        }

        /// <summary>
        /// Event:Disposing.
        /// </summary>
        public event ProjectRecord2Disposing Disposing;

        /// <summary>
        /// Invokes the disposing.
        /// </summary>
        private void InvokeDisposing()
        {
            var handler = Disposing;
            if (null != handler)
            {
                handler(this);
            }
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            // Dispose only notifies the owning ProjectItem, which removes or detaches the record.
            // It frees nothing itself.
            InvokeDisposing();
        }

        /// <summary>
        /// Determines whether this instance is dirty.
        /// </summary>
        /// <returns>True if dirty.</returns>
        public bool IsDirty()
        {
            return _isDirty;
        }

        /// <summary>
        /// Detaches the user.
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        public void DetachUser()
        {
            if (null == User)
            {
                throw new InvalidOperationException("The record has no user at the moment.");
            }

            // Throws if no user is attached, so a record cannot be detached twice.
            User = null;
        }


        /// <summary>
        /// Internals the set enigneering data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void InternalSetEnigneeringData(Byte[] data)
        {
            lock (_projectDataLock)
            {
                _projectData = data;
                // Data loaded from storage marks the record clean. The project data and custom
                // attributes share one dirty flag, so either Internal setter clears it for both.
                _isDirty = false;
            }
        }

        /// <summary>
        /// Internals the set custom attributes.
        /// </summary>
        /// <param name="customAttributesData">The custom attributes data.</param>
        public void InternalSetCustomAttributes(string customAttributesData)
        {
            lock (_customAttributesLock)
            {
                _customAttributes = customAttributesData;
                _isDirty = false;
            }
        }
        #endregion

        #region Function
        /// <summary>
        /// Builds the bulk data root path.
        /// </summary>
        /// <param name="bulkDataPath">The bulk data path.</param>
        /// <returns>String.</returns>
        private string BuildBulkDataRootPath(string bulkDataPath)
        {
            if (String.IsNullOrEmpty(bulkDataPath))
            {
                return null;
            }

            if (!System.IO.Path.IsPathRooted(bulkDataPath))
            {
                return null;
            }

            // Example: a root of C:\Bulk and an id of a GUID give C:\Bulk\<guid>.
            return System.IO.Path.Combine(bulkDataPath, ProjectID);
        }
        #endregion

        #region Fields
        private readonly Object _projectDataLock;
        private readonly Object _customAttributesLock;

        private byte[] _projectData;
        private string _customAttributes;
        private bool _isDirty;
        #endregion
    }

    /// <summary>
    /// Delegate event for destructing.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    internal delegate void ProjectRecord2Disposing(ProjectRecord2 sender);
}
