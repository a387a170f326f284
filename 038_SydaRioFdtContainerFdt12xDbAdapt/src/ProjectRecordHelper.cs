using System;
using System.Resources;
using System.Text;
using OEMFDTContainer.Runtime;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// Wraps a project record node provided by the DBAdapterHelper
    /// by passing out calls to this wrapper and implements the IProjectRecord
    /// as required by the Fdt Container.
    /// </summary>
    /// <seealso cref="DBAdapterHelper"/>
    /// <seealso cref="DBRecordHelper"/>
    internal class ProjectRecordHelper : DBRecordHelper, Callbacks.IProjectBackUp, Callbacks.IProjectRecord, Callbacks.IDBRecord, IDisposable
    {
        /// <summary>
        /// Stores a reference to the project record node.
        /// </summary>
        private ProjectRecordNode m_projectRecord;

        /// <summary>
        /// Stores a reference to the type of access the user has requested.
        /// </summary>
        private DataAccessModeEnum m_dataAccessMode;

        /// <summary>
        /// Stores a unique identifier used to mark the user as a registered
        /// user for the corresponding project parent.
        /// </summary>
        protected string m_userID;

        /// <summary>
        /// Initialises a Project Record Helper encapsulating the project node.
        /// </summary>
        /// <param name="recordNode">The project node to be encapsulated.</param>
        /// <param name="userInfo">The user information of the user,.</param>
        public ProjectRecordHelper(ProjectRecordNode recordNode,
                                    UserInformation userInfo,
                                    DataAccessModeEnum dataAccessMode) :
                            base(recordNode.ProjectNode)
        {
            // Each helper gets its own GUID as its user-list key. Two opens by the same user
            // therefore count as two registrations, and each must be disposed before the node sees
            // no users.
            m_projectRecord = recordNode;
            m_dataAccessMode = dataAccessMode;
            m_userID = Guid.NewGuid().ToString();

            recordNode.RegisterUser(userInfo, m_userID);

            // Only a read-write open claims the exclusive owner. It replaces any earlier value
            // without checking it. Read-only opens are only counted in the user list.
            if (m_dataAccessMode == DataAccessModeEnum.DataAccessModeReadWrite)
            {
                recordNode.ExclusiveOpenedByUser = userInfo;
            }
        }

        /// <summary>
        /// Un-registers a user from the project node and disposes of 
        /// all references to the project node.
        /// </summary>
        /// <param name="dispose">Flag used to indicate if the underlying node
        /// should be deleted.</param>
        protected override void Dispose(bool dispose)
        {
            // The null check and the reset below make repeated Dispose calls harmless.
            // Unregistering the last user detaches and disposes the whole node, which in
            // pass-through read-write mode also writes its data.
            if (m_projectRecord != null)
            {
                m_projectRecord.UnregisterUser(m_userID);

                // This mirrors the constructor: only the read-write helper clears the exclusive
                // owner.
                if (m_dataAccessMode == DataAccessModeEnum.DataAccessModeReadWrite)
                {
                    m_projectRecord.ExclusiveOpenedByUser = null;
                }
            }

            m_projectRecord = null;
            base.Dispose(dispose);
        }

        /// <summary>
        /// Ensures all resources used by this object have been deleted.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Saves the engineering data of a project into the DB.
        /// </summary>
        /// <param name="projectID">The ID of the project.</param>
        /// <param name="projectData">The engineering data.</param>
        void Callbacks.IProjectRecord.SaveEngineeringData(string projectID, Byte[] projectData)
        {
            try
            {
                // A call for a different project is rejected. The catch below wraps the
                // ArgumentException, so callers only ever see SaveEngineeringDataException.
                if (projectID != m_projectRecord.ProjectID)
                {
                    throw new ArgumentException(
                        DBRecordResourceManager.GetString("InvalidProjectId")
                    );

                }

                m_projectRecord.ProjectNode.SaveData("EngineeringData",
                                                    projectData, 
                                                    LockId, RecordType.Project);
            }
            catch (Exception ex)
            {
                throw new SaveEngineeringDataException(
                    DBRecordResourceManager.GetString("SaveProjectEngineeringDataError"),
                    ex
                );
            }
        }

        /// <summary>
        /// Loads the engineering data of a project from the DB.
        /// </summary>
        /// <param name="projectID">The ID of the project.</param>
        /// <returns>The engineering data.</returns>
        Byte[] Callbacks.IProjectRecord.LoadEngineeringData(string projectID)
        {
            try
            {
                if (projectID != m_projectRecord.ProjectID)
                {
                    throw new ArgumentException(
                        DBRecordResourceManager.GetString("InvalidProjectId")
                    );
                }

                return  m_projectRecord.ProjectNode.LoadData("EngineeringData", LockId);
            }
            catch (Exception ex)
            {
                throw new LoadEngineeringDataException(DBRecordResourceManager.GetString("LoadProjectEngineeringDataError"), ex);
            }
        }

        /// <summary>
        /// Saves the custom attributes of a project into the DB.
        /// </summary>
        /// <param name="projectID">The ID of the project.</param>
        /// <param name="xmlCustomAttributes">The custom attributes
        /// represented as an XML string.</param>
        void Callbacks.IProjectRecord.SaveCustomAttributes(string projectID, string xmlCustomAttributes)
        {
            try
            {
                if (projectID != m_projectRecord.ProjectID)
                {
                    throw new ArgumentException(
                        DBRecordResourceManager.GetString("InvalidProjectId")
                    );

                }

                m_projectRecord.ProjectNode.SaveData("CustomAttributes",
                                                    xmlCustomAttributes,
                                                    LockId, RecordType.Project);
            }
            catch (Exception ex)
            {
                throw new SaveCustomAttributesDataException(DBRecordResourceManager.GetString("SaveProjectCustomAttributesDataError"), ex);
            }
        }

        /// <summary>
        /// Loads the custom attributes for a given project node.
        /// </summary>
        /// <param name="projectID">The ID of the project to load.</param>
        /// <returns>The custom attributes represented as an XML string.</returns>
        string Callbacks.IProjectRecord.LoadCustomAttributes(string projectID)
        {
            try
            {
                if (projectID != m_projectRecord.ProjectID)
                {
                    throw new ArgumentException(
                        DBRecordResourceManager.GetString("InvalidProjectId")
                    );

                }

                return m_projectRecord.ProjectNode.LoadStringData("CustomAttributes",
                                                        LockId);
            }
            catch (Exception ex)
            {
                throw new LoadCustomAttributesDataException(DBRecordResourceManager.GetString("LoadProjectCustomAttributesDataError"), ex);
            }

        }

        /// <summary>
        /// Deletes the a given project.
        /// </summary>
        /// <param name="projectID">The ID of the project to be deleted.</param>
        void Callbacks.IProjectRecord.DeleteProjectRecord(string projectID)
        {
            try
            {
                if (projectID != m_projectRecord.ProjectID)
                {
                    throw new ArgumentException(
                        DBRecordResourceManager.GetString("InvalidProjectId")
                    );

                }

                // The node refuses the delete unless it is locked and this helper's LockId matches
                // that lock. Either failure arrives here wrapped in DeleteProjectRecordException.
                m_projectRecord.DeleteProjectRecord(this.LockId);
            }
            catch (Exception ex)
            {
                throw new DeleteProjectRecordException(DBRecordResourceManager.GetString("DeleteProjectRecordError"), ex);
            }
        }

        /// <summary>
        /// Gets the name of the given project.
        /// </summary>
        string Callbacks.IProjectRecord.ProjectName
        {
            get
            {
                // Unlike ProjectID, this reads the node without a null check, so it throws after
                // Dispose.
                return m_projectRecord.ProjectName;
            }
        }

        /// <summary>
        /// Gets the ID of the given project.
        /// </summary>
        string Callbacks.IProjectRecord.ProjectID
        {
            get
            {
                // After Dispose this returns an empty string instead of throwing.
                if (m_projectRecord != null)
                {
                    return m_projectRecord.ProjectID;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets a reference to the Device type table.
        /// </summary>
        Callbacks.IDTMTable Callbacks.IProjectRecord.DTMTable
        {
            get
            {
                // Each read creates a new wrapper bound to this helper's LockId. Callers do not
                // share one instance.
                return new DTMTableHelper(m_projectRecord.DTMTable, this.LockId);
            }
        }

        /// <summary>
        /// Gets a reference to the Topology table.
        /// </summary>
        Callbacks.ITopologyTable Callbacks.IProjectRecord.TopologyTable
        {
            get
            {
                return new TopologyTableHelper(m_projectRecord.TopologyTable, this.LockId);
            }
        }

        byte[] Callbacks.IProjectBackUp.BackUp
        {
            get
            {
                // UnicodeEncoding.GetBytes writes UTF-16 little-endian without a byte order mark,
                // two bytes per char. For example "<a/>" gives 8 bytes. A restore must decode with
                // the same encoding.
                UnicodeEncoding encoding = new UnicodeEncoding();
                // GetXml returns the table data without the schema.
                string xml = m_projectRecord.GetXml();

                return encoding.GetBytes(xml);
            }
        }

    }
}
