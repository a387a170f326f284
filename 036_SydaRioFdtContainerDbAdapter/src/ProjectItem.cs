/*
 * Tracks one project's lifecycle as a small state machine and hands out ProjectRecord2 instances
 * for it. A project starts as WaitToCreate when made by name, or as DbOnly when built from a
 * stored identity; creating or opening a record moves it to MemoryOnly or DbAndMemory, and saving,
 * deleting or disposing records moves it on. All records sit in one list guarded by _recordsLock,
 * and each record's Disposing event is wired back so that closing it updates the list and the
 * state. IDataManager does the real loading, saving, creating and deleting; Create must precede
 * Save or SaveAs for a new project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OEMFDTContainer.Runtime;

namespace SydaRio.FdtContainer.DbAdapter
{
    /// <summary>
    /// Item for project
    /// </summary>
    internal class ProjectItem
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectItem"/> class.
        /// </summary>
        /// <param name="projectIdentity">The project identity.</param>
        /// <param name="bulkDataPath">The bulk data path.</param>
        public ProjectItem(ProjectIdentity projectIdentity, string bulkDataPath)
        {
            _projectIdentity = projectIdentity;
            _bulkDataPath = bulkDataPath;
            // Used for a project the data manager already lists, so it starts as stored but with
            // no records in memory.
            _state = States.DbOnly;
            _records = new List<ProjectRecord2>();
            _recordsLock = new object();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectItem"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="bulkDataPath">The bulk data path.</param>
        public ProjectItem(string name, string bulkDataPath)
        {
            _projectIdentity = new ProjectIdentity(name);
            _bulkDataPath = bulkDataPath;
            // A new project gets a fresh Guid from ProjectIdentity and stays in WaitToCreate until
            // Create is called.
            _state = States.WaitToCreate;
            _records = new List<ProjectRecord2>();
            _recordsLock = new object();
        }
        #endregion

        #region Property
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return _projectIdentity.Name;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this project has opened.
        /// </summary>
        /// <value><c>true</c> if opened; otherwise, <c>false</c>.</value>
        public bool Opened
        {
            get
            {
                lock (_recordsLock)
                {
                    // Only records with an attached user count; temporary save-as records, and a
                    // MemoryOnly record whose user was detached on dispose, have a null user and
                    // are ignored.
                    return _records.Any(r => null != r.User);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this project is saved in the database.
        /// </summary>
        /// <value><c>true</c> if in database; otherwise, <c>false</c>.</value>
        public bool InDatabase
        {
            get
            {
                // MemoryOnly is excluded because such a project only reaches the database when
                // Save or SaveAs calls CreateProject.
                return (States.DbOnly == _state || States.DbAndMemory == _state);
            }
        }
        #endregion

        #region Operations
        /// <summary>
        /// Creates the specified user information.
        /// </summary>
        /// <param name="userInformation">The user information.</param>
        /// <returns>Project record.</returns>
        public ProjectRecord2 Create(UserInformation userInformation)
        {
            // Only a project built by name can be created; CreateNewRecord then moves it to
            // MemoryOnly with a read-write record.
            if (States.WaitToCreate != _state)
            {
                throw new InvalidOperationException("Cannot perform Create on an exist project.");
            }

            return CreateNewRecord(userInformation, DataAccessModeEnum.DataAccessModeReadWrite);
        }

        /// <summary>
        /// Opens the specified data manager.
        /// </summary>
        /// <param name="dataManager">The data manager.</param>
        /// <param name="userInformation">The user information.</param>
        /// <param name="dataAccessMode">The data access mode.</param>
        /// <param name="competitiveUser">The competitive user.</param>
        /// <returns>Project Record.</returns>
        public ProjectRecord2 Open(IDataManager dataManager, UserInformation userInformation, DataAccessModeEnum dataAccessMode,
            out UserInformation[] competitiveUser)
        {
            // A refused open returns null, with competitiveUser holding the users of every current
            // record.
            if (!OpenAccessValid(userInformation, dataAccessMode, out competitiveUser))
            {
                return null;
            }

            // The record is added and the state moved (DbOnly to DbAndMemory) before loading, so a
            // failed load has to undo both.
            var result = CreateNewRecord(userInformation, dataAccessMode);
            try
            {
                dataManager.LoadProject(result, false);
            }
            catch (OEMFDTContainer.Runtime.Callbacks.Exceptions.DbAdapter2Exception)
            {
                lock (_recordsLock)
                {
                    _records.Remove(result);
                }

                // Dispose raises Disposing, whose handler calls DisposeRecord; in DbAndMemory its
                // Remove finds nothing after the one above, but it returns the state to DbOnly
                // when no records remain.
                result.Dispose();
                return null;
            }

            return result;
        }

        /// <summary>
        /// Loads for save as.
        /// </summary>
        /// <param name="dataManager">The data manager.</param>
        public void LoadForSaveAs(IDataManager dataManager)
        {
            switch (_state)
            {
                // Projects with no usable record get a temporary read-only record with no user,
                // loaded in save-as mode; for WaitToCreate, CreateNewRecord moves the state to
                // MemoryOnly.
                case States.WaitToCreate:
                case States.DbOnly:
                    CreateTemporaryRecordForSaveAs(dataManager);
                    break;
                case States.DbAndMemory:
                    var record = GetTheSaveRecord();
                    if (null == record)
                    {
                        CreateTemporaryRecordForSaveAs(dataManager);
                    }
                    else
                    {
                        // An existing non-NoAccess record is reused and filled with all project
                        // data, since GetTheSaveRecord allows only one such record.
                        dataManager.LoadAllProjectData(record);
                    }
                    break;
                case States.Deleted:
                    throw new System.InvalidOperationException("Cannot operate deleted project.");
                default:
                    break;
            }
        }

        /// <summary>
        /// Saves the specified data manager.
        /// </summary>
        /// <param name="dataManager">The data manager.</param>
        public void Save(IDataManager dataManager)
        {
            switch (_state)
            {
                case States.WaitToCreate:
                    throw new System.InvalidOperationException("Please invoke Create first.");
                // First save of a new project: create the database entry, write the single record
                // with saveAs true, then drop user-less records. If the creator already closed its
                // record, the user was detached, cleanup removes it, the count is 0 and the state
                // becomes DbOnly; if still open it stays and the state becomes DbAndMemory.
                case States.MemoryOnly:
                    dataManager.CreateProject(_projectIdentity);
                    SaveProject(dataManager, true);
                    CleanUpTemporaryRecords();
                    _state = 0 == _records.Count ? States.DbOnly : States.DbAndMemory;
                    break;
                case States.DbAndMemory:
                    // Writes over the existing entry; if every record is NoAccess there is nothing
                    // to write and the call does nothing.
                    SaveProject(dataManager, false);
                    break;
                case States.Deleted:
                    throw new System.InvalidOperationException("Cannot operate deleted project.");
                // DbOnly lands here: nothing is loaded, so nothing is written.
                default:
                    break;
            }
        }

        /// <summary>
        /// Saves as.
        /// </summary>
        /// <param name="dataManager">The data manager.</param>
        public void SaveAs(IDataManager dataManager)
        {
            switch (_state)
            {
                case States.WaitToCreate:
                    throw new System.InvalidOperationException("Please invoke Create first.");
                case States.MemoryOnly:
                    dataManager.CreateProject(_projectIdentity);
                    SaveProject(dataManager, true);
                    CleanUpTemporaryRecords();
                    _state = 0 == _records.Count ? States.DbOnly : States.DbAndMemory;
                    break;
                case States.DbOnly:
                    // A stored project with no loaded record has no data to copy; LoadForSaveAs
                    // must attach a temporary record first.
                    throw new System.InvalidOperationException("Please invoke Load For Save As first.");
                case States.DbAndMemory:
                    // Example: a DbOnly project after LoadForSaveAs is DbAndMemory with one
                    // user-less read-only record; CreateProject adds it to the target data
                    // manager, SaveProject writes that record, cleanup disposes it, the count
                    // drops to 0 and the state returns to DbOnly.
                    dataManager.CreateProject(_projectIdentity);
                    SaveProject(dataManager, true);
                    CleanUpTemporaryRecords();
                    _state = 0 == _records.Count ? States.DbOnly : States.DbAndMemory;
                    break;
                case States.Deleted:
                    throw new System.InvalidOperationException("Cannot operate deleted project.");
                default:
                    break;
            }
        }

        /// <summary>
        /// Deletes the specified data manager.
        /// </summary>
        /// <param name="dataManager">The data manager.</param>
        public void Delete(IDataManager dataManager)
        {
            switch (_state)
            {
                case States.WaitToCreate:
                    throw new System.InvalidOperationException("Cannot delete a not created project.");
                case States.DbOnly:
                    // Only a project with no records in memory is removed from the database
                    // directly.
                    dataManager.DeleteProject(_projectIdentity);
                    _state = States.Deleted;
                    break;
                case States.MemoryOnly:
                    // A never-saved project is dropped from memory only; the creator's record must
                    // have been disposed first, which detached its user.
                    if (null != _records[0].User)
                    {
                        throw new System.InvalidOperationException("Cannot delete a not closed project.");
                    }
                    _records.Clear();
                    _state = States.Deleted;
                    break;
                case States.DbAndMemory:
                    throw new System.InvalidOperationException("Cannot delete a not closed project.");
                case States.Deleted:
                    throw new System.InvalidOperationException("Cannot operate deleted project.");
                default:
                    break;
            }
        }
        #endregion

        #region Function

        /// <summary>
        /// Handles the ProjectRecord2:Disposing event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        private void HandleProjectRecord2Disposing(ProjectRecord2 sender)
        {
            // Unsubscribing first means a second Dispose on the same record does not run
            // DisposeRecord again.
            sender.Disposing -= HandleProjectRecord2Disposing;
            DisposeRecord(sender);
        }

        /// <summary>
        /// Opens the access valid.
        /// </summary>
        /// <param name="userInformation">The user information.</param>
        /// <param name="accessMode">The access mode.</param>
        /// <param name="competitiveUsers">The competitive users.</param>
        /// <returns>True if open.</returns>
        private bool OpenAccessValid(UserInformation userInformation, DataAccessModeEnum accessMode, out UserInformation[] competitiveUsers)
        {
            // With no user-held record any open is allowed and no competitors are reported.
            if (!Opened)
            {
                competitiveUsers = null;
                return true;
            }

            lock (_recordsLock)
            {
                // Includes null entries for records that have no user.
                competitiveUsers = _records.Select(r => r.User).ToArray();
                var recordsInReadWrite = _records.Where(r => DataAccessModeEnum.DataAccessModeReadWrite == r.AccessMode).ToList();
                // A read-write holder blocks every other user. Example: user A holds read-write
                // and B asks for read-only; the list holds A's record, B differs from A, so the
                // result is false.
                if (0 != recordsInReadWrite.Count && userInformation != recordsInReadWrite[0].User)
                {
                    return false;
                }

                // A read-write request needs an empty record list, so it is refused even when only
                // read-only or temporary records exist.
                if (DataAccessModeEnum.DataAccessModeReadWrite == accessMode && 0 != _records.Count)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Creates a new record.
        /// </summary>
        /// <param name="userInformation">The user information.</param>
        /// <param name="accessMode">The access mode.</param>
        /// <returns>Project Record.</returns>
        private ProjectRecord2 CreateNewRecord(UserInformation userInformation, DataAccessModeEnum accessMode)
        {
            // The state changes before the record exists: WaitToCreate becomes MemoryOnly and
            // DbOnly becomes DbAndMemory; a MemoryOnly project cannot get a second record, and
            // DbAndMemory stays as it is.
            switch (_state)
            {
                case States.WaitToCreate:
                    _state = States.MemoryOnly;
                    break;
                case States.MemoryOnly:
                    throw new System.InvalidOperationException("The project has not saved yet.");
                case States.DbOnly:
                    _state = States.DbAndMemory;
                    break;
                case States.Deleted:
                    throw new System.InvalidOperationException("Cannot operate deleted project.");
                default:
                    break;
            }

            var result = new ProjectRecord2(_projectIdentity, userInformation, accessMode, _bulkDataPath);
            try
            {
                result.Disposing += HandleProjectRecord2Disposing;
                lock (_recordsLock)
                {
                    _records.Add(result);
                }

                // Clearing result hands ownership to the caller; if subscribing or adding throws,
                // result is still set and the finally block disposes it.
                var temp = result;
                result = null;
                return temp;
            }
            finally
            {
                if (null != result)
                {
                    result.Dispose();
                }
            }
        }

        /// <summary>
        /// Disposes the record.
        /// </summary>
        /// <param name="record">The record.</param>
        private void DisposeRecord(ProjectRecord2 record)
        {
            switch (_state)
            {
                case States.WaitToCreate:
                    throw new System.InvalidOperationException("Dispose a not created record");
                case States.MemoryOnly:
                    // A never-saved project keeps its only record so a later Save can still write
                    // it; only the user is detached, which makes Opened false. DetachUser throws
                    // if the user is already null.
                    _records[0].DetachUser();
                    break;
                case States.DbOnly:
                    throw new System.InvalidOperationException("Dispose a not loaded record");
                case States.DbAndMemory:
                    lock (_recordsLock)
                    {
                        _records.Remove(record);
                        if (0 == _records.Count)
                        {
                            // Removing the last record returns the project to stored-only.
                            _state = States.DbOnly;
                        }
                    }
                    break;
                // Deleted and any other state ignore the dispose.
                default:
                    break;
            }
        }

        /// <summary>
        /// Saves the project.
        /// </summary>
        /// <param name="dataManager">The data manager.</param>
        /// <param name="saveAs">if set to <c>true</c> [save as].</param>
        private void SaveProject(IDataManager dataManager, bool saveAs)
        {
            var theSaveRecord = GetTheSaveRecord();
            // Save-as needs data to write, so having no record is an error; a plain save with no
            // record does nothing.
            if (saveAs && null == theSaveRecord)
            {
                throw new System.InvalidOperationException("Save as a not loaded project.");
            }

            if (null != theSaveRecord)
            {
                dataManager.SaveProject(theSaveRecord, saveAs);
            }
        }

        /// <summary>
        /// Gets the save record.
        /// </summary>
        /// <returns>Project record.</returns>
        private ProjectRecord2 GetTheSaveRecord()
        {
            lock (_recordsLock)
            {
                // NoAccess records carry no data to write and are skipped; more than one remaining
                // record raises DbAdapter2Exception.
                var list = _records.Where(r => DataAccessModeEnum.DataAccessModeNoAccess != r.AccessMode).ToList();
                switch (list.Count)
                {
                    case 0:
                        {
                            return null;
                        }
                    case 1:
                        {
                            return list[0];
                        }
                    default:
                        {
                            throw new OEMFDTContainer.Runtime.Callbacks.Exceptions.DbAdapter2Exception("We do NOT support multi-read-record at current version, here should never reach.");
                        }
                }
            }
        }

        /// <summary>
        /// Creates the temporary record for save as.
        /// </summary>
        /// <param name="dataManager">The data manager.</param>
        /// <exception cref="OEMFDTContainer.Runtime.Callbacks.Exceptions.DbAdapter2Exception"></exception>
        private void CreateTemporaryRecordForSaveAs(IDataManager dataManager)
        {
            // The temporary record has no user, so it does not make the project Opened, and
            // CleanUpTemporaryRecords removes it after the save.
            var temporaryRecord = CreateNewRecord(null, DataAccessModeEnum.DataAccessModeReadOnly);
            dataManager.LoadProject(temporaryRecord, true);
        }

        /// <summary>
        /// Cleans up temporary records.
        /// </summary>
        private void CleanUpTemporaryRecords()
        {
            List<ProjectRecord2> removed;
            lock (_recordsLock)
            {
                // User-less records are the temporary save-as records and a closed MemoryOnly
                // record.
                removed = _records.Where(r => null == r.User).ToList();
                _records.RemoveAll(r => null == r.User);
            }

            foreach (var record in removed)
            {
                // Unsubscribing before Dispose keeps DisposeRecord from changing the list or
                // state; the callers set the state from the remaining count. Disposal runs outside
                // the lock.
                record.Disposing -= HandleProjectRecord2Disposing;
                record.Dispose();
            }
        }

        #endregion

        #region Fields
        private readonly ProjectIdentity _projectIdentity;
        /// <summary>
        /// Every record handed out for this project; access it under _recordsLock.
        /// </summary>
        private readonly List<ProjectRecord2> _records;
        private readonly object _recordsLock;
        private readonly string _bulkDataPath;
        /// <summary>
        /// Current lifecycle state; transitions happen in CreateNewRecord, DisposeRecord, Save,
        /// SaveAs and Delete.
        /// </summary>
        private States _state;

        private enum States
        {
            /// <summary>
            /// Wait to create.
            /// </summary>
            WaitToCreate = 0,
            /// <summary>
            /// Memory only.
            /// </summary>
            MemoryOnly = 1,

            /// <summary>
            /// Database only.
            /// </summary>
            DbOnly = 2,

            /// <summary>
            /// Memory and database.
            /// </summary>
            DbAndMemory = 3,

            /// <summary>
            /// Deleted.
            /// </summary>
            Deleted = 4
        }
        #endregion
    }
}
